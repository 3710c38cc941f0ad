using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public static class ColorHelper
{
    /// <summary>
    /// A colour name or #RRGGBB; anything else gives Color.Empty, since controls refuse
    /// transparent back colours.
    /// </summary>
    public static Color ToColor(string text)
    {
        if (text != null && text.Length == 7 && text[0] == '#')
        {
            try
            {
                return Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(text.Substring(1), 16)));
            }
            catch (FormatException)
            {
                return Color.Empty;
            }
        }
        Color color = Color.FromName(text ?? string.Empty);
        return color.IsKnownColor ? color : Color.Empty;
    }

    /// <summary>
    /// True when the file exists and its path ends with name.
    /// </summary>
    public static bool FileMatches(string path, string name)
    {
        return File.Exists(path) && path.EndsWith(name, StringComparison.OrdinalIgnoreCase);
    }

    public static void ShowMessage(string text)
    {
        MessageBox.Show(text);
    }
}
