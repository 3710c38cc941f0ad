/*
 * Carries a pair of tab pages to handlers of the TabSelectingHandler delegate; the pages are fixed
 * at construction and read back through FirstPage and SecondPage.
 */
using System;

public sealed class TabPagePairEventArgs : System.EventArgs
{
	// tabs to send
	private System.Windows.Forms.TabPage firstPage;
	private System.Windows.Forms.TabPage secondPage;

	/// <summary>
	/// Starts false and is a plain public field, so any handler can set it.
	/// </summary>
	public bool Handled;

	/// <summary>
	/// Stores both pages as given, with no null check.
	/// </summary>
	public TabPagePairEventArgs(System.Windows.Forms.TabPage orgTab,System.Windows.Forms.TabPage orgTab1)
	{
		this.firstPage = orgTab;
		this.secondPage = orgTab1;
	}

	// return tab 1
	public System.Windows.Forms.TabPage FirstPage()
	{
		return this.firstPage;
	}

	// return tab 2
	public System.Windows.Forms.TabPage SecondPage()
	{
		return this.secondPage;
	}
}

public delegate void TabSelectingHandler(object sender, TabPagePairEventArgs e);
