/*
 * Shows a borderless about dialog with a logo, a localized product name, the version and readme
 * text. The constructor builds the controls and both localizers, so the Load handler can read from
 * them. Load fills every control. Paint frames the window because the form has no border, and the
 * OK button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

/// <summary>
/// Borderless about dialog; the one-pixel frame is drawn by hand in the Paint handler.
/// </summary>
public sealed class AboutForm : Form
{
	private System.ComponentModel.IContainer components = null;
	private PictureBox LogoBox = null;
	private Button ConfirmButton = null;
	private TextBox CopyBox = null;
	private Label ProgramNameLabel = null;
	private Label VersionLabel = null;
	private TextLocalizer DefaultLocalizer;
	private TextLocalizer Localizer;

	/// <summary>
	/// Only the product name uses the high-language localizer; the logo path always comes from the
	/// default language.
	/// </summary>
	public AboutForm(string highLanguage, string defaultLanguage)
	{
		// This must run first because it creates LogoBox, which the next line touches.
		InitializeComponent();
		this.LogoBox.BackColor = System.Drawing.Color.Transparent;
		this.DefaultLocalizer = new TextLocalizer(defaultLanguage);
		this.Localizer = new TextLocalizer(highLanguage);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.LogoBox = new System.Windows.Forms.PictureBox();
		this.ConfirmButton = new System.Windows.Forms.Button();
		this.CopyBox = new System.Windows.Forms.TextBox();
		this.ProgramNameLabel = new System.Windows.Forms.Label();
		this.VersionLabel = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
		this.SuspendLayout();
		// 
		// pb_Logo
		// 
		this.LogoBox.BackColor = System.Drawing.Color.Transparent;
		this.LogoBox.Location = new System.Drawing.Point(12, 12);
		this.LogoBox.Name = "pb_Logo";
		this.LogoBox.Size = new System.Drawing.Size(134, 86);
		this.LogoBox.TabIndex = 8;
		this.LogoBox.TabStop = false;
		// 
		// btn_Confirm
		// 
		this.ConfirmButton.BackColor = System.Drawing.SystemColors.Control;
		this.ConfirmButton.Location = new System.Drawing.Point(313, 245);
		this.ConfirmButton.Name = "btn_Confirm";
		this.ConfirmButton.Size = new System.Drawing.Size(75, 23);
		this.ConfirmButton.TabIndex = 7;
		this.ConfirmButton.Text = "OK";
		this.ConfirmButton.UseVisualStyleBackColor = false;
		this.ConfirmButton.Click += new System.EventHandler(this.ConfirmButton_Click);
		// 
		// tb_Copy
		// 
		this.CopyBox.BackColor = System.Drawing.Color.White;
		this.CopyBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CopyBox.Location = new System.Drawing.Point(11, 110);
		this.CopyBox.Multiline = true;
		this.CopyBox.Name = "tb_Copy";
		this.CopyBox.ReadOnly = true;
		this.CopyBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.CopyBox.Size = new System.Drawing.Size(376, 125);
		this.CopyBox.TabIndex = 9;
		// 
		// lbl_ProgramName
		// 
		this.ProgramNameLabel.AutoSize = true;
		this.ProgramNameLabel.Location = new System.Drawing.Point(152, 12);
		this.ProgramNameLabel.Name = "lbl_ProgramName";
		this.ProgramNameLabel.Size = new System.Drawing.Size(27, 13);
		this.ProgramNameLabel.TabIndex = 10;
		this.ProgramNameLabel.Text = "Name";
		// 
		// lbl_Version
		// 
		this.VersionLabel.AutoSize = true;
		this.VersionLabel.Location = new System.Drawing.Point(152, 41);
		this.VersionLabel.Name = "lbl_Version";
		this.VersionLabel.Size = new System.Drawing.Size(42, 13);
		this.VersionLabel.TabIndex = 11;
		this.VersionLabel.Text = "Version";
		// 
		// AboutForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(400, 280);
		this.Controls.Add(this.VersionLabel);
		this.Controls.Add(this.ProgramNameLabel);
		this.Controls.Add(this.CopyBox);
		this.Controls.Add(this.LogoBox);
		this.Controls.Add(this.ConfirmButton);
		this.DoubleBuffered = true;
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "AboutForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.Text = "AboutForm";
		this.Load += new System.EventHandler(this.AboutForm_Load);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutForm_Paint);
		((System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void AboutForm_Load(object sender, EventArgs e)
	{
		CenterToParent();
		// The file name comes from the default-language text, falling back to Image.gif, and is
		// joined to the Res folder under the startup directory.
		string logoPath = Application.StartupPath + "/Res/" + this.DefaultLocalizer.GetString("AboutForm", "LogoPath", "Image.gif");
		// The logo is loaded only when ColorHelper.FileMatches accepts the path, so the dialog
		// opens without an image rather than failing.
		if(ColorHelper.FileMatches(logoPath, this.DefaultLocalizer.GetString("AboutForm", "LogoPath", @"\Res\Image.gif")))
		{
			this.LogoBox.Image = Image.FromFile(logoPath);
		}
		this.CopyBox.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Bold);
		this.CopyBox.Text = ReadReadmeText();
		this.ProgramNameLabel.Font = new System.Drawing.Font("Tahoma", 12, FontStyle.Bold);
		this.ProgramNameLabel.Text = Localizer.GetString("AboutForm", "ProductName", "norneVel");
		this.VersionLabel.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Regular);
		this.VersionLabel.Text ="v" + Application.ProductVersion;
	}

	private void ConfirmButton_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void AboutForm_Paint(object sender, PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		// Width and height minus one keep the right and bottom edges of the frame inside the form.
		System.Drawing.Rectangle border = new System.Drawing.Rectangle(0, 0, this.Width -1, this.Height - 1);
		graphics.DrawRectangle(System.Drawing.Pens.Black, border);
	}

	private string ReadReadmeText()
	{
		string readmePath = Application.StartupPath + @"\Readme.txt";
		string text = string.Empty;
		if (File.Exists(readmePath))
		{
			// Encoding.Default reads the readme in the system ANSI code page, not UTF-8.
			StreamReader reader = new StreamReader(readmePath, Encoding.Default);

			// The whole file is returned unchanged, and the vertical scroll bar on CopyBox handles
			// long text.
			text = reader.ReadToEnd();
			reader.Close();
			return text;
		}
		return "Copyright (c) 2015-2016, norneVel";
	}
}
