/*
 * A fixed tool window, centred on its parent and kept off the taskbar, whose one docked label
 * shows progress text set through UpdateTextMsg.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Small window with one line of progress text.
/// </summary>
public sealed class ProgressDialog : Form
{
    private Label textLabel;

    public ProgressDialog()
    {
        InitializeComponent();
    }

    public void UpdateTextMsg(string text)
    {
        this.textLabel.Text = text;
    }

    /// <summary>
    /// Sets the text and, when refresh is true, repaints at once.
    /// </summary>
    public void UpdateTextMsg(string text, bool refresh)
    {
        UpdateTextMsg(text);
        if (refresh)
        {
            // Repaints at once, so the text shows before the message loop runs again.
            this.Refresh();
        }
    }

    private void InitializeComponent()
    {
        this.textLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // textLabel
        // 
        this.textLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textLabel.Name = "textLabel";
        this.textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // ProgressDialog
        // 
        this.ClientSize = new System.Drawing.Size(300, 60);
        this.Controls.Add(this.textLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "ProgressDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}
