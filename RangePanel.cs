/*
 * Builds a bordered panel with a six-row grid: a header, maximum, minimum and two ratio text boxes
 * with unit labels, and a two-item drop-down. Fields are checked when focus leaves them, and
 * IsValid runs all four checks together. Each range check goes through Validator.CheckRange. The
 * maximum and minimum checks also compare the two values against each other. Editing a box sets
 * its color to Validator.ChangedColor, and ResetBackColors sets all four boxes back to
 * NormalColor. SetLanguage stores a language name that RefreshLabels then uses to reload every
 * caption through Formatter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class RangePanel : PanelBase
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel LayoutTable;
    public System.Windows.Forms.Panel BorderPanel;
    public System.Windows.Forms.Label MaximumUnitLabel;
    public System.Windows.Forms.TextBox MaximumBox;
    public System.Windows.Forms.Label MaximumLabel;
    public System.Windows.Forms.Label HeaderLabel;
    public System.Windows.Forms.Label MinimumLabel;
    public System.Windows.Forms.Label RatioOneLabel;
    public System.Windows.Forms.TextBox MinimumBox;
    public System.Windows.Forms.TextBox RatioOneBox;
    public System.Windows.Forms.TextBox RatioTwoBox;
    public System.Windows.Forms.ComboBox OptionSelector;
    public System.Windows.Forms.Label RatioTwoLabel;
    public System.Windows.Forms.Label OptionLabel;
    public System.Windows.Forms.Label MinimumUnitLabel;
    public System.Windows.Forms.Label RatioOneUnitLabel;
    public System.Windows.Forms.Label RatioTwoUnitLabel;
    public TextLocalizer Formatter;
    public MainForm Validator;
    /// <summary>
    /// Stays empty until SetLanguage is called, and is passed to Formatter for every caption and
    /// message.
    /// </summary>
    private string language = string.Empty;
    /// <summary>
    /// Holds the two drop-down texts that RefreshLabels fills before binding a copy of them.
    /// </summary>
    private string[] options = new string[2];
    public RangePanel() {
        InitializeComponent();
        // InitializeComponent has already added two items, so index 0 exists and the drop-down
        // opens on the first item.
        OptionSelector.SelectedIndex=0;
    }
    protected override void Dispose(bool disposing){
        if(disposing&&components!=null){
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
       BorderPanel=new System.Windows.Forms.Panel();
       LayoutTable=new System.Windows.Forms.TableLayoutPanel();
       MaximumLabel=new System.Windows.Forms.Label();
       MaximumBox=new System.Windows.Forms.TextBox();
       MaximumUnitLabel=new System.Windows.Forms.Label();
       HeaderLabel=new System.Windows.Forms.Label();
       MinimumLabel=new System.Windows.Forms.Label();
       RatioOneLabel=new System.Windows.Forms.Label();
       MinimumBox=new System.Windows.Forms.TextBox();
       RatioOneBox=new System.Windows.Forms.TextBox();
       RatioTwoBox=new System.Windows.Forms.TextBox();
       OptionSelector=new System.Windows.Forms.ComboBox();
       RatioTwoLabel=new System.Windows.Forms.Label();
       OptionLabel=new System.Windows.Forms.Label();
       MinimumUnitLabel=new System.Windows.Forms.Label();
       RatioOneUnitLabel=new System.Windows.Forms.Label();
       RatioTwoUnitLabel=new System.Windows.Forms.Label();
        BorderPanel.SuspendLayout();
        LayoutTable.SuspendLayout();
        this.SuspendLayout();
        BorderPanel.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
        BorderPanel.Controls.Add(LayoutTable);
        BorderPanel.Dock=System.Windows.Forms.DockStyle.Fill;
        BorderPanel.Location=new System.Drawing.Point(0, 0);
        BorderPanel.Name=StringTable.Get(-687497429);
        BorderPanel.Size=new System.Drawing.Size(311, 172);
        BorderPanel.TabIndex=3;
        LayoutTable.BackColor=System.Drawing.Color.Transparent;
        LayoutTable.ColumnCount=3;
        LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
        LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        LayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        LayoutTable.Controls.Add(MaximumLabel, 0, 1);
        LayoutTable.Controls.Add(MaximumBox, 1, 1);
        LayoutTable.Controls.Add(MaximumUnitLabel, 2, 1);
        LayoutTable.Controls.Add(HeaderLabel, 0, 0);
        LayoutTable.Controls.Add(MinimumLabel, 0, 2);
        LayoutTable.Controls.Add(RatioOneLabel, 0, 3);
        LayoutTable.Controls.Add(MinimumBox, 1, 2);
        LayoutTable.Controls.Add(RatioOneBox, 1, 3);
        LayoutTable.Controls.Add(RatioTwoBox, 1, 4);
        LayoutTable.Controls.Add(OptionSelector, 1, 5);
        LayoutTable.Controls.Add(RatioTwoLabel, 0, 4);
        LayoutTable.Controls.Add(OptionLabel, 0, 5);
        LayoutTable.Controls.Add(MinimumUnitLabel, 2, 2);
        LayoutTable.Controls.Add(RatioOneUnitLabel, 2, 3);
        LayoutTable.Controls.Add(RatioTwoUnitLabel, 2, 4);
        LayoutTable.Dock=System.Windows.Forms.DockStyle.Fill;
        LayoutTable.Location=new System.Drawing.Point(0, 0);
        LayoutTable.Margin=new System.Windows.Forms.Padding(0);
        LayoutTable.Name=StringTable.Get(-687503506);
        LayoutTable.RowCount=7;
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        LayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
        LayoutTable.Size=new System.Drawing.Size(309, 170);
        LayoutTable.TabIndex=2;
        MaximumLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MaximumLabel.AutoSize=true;
        MaximumLabel.ForeColor=System.Drawing.Color.Black;
        MaximumLabel.Location=new System.Drawing.Point(3, 40);
        MaximumLabel.Name=StringTable.Get(-687496769);
        MaximumLabel.Size=new System.Drawing.Size(91, 13);
        MaximumLabel.TabIndex=3;
        MaximumLabel.Text=StringTable.Get(-687505283);
        MaximumBox.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MaximumBox.Location=new System.Drawing.Point(133, 37);
        MaximumBox.Name=StringTable.Get(-687496894);
        MaximumBox.Size=new System.Drawing.Size(119, 20);
        MaximumBox.TabIndex=0;
        MaximumBox.TextChanged+=new System.EventHandler(MaximumBox_TextChanged);
        MaximumBox.Leave+=new System.EventHandler(MaximumBox_Leave);
        MaximumUnitLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MaximumUnitLabel.AutoSize=true;
        MaximumUnitLabel.ForeColor=System.Drawing.Color.Black;
        MaximumUnitLabel.Location=new System.Drawing.Point(258, 40);
        MaximumUnitLabel.Name=StringTable.Get(-687496873);
        MaximumUnitLabel.Size=new System.Drawing.Size(45, 13);
        MaximumUnitLabel.TabIndex=4;
        MaximumUnitLabel.Text=StringTable.Get(-687497576);
        HeaderLabel.AutoSize=true;
        LayoutTable.SetColumnSpan(HeaderLabel, 2);
        HeaderLabel.Font=new System.Drawing.Font(StringTable.Get(-687503318), 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        HeaderLabel.ForeColor=System.Drawing.Color.Black;
        HeaderLabel.Location=new System.Drawing.Point(3, 0);
        HeaderLabel.Name=StringTable.Get(-687496834);
        HeaderLabel.Size=new System.Drawing.Size(139, 13);
        HeaderLabel.TabIndex=6;
        HeaderLabel.Text=StringTable.Get(-687496931);
        MinimumLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MinimumLabel.AutoSize=true;
        MinimumLabel.ForeColor=System.Drawing.Color.Black;
        MinimumLabel.Location=new System.Drawing.Point(3, 65);
        MinimumLabel.Name=StringTable.Get(-687496899);
        MinimumLabel.Size=new System.Drawing.Size(94, 13);
        MinimumLabel.TabIndex=7;
        MinimumLabel.Text=StringTable.Get(-687505389);
        RatioOneLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioOneLabel.AutoSize=true;
        RatioOneLabel.ForeColor=System.Drawing.Color.Black;
        RatioOneLabel.Location=new System.Drawing.Point(3, 90);
        RatioOneLabel.Name=StringTable.Get(-687500722);
        RatioOneLabel.Size=new System.Drawing.Size(109, 13);
        RatioOneLabel.TabIndex=8;
        RatioOneLabel.Text=StringTable.Get(-687505024);
        MinimumBox.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MinimumBox.Location=new System.Drawing.Point(133, 62);
        MinimumBox.Name=StringTable.Get(-687497023);
        MinimumBox.Size=new System.Drawing.Size(119, 20);
        MinimumBox.TabIndex=1;
        MinimumBox.TextChanged+=new System.EventHandler(MinimumBox_TextChanged);
        MinimumBox.Leave+=new System.EventHandler(MinimumBox_Leave);
        RatioOneBox.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioOneBox.Location=new System.Drawing.Point(133, 87);
        RatioOneBox.Name=StringTable.Get(-687500479);
        RatioOneBox.Size=new System.Drawing.Size(119, 20);
        RatioOneBox.TabIndex=2;
        RatioOneBox.TextChanged+=new System.EventHandler(RatioOneBox_TextChanged);
        RatioOneBox.Leave+=new System.EventHandler(RatioOneBox_Leave);
        RatioTwoBox.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioTwoBox.Location=new System.Drawing.Point(133, 112);
        RatioTwoBox.Name=StringTable.Get(-687500458);
        RatioTwoBox.Size=new System.Drawing.Size(119, 20);
        RatioTwoBox.TabIndex=3;
        RatioTwoBox.TextChanged+=new System.EventHandler(RatioTwoBox_TextChanged);
        RatioTwoBox.Leave+=new System.EventHandler(RatioTwoBox_Leave);
        OptionSelector.Anchor=System.Windows.Forms.AnchorStyles.Left;
        OptionSelector.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
        OptionSelector.FormattingEnabled=true;
        System.Windows.Forms.ComboBox.ObjectCollection items = OptionSelector.Items;
        object[] values =new object[2];
        values[0]=StringTable.Get(-687500778);
        values[1]=StringTable.Get(-687500739);
        items.AddRange(values);
        OptionSelector.Location=new System.Drawing.Point(133, 137);
        OptionSelector.Name=StringTable.Get(-687497001);
        OptionSelector.Size=new System.Drawing.Size(119, 21);
        OptionSelector.TabIndex=4;
        RatioTwoLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioTwoLabel.AutoSize=true;
        RatioTwoLabel.ForeColor=System.Drawing.Color.Black;
        RatioTwoLabel.Location=new System.Drawing.Point(3, 115);
        RatioTwoLabel.Name=StringTable.Get(-687500992);
        RatioTwoLabel.Size=new System.Drawing.Size(112, 13);
        RatioTwoLabel.TabIndex=13;
        RatioTwoLabel.Text=StringTable.Get(-687505067);
        OptionLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        OptionLabel.AutoSize=true;
        OptionLabel.ForeColor=System.Drawing.Color.Black;
        OptionLabel.Location=new System.Drawing.Point(3, 140);
        OptionLabel.Name=StringTable.Get(-687496962);
        OptionLabel.Size=new System.Drawing.Size(76, 13);
        OptionLabel.TabIndex=14;
        OptionLabel.Text=StringTable.Get(-687505152);
        MinimumUnitLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        MinimumUnitLabel.AutoSize=true;
        MinimumUnitLabel.ForeColor=System.Drawing.Color.Black;
        MinimumUnitLabel.Location=new System.Drawing.Point(258, 65);
        MinimumUnitLabel.Name=StringTable.Get(-687497086);
        MinimumUnitLabel.Size=new System.Drawing.Size(45, 13);
        MinimumUnitLabel.TabIndex=15;
        MinimumUnitLabel.Text=StringTable.Get(-687497576);
        RatioOneUnitLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioOneUnitLabel.AutoSize=true;
        RatioOneUnitLabel.ForeColor=System.Drawing.Color.Black;
        RatioOneUnitLabel.Location=new System.Drawing.Point(258, 90);
        RatioOneUnitLabel.Name=StringTable.Get(-687497046);
        RatioOneUnitLabel.Size=new System.Drawing.Size(24, 13);
        RatioOneUnitLabel.TabIndex=16;
        RatioOneUnitLabel.Text=StringTable.Get(-687500882);
        RatioTwoUnitLabel.Anchor=System.Windows.Forms.AnchorStyles.Left;
        RatioTwoUnitLabel.AutoSize=true;
        RatioTwoUnitLabel.ForeColor=System.Drawing.Color.Black;
        RatioTwoUnitLabel.Location=new System.Drawing.Point(258, 115);
        RatioTwoUnitLabel.Name=StringTable.Get(-687497039);
        RatioTwoUnitLabel.Size=new System.Drawing.Size(24, 13);
        RatioTwoUnitLabel.TabIndex=17;
        RatioTwoUnitLabel.Text=StringTable.Get(-687500882);
        this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(BorderPanel);
        this.Name=StringTable.Get(-687497127);
        this.Size=new System.Drawing.Size(311, 172);
        BorderPanel.ResumeLayout(false);
        LayoutTable.ResumeLayout(false);
        LayoutTable.PerformLayout();
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Only stores the name, so visible texts keep their old language until RefreshLabels runs.
    /// </summary>
    public void SetLanguage(string languageName) {
        language=languageName;
    }
    public void RefreshLabels() {
        // Every lookup uses the same first key and differs only in the second key, which selects
        // the caption.
        HeaderLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687497119), language);
        MaximumLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687504561), language);
        MinimumLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687504534), language);
        RatioOneLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687504748), language);
        RatioTwoLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687504709), language);
        OptionLabel.Text=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687504830), language);
        options[0]=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687502133), language);
        options[1]=Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687502125), language);
        // Once DataSource is set, OptionSelector.Items can no longer be changed directly. A copy
        // is bound, so a later call binds a new array and the box shows the new texts.
        OptionSelector.DataSource=options.Clone();
    }
    private void MaximumBox_Leave(object sender, System.EventArgs args) {
        IsMaximumValid();
    }
    /// <summary>
    /// Passes the box to CheckRange with limits 100 and 15000 first. Only if that returns true does
    /// it compare the maximum with the minimum.
    /// </summary>
    private bool IsMaximumValid() {
        if(Validator.CheckRange(MaximumBox, 100d, 15000d, true)){
            int maximum=System.Convert.ToInt32(System.Convert.ToDouble(MaximumBox.Text));
            double minimumValue;
            // If the minimum text does not parse, the maximum is accepted on its own, and the pair
            // is compared again when the minimum is checked.
            if(!double.TryParse(MinimumBox.Text, out minimumValue)){
                return true;
            }
            // Convert.ToInt32 rounds halves to even, so 200.5 becomes 200. With a maximum of 200.4
            // and a minimum of 200.6, this gives 200 - 201 = -1, and the pair is rejected.
            int minimum=System.Convert.ToInt32(minimumValue);
            int difference=maximum-minimum;
            if(difference<0){
                System.Windows.Forms.MessageBox.Show(Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687500408), language));
                return false;
            }
            return true;
        }
        return false;
    }
    private void MinimumBox_Leave(object sender, System.EventArgs args) {
        IsMinimumValid();
    }
    /// <summary>
    /// Uses the same 100 to 15000 limits and shows the same message as IsMaximumValid when the
    /// maximum is below the minimum. For example, max 200 and min 250 give -50, so it returns
    /// false.
    /// </summary>
    private bool IsMinimumValid() {
        if(Validator.CheckRange(MinimumBox, 100d, 15000d, true)){
            int maximum=System.Convert.ToInt32(System.Convert.ToDouble(MaximumBox.Text));
            int minimum=System.Convert.ToInt32(System.Convert.ToDouble(MinimumBox.Text));
            int difference=maximum-minimum;
            if(difference<0){
                System.Windows.Forms.MessageBox.Show(Formatter.GetString(StringTable.Get(-687497773), StringTable.Get(-687500408), language));
                return false;
            }
            return true;
        }
        return false;
    }
    private void MaximumBox_TextChanged(object sender, System.EventArgs args) {
        // Any edit replaces the field's color with Validator.ChangedColor.
        MaximumBox.BackColor=Validator.ChangedColor;
    }
    private void MinimumBox_TextChanged(object sender, System.EventArgs args) {
        MinimumBox.BackColor=Validator.ChangedColor;
    }
    /// <summary>
    /// The ratios are limited to 0 to 100. The result is ignored here, and IsValid repeats the same
    /// check.
    /// </summary>
    private void RatioOneBox_Leave(object sender, System.EventArgs args) {
        Validator.CheckRange(RatioOneBox, 0d, 100d, true);
    }
    private void RatioTwoBox_Leave(object sender, System.EventArgs args) {
        Validator.CheckRange(RatioTwoBox, 0d, 100d, true);
    }
    private void RatioOneBox_TextChanged(object sender, System.EventArgs args) {
        RatioOneBox.BackColor=Validator.ChangedColor;
    }
    private void RatioTwoBox_TextChanged(object sender, System.EventArgs args) {
        RatioTwoBox.BackColor=Validator.ChangedColor;
    }
    /// <summary>
    /// This sets all four boxes to Validator.NormalColor, no matter what they hold.
    /// </summary>
    public void ResetBackColors() {
        MaximumBox.BackColor=Validator.NormalColor;
        MinimumBox.BackColor=Validator.NormalColor;
        RatioOneBox.BackColor=Validator.NormalColor;
        RatioTwoBox.BackColor=Validator.NormalColor;
    }
    /// <summary>
    /// The &amp;&amp; operator short-circuits in this order, so a failing maximum stops before the
    /// minimum is checked. When max is below min, the shared message therefore appears once, not
    /// twice.
    /// </summary>
    public bool IsValid() {
        if(IsMaximumValid()&&IsMinimumValid()&&Validator.CheckRange(RatioOneBox, 0d, 100d, true)&&Validator.CheckRange(RatioTwoBox, 0d, 100d, true)){
            return true;
        }
        return false;
    }
}
