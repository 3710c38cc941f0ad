/*
 * A WinForms panel with five text boxes: conductivity minimum and maximum, temperature minimum and
 * maximum, and a value labelled Tk. Each box turns mainForm.ChangedColor when its text changes,
 * and mainForm.CheckRange checks it against its own bounds when the box loses focus. IsValid runs
 * the same five checks again, and SaveValues stores the parsed values only if all of them pass.
 * mainForm must be assigned before any handler, IsValid or SaveValues runs, because every one of
 * them dereferences it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ConductivityPanel : PanelBase
{
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.TableLayoutPanel LayoutTable;
	public System.Windows.Forms.Panel BorderPanel = null;
	public System.Windows.Forms.Label ConductivityMinUnit = null;
	public System.Windows.Forms.TextBox ConductivityMinBox = null;
	public System.Windows.Forms.Label ConductivityMinLabel = null;
	public System.Windows.Forms.Label HeaderLabel = null;
	public System.Windows.Forms.Label ConductivityMaxLabel = null;
	public System.Windows.Forms.Label TemperatureMinLabel = null;
	public System.Windows.Forms.TextBox ConductivityMaxBox = null;
	public System.Windows.Forms.TextBox TemperatureMinBox = null;
	public System.Windows.Forms.TextBox TemperatureMaxBox = null;
	public System.Windows.Forms.Label TemperatureMaxLabel = null;
	public System.Windows.Forms.Label TkLabel = null;
	public System.Windows.Forms.Label ConductivityMaxUnit = null;
	public System.Windows.Forms.Label TemperatureMinUnit = null;
	public System.Windows.Forms.Label TkUnit = null;
	public System.Windows.Forms.TextBox TkBox = null;
	public System.Windows.Forms.Label TemperatureMaxUnit = null;
	public TextLocalizer Resources;
	/// <summary>
	/// The constructor never sets this. The code that creates the panel has to assign it.
	/// </summary>
	public MainForm mainForm;
	private string pointTitle = string.Empty;
	private string[] pointValues = new string[2];

	public ConductivityPanel()
	{
		InitializeComponent();
	}

	public void SetPointTitle(string title)
	{
		pointTitle = title;
	}

	public void ClearPointTitle()
	{
	}

	/// <summary>
	/// Leave passes true as the last CheckRange argument, while IsValid passes false for the same
	/// box and bounds.
	/// </summary>
	private void ConductivityMinBox_Leave(object sender, EventArgs e)
	{
		this.mainForm.CheckRange(this.ConductivityMinBox, 0, 1000, true);
	}

	private void ConductivityMaxBox_Leave(object sender, EventArgs e)
	{
		this.mainForm.CheckRange(this.ConductivityMaxBox, 0, 1000, true);
	}

	/// <summary>
	/// TextChanged also fires when code assigns Text, so loading values marks the box as changed
	/// until ApplyDefaultColors resets it.
	/// </summary>
	private void ConductivityMinBox_TextChanged(object sender, EventArgs e)
	{
		this.ConductivityMinBox.BackColor = this.mainForm.ChangedColor;
	}

	private void ConductivityMaxBox_TextChanged(object sender, EventArgs e)
	{
		this.ConductivityMaxBox.BackColor = this.mainForm.ChangedColor;
	}

	private void TemperatureMinBox_Leave(object sender, EventArgs e)
	{
		this.mainForm.CheckRange(this.TemperatureMinBox, -50, 150, true);
	}

	private void TemperatureMaxBox_Leave(object sender, EventArgs e)
	{
		this.mainForm.CheckRange(this.TemperatureMaxBox, -50, 150, true);
	}

	private void TemperatureMinBox_TextChanged(object sender, EventArgs e)
	{
		this.TemperatureMinBox.BackColor = this.mainForm.ChangedColor;
	}

	private void TemperatureMaxBox_TextChanged(object sender, EventArgs e)
	{
		this.TemperatureMaxBox.BackColor = this.mainForm.ChangedColor;
	}

	private void TkBox_TextChanged(object sender, EventArgs e)
	{
		this.TkBox.BackColor = this.mainForm.ChangedColor;
	}

	private void TkBox_Leave(object sender, EventArgs e)
	{
		this.mainForm.CheckRange(this.TkBox, 0, 5, true);
	}

	/// <summary>
	/// Sets all five boxes back to mainForm.NormalColor, undoing the ChangedColor set by the
	/// TextChanged handlers.
	/// </summary>
	public void ApplyDefaultColors()
	{
		this.ConductivityMinBox.BackColor = this.mainForm.NormalColor;
		this.ConductivityMaxBox.BackColor = this.mainForm.NormalColor;
		this.TemperatureMinBox.BackColor = this.mainForm.NormalColor;
		this.TemperatureMaxBox.BackColor = this.mainForm.NormalColor;
		this.TkBox.BackColor = this.mainForm.NormalColor;
	}

	/// <summary>
	/// The &amp;&amp; chain short-circuits: if ConductivityMinBox fails, the other four CheckRange
	/// calls never run.
	/// </summary>
	public bool IsValid()
	{
		if (mainForm.CheckRange(this.ConductivityMinBox, 0, 1000, false) && mainForm.CheckRange(this.ConductivityMaxBox, 0, 1000, false)
			&& mainForm.CheckRange(this.TemperatureMinBox, -50, 150, false) && mainForm.CheckRange(this.TemperatureMaxBox, -50, 150, false)
			&& mainForm.CheckRange(this.TkBox, 0, 5, false))
		{
			return true;
		}
		return false;
	}

	public bool SaveValues(int point)
	{
		if (this.IsValid())
		{
			this.mainForm.Device.Conv.ReferenceTemperature = System.Convert.ToDouble(mainForm.ReferenceTemperatureBox.Text);
			this.mainForm.UpdateReferenceTemperature();
			this.mainForm.Device.Conv.Formfactor = System.Convert.ToDouble(this.mainForm.FormfactorBox.Text);
			this.mainForm.Device.Conv.ConductivityMinVal[point] = System.Convert.ToDouble(this.ConductivityMinBox.Text);
			this.mainForm.Device.Conv.ConductivityMaxVal[point] = System.Convert.ToDouble(this.ConductivityMaxBox.Text);
			this.mainForm.Device.Conv.TemperatureMinVal[point] = System.Convert.ToDouble(this.TemperatureMinBox.Text);
			this.mainForm.Device.Conv.TemperatureMaxVal[point] = System.Convert.ToDouble(this.TemperatureMaxBox.Text);
			this.mainForm.Device.Conv.TKValue[point] = System.Convert.ToDouble(this.TkBox.Text);
			return true;
		}
		return false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds a three-column table with columns of 130 px, 125 px and auto width. Row 0 is a 34 px
	/// header spanning two columns, and rows 1–5 are 25 px rows holding a label, a box and a unit
	/// each. Suspending layout around the setup batches the resizing until ResumeLayout.
	/// </summary>
	private void InitializeComponent()
	{
		this.BorderPanel = new System.Windows.Forms.Panel();
		this.LayoutTable = new System.Windows.Forms.TableLayoutPanel();
		this.ConductivityMinLabel = new System.Windows.Forms.Label();
		this.ConductivityMinBox = new System.Windows.Forms.TextBox();
		this.ConductivityMinUnit = new System.Windows.Forms.Label();
		this.HeaderLabel = new System.Windows.Forms.Label();
		this.ConductivityMaxLabel = new System.Windows.Forms.Label();
		this.TemperatureMinLabel = new System.Windows.Forms.Label();
		this.ConductivityMaxBox = new System.Windows.Forms.TextBox();
		this.TemperatureMinBox = new System.Windows.Forms.TextBox();
		this.TemperatureMaxBox = new System.Windows.Forms.TextBox();
		this.TemperatureMaxLabel = new System.Windows.Forms.Label();
		this.TkLabel = new System.Windows.Forms.Label();
		this.ConductivityMaxUnit = new System.Windows.Forms.Label();
		this.TemperatureMinUnit = new System.Windows.Forms.Label();
		this.TkBox = new System.Windows.Forms.TextBox();
		this.TemperatureMaxUnit = new System.Windows.Forms.Label();
		this.TkUnit = new System.Windows.Forms.Label();
		this.BorderPanel.SuspendLayout();
		this.LayoutTable.SuspendLayout();
		this.SuspendLayout();
		// 
		// Panel1
		// 
		this.BorderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.BorderPanel.Controls.Add(this.LayoutTable);
		this.BorderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.BorderPanel.Location = new System.Drawing.Point(0, 0);
		this.BorderPanel.Name = "Panel1";
		this.BorderPanel.Size = new System.Drawing.Size(311, 172);
		this.BorderPanel.TabIndex = 3;
		// 
		// TableLayoutPanel1
		// 
		this.LayoutTable.BackColor = System.Drawing.Color.Transparent;
		this.LayoutTable.ColumnCount = 3;
		this.LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
		this.LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
		this.LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.LayoutTable.Controls.Add(this.ConductivityMinLabel, 0, 1);
		this.LayoutTable.Controls.Add(this.ConductivityMinBox, 1, 1);
		this.LayoutTable.Controls.Add(this.ConductivityMinUnit, 2, 1);
		this.LayoutTable.Controls.Add(this.HeaderLabel, 0, 0);
		this.LayoutTable.Controls.Add(this.ConductivityMaxLabel, 0, 2);
		this.LayoutTable.Controls.Add(this.TemperatureMinLabel, 0, 3);
		this.LayoutTable.Controls.Add(this.ConductivityMaxBox, 1, 2);
		this.LayoutTable.Controls.Add(this.TemperatureMinBox, 1, 3);
		this.LayoutTable.Controls.Add(this.TemperatureMaxBox, 1, 4);
		this.LayoutTable.Controls.Add(this.TemperatureMaxLabel, 0, 4);
		this.LayoutTable.Controls.Add(this.TkLabel, 0, 5);
		this.LayoutTable.Controls.Add(this.ConductivityMaxUnit, 2, 2);
		this.LayoutTable.Controls.Add(this.TemperatureMinUnit, 2, 3);
		this.LayoutTable.Controls.Add(this.TkBox, 1, 5);
		this.LayoutTable.Controls.Add(this.TemperatureMaxUnit, 2, 4);
		this.LayoutTable.Controls.Add(this.TkUnit, 2, 5);
		this.LayoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
		this.LayoutTable.Location = new System.Drawing.Point(0, 0);
		this.LayoutTable.Margin = new System.Windows.Forms.Padding(0);
		this.LayoutTable.Name = "TableLayoutPanel1";
		this.LayoutTable.RowCount = 7;
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
		this.LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.LayoutTable.Size = new System.Drawing.Size(309, 170);
		this.LayoutTable.TabIndex = 2;
		// 
		// lbl_Minimum
		// 
		this.ConductivityMinLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMinLabel.AutoSize = true;
		this.ConductivityMinLabel.ForeColor = System.Drawing.Color.Black;
		this.ConductivityMinLabel.Location = new System.Drawing.Point(3, 40);
		this.ConductivityMinLabel.Name = "lbl_Minimum";
		this.ConductivityMinLabel.Size = new System.Drawing.Size(91, 13);
		this.ConductivityMinLabel.TabIndex = 3;
		this.ConductivityMinLabel.Text = "lbl_Minimum";
		// 
		// tb_Min
		// 
		this.ConductivityMinBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMinBox.Location = new System.Drawing.Point(133, 37);
		this.ConductivityMinBox.Name = "tb_Min";
		this.ConductivityMinBox.Size = new System.Drawing.Size(119, 20);
		this.ConductivityMinBox.TabIndex = 0;
		this.ConductivityMinBox.TextChanged += new System.EventHandler(this.ConductivityMinBox_TextChanged);
		this.ConductivityMinBox.Leave += new System.EventHandler(this.ConductivityMinBox_Leave);
		// 
		// lbl_Conductivity
		// 
		this.ConductivityMinUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMinUnit.AutoSize = true;
		this.ConductivityMinUnit.ForeColor = System.Drawing.Color.Black;
		this.ConductivityMinUnit.Location = new System.Drawing.Point(258, 40);
		this.ConductivityMinUnit.Name = "lbl_Conductivity";
		this.ConductivityMinUnit.Size = new System.Drawing.Size(47, 13);
		this.ConductivityMinUnit.TabIndex = 4;
		this.ConductivityMinUnit.Text = "mW/(cmK)";
		// 
		// lbl_Settings
		// 
		this.HeaderLabel.AutoSize = true;
		this.LayoutTable.SetColumnSpan(this.HeaderLabel, 2);
		this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.HeaderLabel.ForeColor = System.Drawing.Color.Black;
		this.HeaderLabel.Location = new System.Drawing.Point(3, 0);
		this.HeaderLabel.Name = "lbl_Settings";
		this.HeaderLabel.Size = new System.Drawing.Size(74, 13);
		this.HeaderLabel.TabIndex = 6;
		this.HeaderLabel.Text = "lbl_Settings";
		// 
		// lbl_Temperatur2
		// 
		this.ConductivityMaxLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMaxLabel.AutoSize = true;
		this.ConductivityMaxLabel.ForeColor = System.Drawing.Color.Black;
		this.ConductivityMaxLabel.Location = new System.Drawing.Point(3, 65);
		this.ConductivityMaxLabel.Name = "lbl_Temperatur2";
		this.ConductivityMaxLabel.Size = new System.Drawing.Size(97, 13);
		this.ConductivityMaxLabel.TabIndex = 7;
		this.ConductivityMaxLabel.Text = "lbl_Temperatur2";
		// 
		// lbl_Temperatur1
		// 
		this.TemperatureMinLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMinLabel.AutoSize = true;
		this.TemperatureMinLabel.ForeColor = System.Drawing.Color.Black;
		this.TemperatureMinLabel.Location = new System.Drawing.Point(3, 90);
		this.TemperatureMinLabel.Name = "lbl_Temperatur1";
		this.TemperatureMinLabel.Size = new System.Drawing.Size(88, 13);
		this.TemperatureMinLabel.TabIndex = 8;
		this.TemperatureMinLabel.Text = "lbl_Temperatur1";
		// 
		// tb_Max
		// 
		this.ConductivityMaxBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMaxBox.Location = new System.Drawing.Point(133, 62);
		this.ConductivityMaxBox.Name = "tb_Max";
		this.ConductivityMaxBox.Size = new System.Drawing.Size(119, 20);
		this.ConductivityMaxBox.TabIndex = 1;
		this.ConductivityMaxBox.TextChanged += new System.EventHandler(this.ConductivityMaxBox_TextChanged);
		this.ConductivityMaxBox.Leave += new System.EventHandler(this.ConductivityMaxBox_Leave);
		// 
		// tb_Temp1
		// 
		this.TemperatureMinBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMinBox.Location = new System.Drawing.Point(133, 87);
		this.TemperatureMinBox.Name = "tb_Temp1";
		this.TemperatureMinBox.Size = new System.Drawing.Size(119, 20);
		this.TemperatureMinBox.TabIndex = 2;
		this.TemperatureMinBox.TextChanged += new System.EventHandler(this.TemperatureMinBox_TextChanged);
		this.TemperatureMinBox.Leave += new System.EventHandler(this.TemperatureMinBox_Leave);
		// 
		// tb_Temp2
		// 
		this.TemperatureMaxBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMaxBox.Location = new System.Drawing.Point(133, 112);
		this.TemperatureMaxBox.Name = "tb_Temp2";
		this.TemperatureMaxBox.Size = new System.Drawing.Size(119, 20);
		this.TemperatureMaxBox.TabIndex = 3;
		this.TemperatureMaxBox.TextChanged += new System.EventHandler(this.TemperatureMaxBox_TextChanged);
		this.TemperatureMaxBox.Leave += new System.EventHandler(this.TemperatureMaxBox_Leave);
		// 
		// lbl_Constant
		// 
		this.TemperatureMaxLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMaxLabel.AutoSize = true;
		this.TemperatureMaxLabel.ForeColor = System.Drawing.Color.Black;
		this.TemperatureMaxLabel.Location = new System.Drawing.Point(3, 115);
		this.TemperatureMaxLabel.Name = "lbl_Constant";
		this.TemperatureMaxLabel.Size = new System.Drawing.Size(94, 13);
		this.TemperatureMaxLabel.TabIndex = 13;
		this.TemperatureMaxLabel.Text = "lbl_Constant";
		// 
		// lbl_Calibration
		// 
		this.TkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TkLabel.AutoSize = true;
		this.TkLabel.ForeColor = System.Drawing.Color.Black;
		this.TkLabel.Location = new System.Drawing.Point(3, 140);
		this.TkLabel.Name = "lbl_Calibration";
		this.TkLabel.Size = new System.Drawing.Size(47, 13);
		this.TkLabel.TabIndex = 14;
		this.TkLabel.Text = "lbl_Cal.";
		// 
		// lbl_Conductivity2
		// 
		this.ConductivityMaxUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.ConductivityMaxUnit.AutoSize = true;
		this.ConductivityMaxUnit.ForeColor = System.Drawing.Color.Black;
		this.ConductivityMaxUnit.Location = new System.Drawing.Point(258, 65);
		this.ConductivityMaxUnit.Name = "lbl_Conductivity2";
		this.ConductivityMaxUnit.Size = new System.Drawing.Size(47, 13);
		this.ConductivityMaxUnit.TabIndex = 15;
		this.ConductivityMaxUnit.Text = "mW/(cmK)";
		// 
		// lbl_Temperatur4
		// 
		this.TemperatureMinUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMinUnit.AutoSize = true;
		this.TemperatureMinUnit.ForeColor = System.Drawing.Color.Black;
		this.TemperatureMinUnit.Location = new System.Drawing.Point(258, 90);
		this.TemperatureMinUnit.Name = "lbl_Temperatur4";
		this.TemperatureMinUnit.Size = new System.Drawing.Size(18, 13);
		this.TemperatureMinUnit.TabIndex = 16;
		this.TemperatureMinUnit.Text = "°C";
		// 
		// tb_TK
		// 
		this.TkBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TkBox.Location = new System.Drawing.Point(133, 137);
		this.TkBox.Name = "tb_TK";
		this.TkBox.Size = new System.Drawing.Size(119, 20);
		this.TkBox.TabIndex = 18;
		this.TkBox.TextChanged += new System.EventHandler(this.TkBox_TextChanged);
		this.TkBox.Leave += new System.EventHandler(this.TkBox_Leave);
		// 
		// lbl_TK
		// 
		this.TemperatureMaxUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TemperatureMaxUnit.AutoSize = true;
		this.TemperatureMaxUnit.ForeColor = System.Drawing.Color.Black;
		this.TemperatureMaxUnit.Location = new System.Drawing.Point(258, 115);
		this.TemperatureMaxUnit.Name = "lbl_TK";
		this.TemperatureMaxUnit.Size = new System.Drawing.Size(18, 13);
		this.TemperatureMaxUnit.TabIndex = 19;
		this.TemperatureMaxUnit.Text = "°C";
		// 
		// lbl_Temperatur3
		// 
		this.TkUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.TkUnit.AutoSize = true;
		this.TkUnit.ForeColor = System.Drawing.Color.Black;
		this.TkUnit.Location = new System.Drawing.Point(258, 140);
		this.TkUnit.Name = "lbl_Temperatur3";
		this.TkUnit.Size = new System.Drawing.Size(27, 13);
		this.TkUnit.TabIndex = 17;
		this.TkUnit.Text = "hPa";
		// 
		// MeasureForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.BorderPanel);
		this.Name = "MeasureForm";
		this.Size = new System.Drawing.Size(311, 172);
		this.BorderPanel.ResumeLayout(false);
		this.LayoutTable.ResumeLayout(false);
		this.LayoutTable.PerformLayout();
		this.ResumeLayout(false);

	}
}
