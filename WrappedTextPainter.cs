using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Draws a long string piece by piece into successive rectangles,
/// remembering where the previous piece ended
/// </summary>
public sealed class WrappedTextPainter
{
	// location of the text when it's drawn to the screen
	private int i_currentStringLocation;

	// the string that needs to be wrapped and printer
	private string s_stringToPrint;

	//the font the string will be printed in
	private Font f_TextFont;

	// consturctor
	public WrappedTextPainter(string s_LongString, Font f_Font)
	{
		// initialize the string location as all the way at the beginning
		this.i_currentStringLocation = 0;

		// cache the settings
		this.s_stringToPrint = s_LongString;
		this.f_TextFont = f_Font;
	}


	/// <summary>
	/// Draws the text within the rectangle area, returns true when all the text has been printed
	/// </summary>
	/// <param name="g">Graphics object for the current drawing operation</param>
	/// <param name="ref_g">Graphics Object to obtain text wrapping information from</param>
	/// <param name="r_RectForPrinting">Rectangular area to wrap the text within</param>
	/// <param name="b_Brush">Brush used to draw the text with</param>
	/// <returns></returns>
	public bool DrawNextLine(System.Drawing.Graphics g, System.Drawing.Graphics ref_g, System.Drawing.RectangleF r_RectForPrinting, System.Drawing.Brush b_Brush)
	{
		// A rectangle lower than one line of text could fit nothing, and the call would never move
		// forward.
		if (r_RectForPrinting.Height < this.f_TextFont.Height)
		{
			throw new System.ArgumentException(StringTable.Get(-687484642));
		}

		// variables for how many characters and lines can fit in the printing rectangle
		int i_CharsFitted = 0;
		int i_LinedFilled = 0;

		// Throws if the text given to the constructor is null.
		string s_ReducedString = s_stringToPrint.Substring(i_currentStringLocation);

		// LineLimit makes MeasureString count only whole lines, so a line cut off at the bottom is
		// left for the next call.
		StringFormat format = new StringFormat(StringFormatFlags.LineLimit | StringFormatFlags.FitBlackBox);

		//used for calulating where to truncate the string to draw in the reduced size rectangle
		ref_g.MeasureString(s_ReducedString, f_TextFont, r_RectForPrinting.Size, format, out i_CharsFitted, out i_LinedFilled);
		// Moves the cut back so a word is not split across two rectangles.
		int i_Fit = HandleTrucation(s_ReducedString, i_CharsFitted);
		if (i_Fit != i_CharsFitted)
			s_ReducedString = s_ReducedString.Substring(0, i_Fit);

		// draw the text to the rectangle
		g.DrawString(s_ReducedString.Trim(' '), f_TextFont, b_Brush, r_RectForPrinting, format);

		//add the index for the next print location
		i_currentStringLocation = i_currentStringLocation + i_Fit;

		//if its done printing the strinng return true, else return false
		if (i_currentStringLocation == s_stringToPrint.Length)
		{
			// reset and return true
			i_currentStringLocation = 0;
			// The position goes back to 0, so the same painter can print the text again from the
			// start.
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// determines visible text only (no words get cut in half during printing)
	/// </summary>
	/// <param name="stringToTruncate">the string to truncate</param>
	/// <param name="endOfLastWord">end of the last word</param>
	/// <returns></returns>
	private static int HandleTrucation(string stringToTruncate, int endOfLastWord)
	{
		// When not even one character fits, this throws rather than returning 0 and never moving
		// on.
		if (endOfLastWord == 0)
			throw new ArgumentException();

		// if the character that starts outside of the visible area is a letter take one step back
		if (endOfLastWord < stringToTruncate.Length)
		{
			// A cut only splits a word when there are letters or digits on both sides of it.
			if (Char.IsLetterOrDigit(stringToTruncate[endOfLastWord]) && Char.IsLetterOrDigit(stringToTruncate[endOfLastWord - 1]))
			{
				// search for the first ' ' from back of the visible character
				int lastSpace = stringToTruncate.LastIndexOf(' ', endOfLastWord, endOfLastWord + 1);

				// If the word has no space before it, or only the one the text starts with, it is
				// split at the fitted length after all, so the position always moves on.
				if (lastSpace > 0)
					return lastSpace;
			}
		}
		return endOfLastWord;
	}
}
