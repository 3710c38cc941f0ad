/*
 * Displays live orientation readings from a ConnectionHost as line series on a chart.
 * BindSensorSource subscribes OnSensorDataReceived to the connection's onNewDataProvided event.
 * That handler posts each visible reading to the UI thread, where DispatchSensorData passes
 * HexSensorData samples to PlotSample. ApplyChartTheme reads colors, fonts and titles from
 * settings and calls CreateSeries, which builds the series, sets isSeriesBuilt and starts
 * refreshTimer. BindSensorSource must run before ApplyChartTheme, because CreateSeries and
 * PlotSample read WithYaw and PrimarySensor from dataProvider. suppressPlotting is shared by
 * ApplyChartTheme and PlotSample.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

public sealed class ChartView : BaseForm
{
    private IContainer components;
    /// <summary>
    /// When true, PlotSample still advances sampleTime and lastSampleTime but adds no points, and
    /// ApplyChartTheme rebuilds series only if none exist yet. It is set only through
    /// SetSuppressPlotting.
    /// </summary>
    private bool suppressPlotting;
    /// <summary>
    /// Set only by BindSensorSource. It stays null until then, and CreateSeries dereferences it
    /// without a check.
    /// </summary>
    private ConnectionHost dataProvider;
    /// <summary>
    /// Right axis title, built in ApplyChartTheme as localized text + " - " + configured suffix. It
    /// stays empty until that method runs with both settings objects present.
    /// </summary>
    private string mAxesY = string.Empty;

    /// <summary>
    /// Matches DispatchSensorData's signature so BeginInvoke can pass the reading as its single
    /// argument.
    /// </summary>
    public delegate void SensorDataInvoker(Teltelio.SensorData latest);

    /// <summary>
    /// Sets the initial chart layout and docks chrtImg over the whole view, brought to front, so it
    /// covers the chart until ApplyChartTheme hides and disposes it. ApplyChartTheme overwrites
    /// these margins: top 0 becomes 10 and left 2 becomes 4.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();

        //////////////////////////////
        /// start of chart property
        ////

        this.chart.Aspect.SmoothingMode = SmoothingMode.AntiAlias;
        this.chart.Aspect.TextRenderingHint = TextRenderingHint.AntiAlias;
        this.chart.Aspect.View3D = false;
        this.chart.Aspect.ZOffset = 0.0;
        this.chart.Header.Lines = new string[] { string.Empty };
        this.chart.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
        this.chart.Legend.Bottom = 0;
        this.chart.Legend.Brush.Gradient.Visible = true;
        this.chart.Legend.Brush.Solid = false;
        this.chart.Legend.CustomPosition = true;
        this.chart.Legend.DividingLines.Width = 0;
        this.chart.Legend.Left = 0;
        this.chart.Legend.Right = 0;
        this.chart.Legend.Shadow.Brush.Color = Color.FromArgb(0, 0xff, 0xff, 0xff);
        this.chart.Legend.TextSymbolGap = 4;
        this.chart.Legend.Top = -230;
        this.chart.Panel.MarginBottom = 25.0;
        this.chart.Panel.MarginLeft = 2.0;
        this.chart.Panel.MarginRight = 10.0;
        this.chart.Panel.MarginTop = 0.0;
        this.chart.Panel.MarginUnits = Steema.TeeChart.PanelMarginUnits.Pixels;
        this.chart.Size = new System.Drawing.Size(0, 0);

        //chrtImg
        this.chrtImg.Dock = System.Windows.Forms.DockStyle.Fill;
        this.Controls.Add(this.chrtImg);
        this.chrtImg.BringToFront();

        //TChartControl
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = "TChartControl";
        this.Size = new System.Drawing.Size(0, 0);

        ////
        /// end of chart property
        //////////////////////////////
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Only lays out controls. No source is bound and no series exist until BindSensorSource and
    /// ApplyChartTheme run.
    /// </summary>
    public ChartView()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        // Removes the subscription so the connection stops calling OnSensorDataReceived on a
        // disposed view.
        if (disposing && (dataProvider != null))
        {
            dataProvider.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(this.OnSensorDataReceived);
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The connection's event is unhooked here and in Dispose.
    /// </summary>
    ~ChartView()
    {
        if (dataProvider != null)
        {
            dataProvider.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(this.OnSensorDataReceived);
        }
    }

    /// <summary>
    /// Each call adds a subscription for the given provider, and the field keeps only the provider
    /// from the latest call.
    /// </summary>
    public void BindSensorSource(ConnectionHost dataProvider)
    {
        this.dataProvider = dataProvider;
        this.dataProvider.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(this.OnSensorDataReceived);
    }

    /// <summary>
    /// Runs on the caller's thread. BeginInvoke hands the reading to the UI thread without blocking
    /// it. Hidden views and readings with no header are dropped, so nothing queues up while
    /// the view is not shown.
    /// </summary>
    public void OnSensorDataReceived(Teltelio.SensorData latest)
    {
        if (this.Visible == true)
        {
            if ((latest != null) && (latest.header != null))
            {
                SensorDataInvoker delg = new SensorDataInvoker(this.DispatchSensorData);

                // The handle can go between the Visible check and the call while the view closes.
                try
                {
                    // BeginInvoke returns at once and queues DispatchSensorData on the UI thread,
                    // so the reading is handled later, not during this call.
                    this.BeginInvoke(delg, latest);
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }

    /// <summary>
    /// Runs on the UI thread. Readings of any type other than HexSensorData are ignored.
    /// </summary>
    public void DispatchSensorData(Teltelio.SensorData latest)
    {
        if (latest is HexSensorData)
        {
            HexSensorData sample = (HexSensorData)latest;

            PlotSample(sample);
        }
    }

    /// <summary>
    /// Does nothing until both settings and colorSettings are set. chrtImg is disposed here, so a
    /// second call would touch a disposed control.
    /// </summary>
    public void ApplyChartTheme()
    {
        if ((this.settings != null) && (this.colorSettings != null))
        {
            chart.Panel.MarginTop = 10.0;
            chart.Panel.MarginLeft = 4.0;
            chart.Panel.MarginRight = 10.0;
            chart.Panel.MarginBottom = 25.0;

            chrtImg.Visible = false;
            chrtImg.Dispose();

            // When suppressPlotting is set, series are not rebuilt, but they are still created
            // once, since the lines further down index Series[0] and Series[1].
            if (!suppressPlotting || chart.Series.Count == 0)
            {
                // CreateSeries clears every series, so points plotted before a second theme call
                // are lost unless suppressPlotting is set.
                CreateSeries();
            }
            chart.Zoom.Animated = true;

            // chart properties.
            chart.Panel.Gradient.StartColor = ColorHelper.ToColor(this.settings.GetString("ChartColor", "ControlPanel", "StartColor"));
            chart.Panel.Gradient.EndColor = ColorHelper.ToColor(this.settings.GetString("ChartColor", "ControlPanel", "EndColor"));
            chart.Panel.Gradient.MiddleColor = Color.Empty;

            // font공통
            for (int idx = 0; idx < chart.Axes.Count; idx++)
            {
                chart.Axes[idx].Labels.Font.Name = this.settings.GetString("ChartColor", "Font", "Name");
                // The size is parsed as a double and truncated, so "10.5" gives 10. The title
                // sizes below use Convert.ToInt32, which throws a FormatException for "10.5".
                chart.Axes[idx].Labels.Font.Size = (int)Convert.ToDouble(this.settings.GetString("ChartColor", "Font", "Size"));
                chart.Axes[idx].Labels.Font.Color = ColorHelper.ToColor(this.settings.GetString("ChartColor", "Font", "LabelColor"));
            }

            // 각 축에 대한 title 을 지정시킴.
            chart.Axes.Bottom.Title.Text = textSettings.GetString("TChartControl", "BottomTitle", this.unitText) + " - " + this.settings.GetString("TeeChartControl", "Font", "BottomAxesTitle");
            // axisTitleText keeps only the localized part of the bottom title, without the
            // configured suffix.
            this.axisTitleText = textSettings.GetString("TChartControl", "BottomTitle", this.unitText);
            chart.Axes.Left.Title.Text = textSettings.GetString("TChartControl", "LeftTitle", this.unitText) + " - " + this.settings.GetString("TeeChartControl", "Font", "LeftAxesTitle");
            this.mAxesY = textSettings.GetString("TChartControl", "RightTitle", this.unitText) + " - " + this.settings.GetString("TeeChartControl", "Font", "RightAxesTitle");
            chart.Axes.Right.Title.Text = this.mAxesY;

            // font color for axes
            chart.Axes.Bottom.Title.Color = ColorHelper.ToColor(this.settings.GetString("ChartTitle", "Font", "BottomTitleColor"));
            chart.Axes.Left.Title.Color = ColorHelper.ToColor(this.settings.GetString("ChartTitle", "Font", "LeftTitleColor"));
            chart.Axes.Right.Title.Color = ColorHelper.ToColor(this.settings.GetString("ChartTitle", "Font", "RightTitleColor"));

            // font다시 setting.
            chart.Axes.Bottom.Title.Font.Name = this.settings.GetString("TeeChartControl", "Font", "TitleFontName");
            chart.Axes.Bottom.Title.Font.Size = Convert.ToInt32(this.settings.GetString("ChartTitle", "Font", "AxesTitleSize"));
            chart.Axes.Left.Title.Font.Name = this.settings.GetString("TeeChartControl", "Font", "TitleFontName");
            chart.Axes.Left.Title.Font.Size = Convert.ToInt32(this.settings.GetString("ChartTitle", "Font", "AxesTitleSize"));
            chart.Axes.Right.Title.Font.Name = this.settings.GetString("TeeChartControl", "Font", "TitleFontName");
            chart.Axes.Right.Title.Font.Size = Convert.ToInt32(this.settings.GetString("ChartTitle", "Font", "AxesTitleSize"));

            chart.Axes.Left.MaximumOffset = 3;
            chart.Axes.Left.MinimumOffset = 3;
            chart.Axes.Right.MaximumOffset = 3;
            chart.Axes.Right.MinimumOffset = 3;

            // Series[0] (roll) uses the default vertical axis, fixed to 0..1000. Series[1] (pitch)
            // is on the right axis, fixed to 0..150. Yaw, also on the right axis, shares that
            // 0..150 range.
            chart.Series[0].GetVertAxis.SetMinMax(0, 1000);
            chart.Series[1].GetVertAxis.SetMinMax(0, 150);

            // legand
            chart.Legend.Gradient.StartColor = ColorHelper.ToColor(this.settings.GetString("ChartColor", "Legend", "StartColor"));
            chart.Legend.Gradient.EndColor = ColorHelper.ToColor(this.settings.GetString("ChartColor", "Legend", "EndColor"));
            chart.Legend.Gradient.MiddleColor = Color.Empty;
            chart.Legend.Pen.Color = ColorHelper.ToColor(this.settings.GetString("ChartColor", "Legend", "PenColor"));
            chart.Legend.Pen.Width = Convert.ToInt32(this.settings.GetString("ChartColor", "Legend", "PenWidth"));

            // 배경 이미지 설정
            Color backColor_start = ColorHelper.ToColor(this.colorSettings.GetString("ChartColor", "GroundColor", "StartColor"));
            Color backColor_end = ColorHelper.ToColor(this.colorSettings.GetString("ChartColor", "GroundColor", "EndColor"));
            // The path is the startup folder, "/", and the configured relative path. Bitmap throws
            // if that file cannot be opened.
            string currDir_backImg = Application.StartupPath + "/" + this.colorSettings.GetString("ChartColor", "GroundColor", "ImageNestedPath");
            // A missing background image is reported, and the chart keeps its plain background.
            // Note that the Bitmap is loaded from ImageNestedPath, not from the file name that
            // the check uses.
            if (ColorHelper.FileMatches(currDir_backImg, this.colorSettings.GetString("ChartColor", "GroundColor", "Image")))
            {

                this.backgroundImage.SetSourceImage(new Bitmap(Application.StartupPath + "/" + this.colorSettings.GetString("ChartColor", "GroundColor", "ImageNestedPath")));
                this.backgroundImage.SetGradient(backColor_start, backColor_end);
                // The Opacity setting becomes the image scale percent, not a transparency. For
                // example, with an 800x400 render, a 400x400 image and 50, the smaller ratio is 1,
                // properSize is 50, and the image is drawn at 200x200.
                this.backgroundImage.SetScalePercent(Convert.ToInt32(this.colorSettings.GetString("ChartColor", "GroundColor", "Opacity")));
                this.backgroundImage.SetScaleToFit(true);
                this.chart.Walls.Back.Gradient.Visible = false;
                this.chart.Walls.Back.ImageMode = Steema.TeeChart.Drawing.ImageMode.Stretch;

                // Read from a third key, GroundImage, separate from the Image and ImageNestedPath
                // keys used above.
                backgroundImagePath = this.colorSettings.GetString("ChartColor", "GroundColor", "GroundImage");
            }
            else
            {
                MessageBox.Show("there is no picture file!");
            }
            // Repaints once so every setting applied above shows together.
            chart.Refresh();
        }
    }

    /// <summary>
    /// Clears chart.Series and lineSeriesList first, so each call builds the set from scratch and
    /// earlier points are dropped.
    /// </summary>
    public void CreateSeries()
    {
        chart.Series.Clear();
        lineSeriesList.Clear();

        // Four series are created, but the yaw pair is added only when WithYaw is true.
        // Series.Count is therefore 2 or 4, and PlotSample indexes Series[2] and Series[3] under
        // the same WithYaw check.
        Steema.TeeChart.Styles.FastLine rollSeries = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine pitchSeries = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine estimateYawSeries = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine yawSeries = new Steema.TeeChart.Styles.FastLine();

        // thresholdAxis is set hidden, with a range of 0 to 1 and a step of 1, and none of the
        // series created here is assigned to it.
        thresholdAxis.Horizontal = false;
        thresholdAxis.Increment = 1.0;
        thresholdAxis.SetMinMax(0.0, 1.0);
        thresholdAxis.Grid.Visible = false;
        thresholdAxis.Visible = false;

        rollSeries.Title = this.textSettings.GetString("TChartControl", "Title", this.unitText);
        pitchSeries.Title = this.textSettings.GetString("TChartControl", "Title2", this.unitText);
        rollSeries.Color = ColorHelper.ToColor(this.settings.GetString("TeeChartControl", "Axis", "FloatColor"));
        pitchSeries.Color = ColorHelper.ToColor(this.settings.GetString("TeeChartControl", "Axis", "LogColor"));
        rollSeries.LinePen.Width = 2;
        pitchSeries.LinePen.Width = 2;
        // Pitch goes on the right axis, so ApplyChartTheme's Series[1] range of 0..150 sets the
        // right axis.
        pitchSeries.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
        pitchSeries.ShowInLegend = true;
        pitchSeries.Visible = true;

        rollSeries.DrawAllPoints = false;

        chart.Series.Add(rollSeries);
        chart.Series.Add(pitchSeries);

        if (this.dataProvider.WithYaw == true)
        {
            // The yaw pair is added but hidden and kept out of the legend, so points still
            // accumulate in it without being shown.
            estimateYawSeries.ShowInLegend = false;
            yawSeries.ShowInLegend = false;
            estimateYawSeries.Visible = false;
            yawSeries.Visible = false;

            yawSeries.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            yawSeries.Title = "Yaw";
            estimateYawSeries.Title = "Estimate_Yaw";

            chart.Series.Add(estimateYawSeries);
            chart.Series.Add(yawSeries);
        }

        chart.Axes.Right.Grid.Visible = false;

        // Only the first series is kept in lineSeriesList.
        lineSeriesList.Add(rollSeries);

        // Plotting starts only after these flags are set. PlotSample ignores samples until
        // isSeriesBuilt is true.
        this.isSeriesBuilt = true;
        // refreshTimer starts only once series exist, after isSeriesBuilt is set.
        this.refreshTimer.Enabled = true;
    }

    public void ShowError()
    {
        MessageBox.Show("Catch up!! Wait until the graph comes out.");
    }

    /// <summary>
    /// The x value either builds up from the packet's interval or is the packet's time, depending on
    /// useSampleIndex. Example: an interval of 20 moves sampleTime forward by 0.02.
    /// </summary>
    public void PlotSample(HexSensorData latest)
    {
        // startTime is taken from the first sample after isFirstSample is set, even if that sample is
        // not plotted.
        if (this.isFirstSample)
        {
            // The wall-clock time when the sample is handled on the UI thread, not a time taken
            // from the packet.
            this.startTime = DateTime.Now;
            this.isFirstSample = false;
        }

        // While paused or before CreateSeries, nothing changes and the isChartDeleted check is
        // skipped as well. While frozen, time does not advance, but that check still runs.
        if ((this.isPaused != true) && (this.isSeriesBuilt == true))
        {
            if (this.isFrozen != true)
            {
                this.lastSampleTime = System.DateTime.Now;
                // Dividing by 1000.0 is floating point, so short intervals still add a fraction.
                // The time advances even under suppressPlotting, so x keeps its pace when plotting
                // resumes.
                this.sampleTime += latest.header.interval / 1000.0;

                if (!suppressPlotting)
                {
                    if (!this.useSampleIndex)
                    {
                        // Roll is added only when PrimarySensor exists, while pitch is always
                        // added, so Series[0] and Series[1] can end up with different point
                        // counts.
                        if (this.dataProvider.PrimarySensor != null)
                        {
                            this.chart.Series[0].Add(this.sampleTime, latest.orientation.roll_out);
                        }

                        this.chart.Series[1].Add(this.sampleTime, latest.orientation.pitch_out);

                        if (this.dataProvider.WithYaw == true)
                        {
                            // Estimate_Yaw is plotted from valid_pos, not from an orientation
                            // field.
                            this.chart.Series[2].Add(this.sampleTime, latest.valid_pos);
                            this.chart.Series[3].Add(this.sampleTime, latest.orientation.yaw_out);
                        }
                    }
                    else
                    {
                        if (this.dataProvider.PrimarySensor != null)
                        {
                            // In this branch x is the packet's own header.time, so sampleTime is
                            // advanced but not used.
                            this.chart.Series[0].Add(latest.header.time, latest.orientation.roll_out);
                        }

                        this.chart.Series[1].Add(latest.header.time, latest.orientation.pitch_out);
                        if (this.dataProvider.WithYaw == true)
                        {
                            this.chart.Series[2].Add(latest.header.time, latest.valid_pos);
                            this.chart.Series[3].Add(latest.header.time, latest.orientation.yaw_out);
                        }
                    }
                }
            }

            // Runs after every accepted sample, including frozen and suppressed ones.
            if (isChartDeleted())
            {
                deleteData();
            }
        }
    }

    public void SetSuppressPlotting(bool suppress)
    {
        this.suppressPlotting = suppress;
    }
}
