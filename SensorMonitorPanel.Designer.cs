using System;

public sealed partial class SensorMonitorPanel
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel mainLayout;
    private System.Windows.Forms.Label statusValue;
    private System.Windows.Forms.Label statusCaption;
    private System.Windows.Forms.Label firstRawUnit;
    private System.Windows.Forms.Label firstRawValue;
    private System.Windows.Forms.Label firstRawCaption;
    private System.Windows.Forms.Label temperatureUnit;
    private System.Windows.Forms.Label temperatureValue;
    private System.Windows.Forms.Label temperatureCaption;
    private System.Windows.Forms.Label conductivityUnit;
    private System.Windows.Forms.Label conductivityValue;
    private System.Windows.Forms.GroupBox measurementGroup;
    private System.Windows.Forms.TableLayoutPanel measurementLayout;
    private System.Windows.Forms.Label conductivityCaption;
    private System.Windows.Forms.GroupBox configGroup;
    private System.Windows.Forms.TableLayoutPanel configLayout;
    private System.Windows.Forms.Label temperatureMinUnit;
    private System.Windows.Forms.Label temperatureMaxUnit;
    private System.Windows.Forms.Label temperatureMaxCaption;
    private System.Windows.Forms.Label temperatureMinValue;
    private System.Windows.Forms.Label conductivityMaxCaption;
    private System.Windows.Forms.Label temperatureMaxValue;
    private System.Windows.Forms.Label temperatureMinCaption;
    private System.Windows.Forms.GroupBox rangeGroup;
    private System.Windows.Forms.Label minRangeValue;
    private System.Windows.Forms.Label maxRangeValue;
    private System.Windows.Forms.Label maxRangeCaption;
    private System.Windows.Forms.Label minRangeCaption;
    private System.Windows.Forms.TableLayoutPanel configContainer;
    public System.Windows.Forms.TrackBar MaxRangeTrack;
    public System.Windows.Forms.TrackBar MinRangeTrack;
    private System.Windows.Forms.Label secondTemperatureUnit;
    private System.Windows.Forms.Label secondTemperatureValue;
    private System.Windows.Forms.Label secondTemperatureCaption;
    private System.Windows.Forms.Label secondRawUnit;
    private System.Windows.Forms.Label secondRawValue;
    private System.Windows.Forms.Label secondRawCaption;
    private System.Windows.Forms.Label conductivityMaxUnit;
    private System.Windows.Forms.Label conductivityMinUnit;
    private System.Windows.Forms.Label conductivityMinCaption;
    private System.Windows.Forms.Label conductivityMaxValue;
    private System.Windows.Forms.Label conductivityMinValue;
    private System.Windows.Forms.Label channelCaption;
    private System.Windows.Forms.Label tkCaption;
    private System.Windows.Forms.Label tkValue;
    private System.Windows.Forms.Label tkUnit;
    private System.Windows.Forms.Label channelValue;
    private System.Windows.Forms.Panel lampPanel;
    private IndicatorLamp secondLamp;
    private IndicatorLamp firstLamp;
    private System.Windows.Forms.Label secondLampCaption;
    private System.Windows.Forms.Label firstLampCaption;
    private System.Windows.Forms.Label lampCaption;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        if (disposing && (this.connection != null))
        {
            this.connection.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(this.DispatchSensorData);
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorMonitorPanel));
        this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
        this.measurementGroup = new System.Windows.Forms.GroupBox();
        this.measurementLayout = new System.Windows.Forms.TableLayoutPanel();
        this.secondRawUnit = new System.Windows.Forms.Label();
        this.secondRawValue = new System.Windows.Forms.Label();
        this.secondRawCaption = new System.Windows.Forms.Label();
        this.secondTemperatureUnit = new System.Windows.Forms.Label();
        this.secondTemperatureValue = new System.Windows.Forms.Label();
        this.secondTemperatureCaption = new System.Windows.Forms.Label();
        this.firstRawValue = new System.Windows.Forms.Label();
        this.conductivityCaption = new System.Windows.Forms.Label();
        this.temperatureUnit = new System.Windows.Forms.Label();
        this.conductivityUnit = new System.Windows.Forms.Label();
        this.temperatureCaption = new System.Windows.Forms.Label();
        this.conductivityValue = new System.Windows.Forms.Label();
        this.temperatureValue = new System.Windows.Forms.Label();
        this.firstRawCaption = new System.Windows.Forms.Label();
        this.firstRawUnit = new System.Windows.Forms.Label();
        this.statusCaption = new System.Windows.Forms.Label();
        this.statusValue = new System.Windows.Forms.Label();
        this.rangeGroup = new System.Windows.Forms.GroupBox();
        this.MinRangeTrack = new System.Windows.Forms.TrackBar();
        this.minRangeValue = new System.Windows.Forms.Label();
        this.maxRangeValue = new System.Windows.Forms.Label();
        this.maxRangeCaption = new System.Windows.Forms.Label();
        this.minRangeCaption = new System.Windows.Forms.Label();
        this.MaxRangeTrack = new System.Windows.Forms.TrackBar();
        this.configContainer = new System.Windows.Forms.TableLayoutPanel();
        this.configGroup = new System.Windows.Forms.GroupBox();
        this.configLayout = new System.Windows.Forms.TableLayoutPanel();
        this.tkCaption = new System.Windows.Forms.Label();
        this.tkValue = new System.Windows.Forms.Label();
        this.tkUnit = new System.Windows.Forms.Label();
        this.temperatureMaxValue = new System.Windows.Forms.Label();
        this.temperatureMaxCaption = new System.Windows.Forms.Label();
        this.temperatureMinCaption = new System.Windows.Forms.Label();
        this.temperatureMinValue = new System.Windows.Forms.Label();
        this.temperatureMaxUnit = new System.Windows.Forms.Label();
        this.temperatureMinUnit = new System.Windows.Forms.Label();
        this.conductivityMaxUnit = new System.Windows.Forms.Label();
        this.conductivityMinUnit = new System.Windows.Forms.Label();
        this.conductivityMaxValue = new System.Windows.Forms.Label();
        this.conductivityMaxCaption = new System.Windows.Forms.Label();
        this.conductivityMinCaption = new System.Windows.Forms.Label();
        this.conductivityMinValue = new System.Windows.Forms.Label();
        this.channelValue = new System.Windows.Forms.Label();
        this.channelCaption = new System.Windows.Forms.Label();
        this.lampCaption = new System.Windows.Forms.Label();
        this.lampPanel = new System.Windows.Forms.Panel();
        this.secondLamp = new IndicatorLamp();
        this.firstLamp = new IndicatorLamp();
        this.secondLampCaption = new System.Windows.Forms.Label();
        this.firstLampCaption = new System.Windows.Forms.Label();
        this.mainLayout.SuspendLayout();
        this.measurementGroup.SuspendLayout();
        this.measurementLayout.SuspendLayout();
        this.rangeGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MinRangeTrack)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MaxRangeTrack)).BeginInit();
        this.configContainer.SuspendLayout();
        this.configGroup.SuspendLayout();
        this.configLayout.SuspendLayout();
        this.lampPanel.SuspendLayout();
        this.SuspendLayout();

        this.mainLayout.ColumnCount = 4;
        this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
        this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 284F));
        this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 149F));
        this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayout.Controls.Add(this.measurementGroup, 0, 0);
        this.mainLayout.Controls.Add(this.rangeGroup, 2, 0);
        this.mainLayout.Controls.Add(this.configContainer, 1, 0);

        this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainLayout.Location = new System.Drawing.Point(0, 0);
        this.mainLayout.Name = StringTable.Get(-687504840);

        this.mainLayout.RowCount = 1;
        this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.mainLayout.Size = new System.Drawing.Size(766, 202);
        this.mainLayout.TabIndex = 0;

        this.measurementGroup.Controls.Add(this.measurementLayout);
        this.measurementGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.measurementGroup.Location = new System.Drawing.Point(3, 3);
        this.measurementGroup.Name = StringTable.Get(-687505191);
        this.measurementGroup.Size = new System.Drawing.Size(254, 196);
        this.measurementGroup.TabIndex = 6;
        this.measurementGroup.TabStop = false;

        this.measurementLayout.ColumnCount = 3;
        this.measurementLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.measurementLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
        this.measurementLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.measurementLayout.Controls.Add(this.secondRawUnit, 2, 4);
        this.measurementLayout.Controls.Add(this.secondRawValue, 1, 4);
        this.measurementLayout.Controls.Add(this.secondRawCaption, 0, 4);
        this.measurementLayout.Controls.Add(this.secondTemperatureUnit, 2, 2);
        this.measurementLayout.Controls.Add(this.secondTemperatureValue, 1, 2);
        this.measurementLayout.Controls.Add(this.secondTemperatureCaption, 0, 2);
        this.measurementLayout.Controls.Add(this.firstRawValue, 1, 3);
        this.measurementLayout.Controls.Add(this.conductivityCaption, 0, 0);
        this.measurementLayout.Controls.Add(this.temperatureUnit, 2, 1);
        this.measurementLayout.Controls.Add(this.conductivityUnit, 2, 0);
        this.measurementLayout.Controls.Add(this.temperatureCaption, 0, 1);
        this.measurementLayout.Controls.Add(this.conductivityValue, 1, 0);
        this.measurementLayout.Controls.Add(this.temperatureValue, 1, 1);
        this.measurementLayout.Controls.Add(this.firstRawCaption, 0, 3);
        this.measurementLayout.Controls.Add(this.firstRawUnit, 2, 3);
        this.measurementLayout.Controls.Add(this.statusCaption, 0, 6);
        this.measurementLayout.Controls.Add(this.statusValue, 1, 6);
        this.measurementLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.measurementLayout.Location = new System.Drawing.Point(3, 16);
        this.measurementLayout.Name = StringTable.Get(-687505175);


        this.measurementLayout.RowCount = 7;
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 11F));
        this.measurementLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());

        this.measurementLayout.Size = new System.Drawing.Size(248, 177);
        this.measurementLayout.TabIndex = 0;

        this.secondRawUnit.AutoSize = true;
        this.secondRawUnit.Location = new System.Drawing.Point(187, 94);
        this.secondRawUnit.Name = StringTable.Get(-687495533);
        this.secondRawUnit.Size = new System.Drawing.Size(22, 13);

        this.secondRawUnit.TabIndex = 21;
        this.secondRawUnit.Text = StringTable.Get(-687498358);
        this.secondRawUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.secondRawValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.secondRawValue.Location = new System.Drawing.Point(113, 94);
        this.secondRawValue.Name = StringTable.Get(-687495502);

        this.secondRawValue.Size = new System.Drawing.Size(62, 15);
        this.secondRawValue.TabIndex = 20;
        this.secondRawCaption.Location = new System.Drawing.Point(3, 94);
        this.secondRawCaption.Name = StringTable.Get(-687495598);

        this.secondRawCaption.Size = new System.Drawing.Size(81, 27);
        this.secondRawCaption.TabIndex = 19;
        this.secondRawCaption.Text = StringTable.Get(-687495578);
        this.secondTemperatureUnit.AutoSize = true;
        this.secondTemperatureUnit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.secondTemperatureUnit.Location = new System.Drawing.Point(187, 44);
        this.secondTemperatureUnit.Name = StringTable.Get(-687495673);

        this.secondTemperatureUnit.Size = new System.Drawing.Size(58, 22);
        this.secondTemperatureUnit.TabIndex = 18;
        this.secondTemperatureUnit.Text = StringTable.Get(-687505265);
        this.secondTemperatureUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.secondTemperatureValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.secondTemperatureValue.Location = new System.Drawing.Point(113, 44);
        this.secondTemperatureValue.Name = StringTable.Get(-687495620);
        this.secondTemperatureValue.Size = new System.Drawing.Size(62, 15);

        this.secondTemperatureValue.TabIndex = 17;
        this.secondTemperatureCaption.AutoSize = true;
        this.secondTemperatureCaption.Dock = System.Windows.Forms.DockStyle.Fill;
        this.secondTemperatureCaption.Location = new System.Drawing.Point(3, 44);
        this.secondTemperatureCaption.Name = StringTable.Get(-687495737);

        this.secondTemperatureCaption.Size = new System.Drawing.Size(104, 22);
        this.secondTemperatureCaption.TabIndex = 16;
        this.secondTemperatureCaption.Text = StringTable.Get(-687495697);
        this.firstRawValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.firstRawValue.Location = new System.Drawing.Point(113, 66);
        this.firstRawValue.Name = StringTable.Get(-687495798);

        this.firstRawValue.Size = new System.Drawing.Size(62, 15);
        this.firstRawValue.TabIndex = 7;
        this.conductivityCaption.AutoSize = true;
        this.conductivityCaption.Dock = System.Windows.Forms.DockStyle.Fill;
        this.conductivityCaption.Location = new System.Drawing.Point(3, 0);
        this.conductivityCaption.Name = StringTable.Get(-687498365);

        this.conductivityCaption.Size = new System.Drawing.Size(104, 22);
        this.conductivityCaption.TabIndex = 0;
        this.conductivityCaption.Text = StringTable.Get(-687498326);
        this.temperatureUnit.AutoSize = true;
        this.temperatureUnit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.temperatureUnit.Location = new System.Drawing.Point(187, 22);
        this.temperatureUnit.Name = StringTable.Get(-687498306);

        this.temperatureUnit.Size = new System.Drawing.Size(58, 22);
        this.temperatureUnit.TabIndex = 5;
        this.temperatureUnit.Text = StringTable.Get(-687505265);
        this.temperatureUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.conductivityUnit.AutoSize = true;
        this.conductivityUnit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.conductivityUnit.Location = new System.Drawing.Point(187, 0);
        this.conductivityUnit.Name = StringTable.Get(-687498407);

        this.conductivityUnit.Size = new System.Drawing.Size(58, 22);
        this.conductivityUnit.TabIndex = 2;
        this.conductivityUnit.Text = StringTable.Get(-687495766);
        this.conductivityUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.temperatureCaption.AutoSize = true;
        this.temperatureCaption.Dock = System.Windows.Forms.DockStyle.Fill;
        this.temperatureCaption.Location = new System.Drawing.Point(3, 22);
        this.temperatureCaption.Name = StringTable.Get(-687498383);

        this.temperatureCaption.Size = new System.Drawing.Size(104, 22);
        this.temperatureCaption.TabIndex = 3;
        this.temperatureCaption.Text = StringTable.Get(-687495770);
        this.conductivityValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.conductivityValue.ForeColor = System.Drawing.SystemColors.ControlText;
        this.conductivityValue.Location = new System.Drawing.Point(113, 0);
        this.conductivityValue.Name = StringTable.Get(-687498438);

        this.conductivityValue.Size = new System.Drawing.Size(62, 15);
        this.conductivityValue.TabIndex = 1;
        this.temperatureValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.temperatureValue.Location = new System.Drawing.Point(113, 22);
        this.temperatureValue.Name = StringTable.Get(-687498557);

        this.temperatureValue.Size = new System.Drawing.Size(62, 15);
        this.temperatureValue.TabIndex = 4;
        this.firstRawCaption.Location = new System.Drawing.Point(3, 66);
        this.firstRawCaption.Name = StringTable.Get(-687495859);

        this.firstRawCaption.Size = new System.Drawing.Size(81, 28);
        this.firstRawCaption.TabIndex = 6;
        this.firstRawCaption.Text = StringTable.Get(-687495854);
        this.firstRawUnit.AutoSize = true;
        this.firstRawUnit.Location = new System.Drawing.Point(187, 66);
        this.firstRawUnit.Name = StringTable.Get(-687495809);

        this.firstRawUnit.Size = new System.Drawing.Size(22, 13);
        this.firstRawUnit.TabIndex = 8;
        this.firstRawUnit.Text = StringTable.Get(-687498358);
        this.firstRawUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.statusCaption.AutoSize = true;
        this.statusCaption.Location = new System.Drawing.Point(3, 132);
        this.statusCaption.Name = StringTable.Get(-687504604);

        this.statusCaption.Size = new System.Drawing.Size(68, 13);
        this.statusCaption.TabIndex = 14;
        this.statusCaption.Text = StringTable.Get(-687505302);
        this.statusValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.statusValue.Location = new System.Drawing.Point(113, 132);
        this.statusValue.Name = StringTable.Get(-687505256);
        this.statusValue.Size = new System.Drawing.Size(62, 15);

        this.statusValue.TabIndex = 15;

        this.rangeGroup.Controls.Add(this.MinRangeTrack);
        this.rangeGroup.Controls.Add(this.minRangeValue);
        this.rangeGroup.Controls.Add(this.maxRangeValue);
        this.rangeGroup.Controls.Add(this.maxRangeCaption);
        this.rangeGroup.Controls.Add(this.minRangeCaption);
        this.rangeGroup.Controls.Add(this.MaxRangeTrack);

        this.rangeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rangeGroup.Location = new System.Drawing.Point(547, 3);
        this.rangeGroup.Name = StringTable.Get(-687498574);

        this.rangeGroup.Size = new System.Drawing.Size(143, 196);
        this.rangeGroup.TabIndex = 7;
        this.rangeGroup.TabStop = false;
        this.rangeGroup.Text = StringTable.Get(-687498661);

        this.MinRangeTrack.Location = new System.Drawing.Point(6, 38);
        this.MinRangeTrack.Maximum = 1000;
        this.MinRangeTrack.Name = StringTable.Get(-687498651);

        this.MinRangeTrack.Orientation = System.Windows.Forms.Orientation.Vertical;
        this.MinRangeTrack.Size = new System.Drawing.Size(45, 111);
        this.MinRangeTrack.TabIndex = 6;
        this.MinRangeTrack.TickFrequency = 5;

        this.MinRangeTrack.ValueChanged += new System.EventHandler(this.RangeTrack_ValueChanged);
        this.minRangeValue.AutoSize = true;
        this.minRangeValue.Location = new System.Drawing.Point(3, 152);
        this.minRangeValue.Name = StringTable.Get(-687498633);
        this.minRangeValue.Size = new System.Drawing.Size(50, 13);
        this.minRangeValue.TabIndex = 5;
        this.minRangeValue.Text = StringTable.Get(-687495912);
        this.minRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.maxRangeValue.AutoSize = true;
        this.maxRangeValue.Location = new System.Drawing.Point(71, 151);
        this.maxRangeValue.Name = StringTable.Get(-687498730);
        this.maxRangeValue.Size = new System.Drawing.Size(68, 13);
        this.maxRangeValue.TabIndex = 4;
        this.maxRangeValue.Text = StringTable.Get(-687495914);
        this.maxRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.maxRangeCaption.AutoSize = true;
        this.maxRangeCaption.Location = new System.Drawing.Point(83, 21);
        this.maxRangeCaption.Name = StringTable.Get(-687498807);
        this.maxRangeCaption.Size = new System.Drawing.Size(21, 13);
        this.maxRangeCaption.TabIndex = 3;
        this.maxRangeCaption.Text = StringTable.Get(-687498794);
        this.minRangeCaption.AutoSize = true;
        this.minRangeCaption.Location = new System.Drawing.Point(6, 22);
        this.minRangeCaption.Name = StringTable.Get(-687498784);
        this.minRangeCaption.Size = new System.Drawing.Size(26, 13);
        this.minRangeCaption.TabIndex = 2;
        this.minRangeCaption.Text = StringTable.Get(-687498866);
        this.MaxRangeTrack.LargeChange = 1000;
        this.MaxRangeTrack.Location = new System.Drawing.Point(74, 37);
        this.MaxRangeTrack.Maximum = 1000;
        this.MaxRangeTrack.Name = StringTable.Get(-687498856);

        this.MaxRangeTrack.Orientation = System.Windows.Forms.Orientation.Vertical;
        this.MaxRangeTrack.Size = new System.Drawing.Size(45, 111);
        this.MaxRangeTrack.SmallChange = 1000;
        this.MaxRangeTrack.TabIndex = 0;
        this.MaxRangeTrack.TickFrequency = 5;
        this.MaxRangeTrack.Value = 1000;

        this.MaxRangeTrack.ValueChanged += new System.EventHandler(this.RangeTrack_ValueChanged);
        this.configContainer.ColumnCount = 1;
        this.configContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.configContainer.Controls.Add(this.configGroup, 0, 0);
        this.configContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.configContainer.Location = new System.Drawing.Point(260, 0);
        this.configContainer.Margin = new System.Windows.Forms.Padding(0);
        this.configContainer.Name = StringTable.Get(-687504944);

        this.configContainer.RowCount = 1;
        this.configContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.configContainer.Size = new System.Drawing.Size(284, 202);

        this.configContainer.TabIndex = 8;
        this.configGroup.Controls.Add(this.configLayout);
        this.configGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.configGroup.Location = new System.Drawing.Point(3, 3);
        this.configGroup.Name = StringTable.Get(-687498838);

        this.configGroup.Size = new System.Drawing.Size(278, 196);
        this.configGroup.TabIndex = 3;
        this.configGroup.TabStop = false;

        this.configLayout.ColumnCount = 3;
        this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
        this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.configLayout.Controls.Add(this.tkCaption, 0, 6);
        this.configLayout.Controls.Add(this.tkValue, 1, 6);
        this.configLayout.Controls.Add(this.tkUnit, 2, 6);
        this.configLayout.Controls.Add(this.temperatureMaxValue, 1, 5);
        this.configLayout.Controls.Add(this.temperatureMaxCaption, 0, 5);
        this.configLayout.Controls.Add(this.temperatureMinCaption, 0, 4);
        this.configLayout.Controls.Add(this.temperatureMinValue, 1, 4);
        this.configLayout.Controls.Add(this.temperatureMaxUnit, 2, 5);
        this.configLayout.Controls.Add(this.temperatureMinUnit, 2, 4);
        this.configLayout.Controls.Add(this.conductivityMaxUnit, 2, 3);
        this.configLayout.Controls.Add(this.conductivityMinUnit, 2, 2);
        this.configLayout.Controls.Add(this.conductivityMaxValue, 1, 3);
        this.configLayout.Controls.Add(this.conductivityMaxCaption, 0, 3);
        this.configLayout.Controls.Add(this.conductivityMinCaption, 0, 2);
        this.configLayout.Controls.Add(this.conductivityMinValue, 1, 2);
        this.configLayout.Controls.Add(this.channelValue, 1, 1);
        this.configLayout.Controls.Add(this.channelCaption, 0, 1);
        this.configLayout.Controls.Add(this.lampCaption, 0, 0);
        this.configLayout.Controls.Add(this.lampPanel, 1, 0);
        this.configLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.configLayout.Location = new System.Drawing.Point(3, 16);
        this.configLayout.Name = StringTable.Get(-687498825);

        this.configLayout.RowCount = 8;
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
        this.configLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());

        this.configLayout.Size = new System.Drawing.Size(272, 177);
        this.configLayout.TabIndex = 1;
        this.tkCaption.AutoSize = true;
        this.tkCaption.Location = new System.Drawing.Point(3, 132);
        this.tkCaption.Name = StringTable.Get(-687495897);

        this.tkCaption.Size = new System.Drawing.Size(47, 13);
        this.tkCaption.TabIndex = 17;
        this.tkCaption.Text = StringTable.Get(-687495885);
        this.tkValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.tkValue.Location = new System.Drawing.Point(119, 132);
        this.tkValue.Name = StringTable.Get(-687495999);

        this.tkValue.Size = new System.Drawing.Size(72, 15);
        this.tkValue.TabIndex = 18;
        this.tkUnit.AutoSize = true;
        this.tkUnit.Location = new System.Drawing.Point(199, 132);
        this.tkUnit.Name = StringTable.Get(-687495984);

        this.tkUnit.Size = new System.Drawing.Size(27, 13);
        this.tkUnit.TabIndex = 19;
        this.tkUnit.Text = StringTable.Get(-687495965);
        this.tkUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.temperatureMaxValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.temperatureMaxValue.Location = new System.Drawing.Point(119, 110);
        this.temperatureMaxValue.Name = StringTable.Get(-687495939);

        this.temperatureMaxValue.Size = new System.Drawing.Size(72, 15);
        this.temperatureMaxValue.TabIndex = 12;
        this.temperatureMaxCaption.AutoSize = true;
        this.temperatureMaxCaption.Location = new System.Drawing.Point(3, 110);
        this.temperatureMaxCaption.Name = StringTable.Get(-687496062);

        this.temperatureMaxCaption.Size = new System.Drawing.Size(94, 13);
        this.temperatureMaxCaption.TabIndex = 9;
        this.temperatureMaxCaption.Text = StringTable.Get(-687496044);
        this.temperatureMinCaption.AutoSize = true;
        this.temperatureMinCaption.Location = new System.Drawing.Point(3, 88);
        this.temperatureMinCaption.Name = StringTable.Get(-687496005);

        this.temperatureMinCaption.Size = new System.Drawing.Size(88, 13);
        this.temperatureMinCaption.TabIndex = 13;
        this.temperatureMinCaption.Text = StringTable.Get(-687496116);
        this.temperatureMinValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.temperatureMinValue.Location = new System.Drawing.Point(119, 88);
        this.temperatureMinValue.Name = StringTable.Get(-687496110);

        this.temperatureMinValue.Size = new System.Drawing.Size(72, 15);
        this.temperatureMinValue.TabIndex = 10;
        this.temperatureMaxUnit.AutoSize = true;
        this.temperatureMaxUnit.Location = new System.Drawing.Point(199, 110);
        this.temperatureMaxUnit.Name = StringTable.Get(-687496090);

        this.temperatureMaxUnit.Size = new System.Drawing.Size(18, 13);
        this.temperatureMaxUnit.TabIndex = 11;
        this.temperatureMaxUnit.Text = StringTable.Get(-687505265);
        this.temperatureMaxUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.temperatureMinUnit.AutoSize = true;
        this.temperatureMinUnit.Location = new System.Drawing.Point(199, 88);
        this.temperatureMinUnit.Name = StringTable.Get(-687496180);

        this.temperatureMinUnit.Size = new System.Drawing.Size(18, 13);
        this.temperatureMinUnit.TabIndex = 14;
        this.temperatureMinUnit.Text = StringTable.Get(-687505265);
        this.temperatureMinUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.conductivityMaxUnit.AutoSize = true;
        this.conductivityMaxUnit.Location = new System.Drawing.Point(199, 66);
        this.conductivityMaxUnit.Name = StringTable.Get(-687496175);

        this.conductivityMaxUnit.Size = new System.Drawing.Size(41, 13);
        this.conductivityMaxUnit.TabIndex = 8;
        this.conductivityMaxUnit.Text = StringTable.Get(-687495766);
        this.conductivityMaxUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.conductivityMinUnit.AutoSize = true;
        this.conductivityMinUnit.Location = new System.Drawing.Point(199, 44);
        this.conductivityMinUnit.Name = StringTable.Get(-687496153);

        this.conductivityMinUnit.Size = new System.Drawing.Size(41, 13);
        this.conductivityMinUnit.TabIndex = 5;
        this.conductivityMinUnit.Text = StringTable.Get(-687495766);
        this.conductivityMinUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.conductivityMaxValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.conductivityMaxValue.Location = new System.Drawing.Point(119, 66);
        this.conductivityMaxValue.Name = StringTable.Get(-687494196);

        this.conductivityMaxValue.Size = new System.Drawing.Size(72, 15);
        this.conductivityMaxValue.TabIndex = 7;
        this.conductivityMaxCaption.AutoSize = true;
        this.conductivityMaxCaption.Location = new System.Drawing.Point(3, 66);
        this.conductivityMaxCaption.Name = StringTable.Get(-687494191);

        this.conductivityMaxCaption.Size = new System.Drawing.Size(97, 13);
        this.conductivityMaxCaption.TabIndex = 6;
        this.conductivityMaxCaption.Text = StringTable.Get(-687494173);
        this.conductivityMinCaption.AutoSize = true;
        this.conductivityMinCaption.Location = new System.Drawing.Point(3, 44);
        this.conductivityMinCaption.Name = StringTable.Get(-687494259);

        this.conductivityMinCaption.Size = new System.Drawing.Size(91, 13);
        this.conductivityMinCaption.TabIndex = 3;
        this.conductivityMinCaption.Text = StringTable.Get(-687494242);
        this.conductivityMinValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.conductivityMinValue.Location = new System.Drawing.Point(119, 44);
        this.conductivityMinValue.Name = StringTable.Get(-687494233);

        this.conductivityMinValue.Size = new System.Drawing.Size(72, 15);
        this.conductivityMinValue.TabIndex = 4;
        this.channelValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.channelValue.Location = new System.Drawing.Point(119, 22);
        this.channelValue.Name = StringTable.Get(-687494325);

        this.channelValue.Size = new System.Drawing.Size(72, 15);
        this.channelValue.TabIndex = 20;
        this.channelCaption.AutoSize = true;
        this.channelCaption.Location = new System.Drawing.Point(3, 22);
        this.channelCaption.Name = StringTable.Get(-687494320);

        this.channelCaption.Size = new System.Drawing.Size(110, 13);
        this.channelCaption.TabIndex = 15;
        this.channelCaption.Text = StringTable.Get(-687494301);
        this.lampCaption.AutoSize = true;
        this.lampCaption.Location = new System.Drawing.Point(3, 0);
        this.lampCaption.Name = StringTable.Get(-687494385);

        this.lampCaption.Size = new System.Drawing.Size(98, 13);
        this.lampCaption.TabIndex = 22;
        this.lampCaption.Text = StringTable.Get(-687494359);
        this.lampPanel.Controls.Add(this.secondLamp);
        this.lampPanel.Controls.Add(this.firstLamp);
        this.lampPanel.Controls.Add(this.secondLampCaption);
        this.lampPanel.Controls.Add(this.firstLampCaption);
        this.lampPanel.Location = new System.Drawing.Point(116, 0);
        this.lampPanel.Margin = new System.Windows.Forms.Padding(0);
        this.lampPanel.Name = StringTable.Get(-687501511);

        this.lampPanel.Size = new System.Drawing.Size(80, 22);
        this.lampPanel.TabIndex = 21;
        this.secondLamp.BackColor = System.Drawing.Color.Transparent;
        this.secondLamp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-687494350))));
        this.secondLamp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;

        this.secondLamp.SetOn(false);
        this.secondLamp.Location = new System.Drawing.Point(62, 0);
        this.secondLamp.Margin = new System.Windows.Forms.Padding(0);
        this.secondLamp.Name = StringTable.Get(-687494443);

        this.secondLamp.SetColor(1);
        this.secondLamp.Size = new System.Drawing.Size(12, 13);
        this.secondLamp.TabIndex = 3;
        this.firstLamp.BackColor = System.Drawing.Color.Transparent;
        this.firstLamp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-687494408))));
        this.firstLamp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;

        this.firstLamp.SetOn(false);
        this.firstLamp.Location = new System.Drawing.Point(23, 0);
        this.firstLamp.Margin = new System.Windows.Forms.Padding(0);
        this.firstLamp.Name = StringTable.Get(-687494501);

        this.firstLamp.SetColor(1);
        this.firstLamp.Size = new System.Drawing.Size(12, 13);
        this.firstLamp.TabIndex = 2;
        this.secondLampCaption.AutoSize = true;
        this.secondLampCaption.Location = new System.Drawing.Point(41, 1);
        this.secondLampCaption.Margin = new System.Windows.Forms.Padding(0);
        this.secondLampCaption.Name = StringTable.Get(-687494482);

        this.secondLampCaption.Size = new System.Drawing.Size(23, 13);
        this.secondLampCaption.TabIndex = 1;
        this.secondLampCaption.Text = StringTable.Get(-687494468);
        this.firstLampCaption.AutoSize = true;
        this.firstLampCaption.Location = new System.Drawing.Point(1, 1);
        this.firstLampCaption.Margin = new System.Windows.Forms.Padding(0);
        this.firstLampCaption.Name = StringTable.Get(-687494474);

        this.firstLampCaption.Size = new System.Drawing.Size(23, 13);
        this.firstLampCaption.TabIndex = 0;
        this.firstLampCaption.Text = StringTable.Get(-687494588);

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.mainLayout);
        this.Name = StringTable.Get(-687495446);

        this.Size = new System.Drawing.Size(766, 202);
        this.Load += new System.EventHandler(this.OnPanelLoad);
        this.mainLayout.ResumeLayout(false);
        this.measurementGroup.ResumeLayout(false);
        this.measurementLayout.ResumeLayout(false);
        this.measurementLayout.PerformLayout();
        this.rangeGroup.ResumeLayout(false);
        this.rangeGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MinRangeTrack)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MaxRangeTrack)).EndInit();
        this.configContainer.ResumeLayout(false);
        this.configGroup.ResumeLayout(false);
        this.configLayout.ResumeLayout(false);
        this.configLayout.PerformLayout();
        this.lampPanel.ResumeLayout(false);
        this.lampPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
