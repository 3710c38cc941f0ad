using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Chart view that plots live sensor readings. Readings arrive on the connection's thread and are
/// drawn on the UI thread.
/// </summary>
public sealed class ChartView : BaseForm
{
    private IContainer components;
    private bool suppressPlotting;
    private SensorConnection2 dataProvider;
    private string mAxesY = string.Empty;

    public delegate void SensorDataInvoker(Teltelio.SensorData latest);

    private void InitializeComponent()
    {
        this.SuspendLayout();

        //////////////////////////////
        /// start of chart property
        ////

        this.mchrt.Aspect.SmoothingMode = SmoothingMode.AntiAlias;
        this.mchrt.Aspect.TextRenderingHint = TextRenderingHint.AntiAlias;
        this.mchrt.Aspect.View3D = false;
        this.mchrt.Aspect.ZOffset = 0.0;
        this.mchrt.Header.Lines = new string[] { string.Empty };
        this.mchrt.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
        this.mchrt.Legend.Bottom = 0;
        this.mchrt.Legend.Brush.Gradient.Visible = true;
        this.mchrt.Legend.Brush.Solid = false;
        this.mchrt.Legend.CustomPosition = true;
        this.mchrt.Legend.DividingLines.Width = 0;
        this.mchrt.Legend.Left = 0;
        this.mchrt.Legend.Right = 0;
        this.mchrt.Legend.Shadow.Brush.Color = Color.FromArgb(0, 0xff, 0xff, 0xff);
        this.mchrt.Legend.TextSymbolGap = 4;
        this.mchrt.Legend.Top = -230;
        this.mchrt.Panel.MarginBottom = 25.0;
        this.mchrt.Panel.MarginLeft = 2.0;
        this.mchrt.Panel.MarginRight = 10.0;
        this.mchrt.Panel.MarginTop = 0.0;
        this.mchrt.Panel.MarginUnits = Steema.TeeChart.PanelMarginUnits.Pixels;
        this.mchrt.Size = new System.Drawing.Size(0, 0);

        //TChartControl
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = "TChartControl";
        this.Size = new System.Drawing.Size(0, 0);

        ////
        /// end of chart property
        //////////////////////////////
        this.ResumeLayout(false);
    }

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
        base.Dispose(disposing);
    }

    /// <summary>
    /// The connection's event is unhooked only here. Until then the provider keeps this view
    /// reachable through the handler.
    /// </summary>
    ~ChartView()
    {
        if (dataProvider != null)
        {
            dataProvider.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(this.OnSensorDataReceived);
        }
    }

    /// <summary>
    /// Must be called before ApplyChartTheme, because CreateSeries reads dataProvider.WithYaw.
    /// </summary>
    public void BindSensorSource(SensorConnection2 dataProvider)
    {
        this.dataProvider = dataProvider;
        this.dataProvider.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(this.OnSensorDataReceived);
    }

    /// <summary>
    /// Runs on the caller's thread. BeginInvoke hands the reading to the UI thread without blocking
    /// it. Hidden views and readings with no hexDataPacket are dropped, so nothing queues up while
    /// the view is not shown.
    /// </summary>
    public void OnSensorDataReceived(Teltelio.SensorData latest)
    {
        if (this.Visible == true)
        {
            if ((latest != null) && (latest.hexDataPacket != null))
            {
                SensorDataInvoker delg = new SensorDataInvoker(this.DispatchSensorData);

                this.BeginInvoke(delg, latest);
            }
        }
    }

    /// <summary>
    /// Only HexSensorData is plotted; other SensorData types are ignored without any message.
    /// </summary>
    public void DispatchSensorData(Teltelio.SensorData latest)
    {
        if (latest is HexSensorData)
        {
            HexSensorData tit = (HexSensorData)latest;

            PlotSample(tit);
        }
    }

    /// <summary>
    /// Does nothing until both miPictures and miPrint are set. chrtImg is disposed here, so a
    /// second call would touch a disposed control.
    /// </summary>
    public void ApplyChartTheme()
    {
        if ((this.miPictures != null) && (this.miPrint != null))
        {
            mchrt.Panel.MarginTop = 10.0;
            mchrt.Panel.MarginLeft = 4.0;
            mchrt.Panel.MarginRight = 10.0;
            mchrt.Panel.MarginBottom = 25.0;

            chrtImg.Visible = false;
            chrtImg.Dispose();

            // When suppressPlotting is set, series are not rebuilt. The lines further down that
            // index Series[0] and Series[1] then need series that already exist, or they throw.
            if (!suppressPlotting)
            {
                CreateSeries();
            }
            mchrt.Zoom.Animated = true;

            // chart properties.
            mchrt.Panel.Gradient.StartColor = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "ControlPanel", "StartColor"));
            mchrt.Panel.Gradient.EndColor = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "ControlPanel", "EndColor"));
            mchrt.Panel.Gradient.MiddleColor = Color.Empty;

            // font공통
            for (int idx = 0; idx < mchrt.Axes.Count; idx++)
            {
                mchrt.Axes[idx].Labels.Font.Name = this.miPictures.getData("ChartColor", "Font", "Name");
                // The size is parsed as a double and truncated, so a setting of "9.5" gives 9. A
                // non-numeric value throws FormatException.
                mchrt.Axes[idx].Labels.Font.Size = (int)Convert.ToDouble(this.miPictures.getData("ChartColor", "Font", "Size"));
                mchrt.Axes[idx].Labels.Font.Color = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "Font", "LabelColor"));
            }

            // 각 축에 대한 title 을 지정시킴.
            mchrt.Axes.Bottom.Title.Text = miDil.getData("TChartControl", "BottomTitle", this.strLang) + " - " + this.miPictures.getData("TeeChartControl", "Font", "BottomAxesTitle");
            this.mAxesX = miDil.getData("TChartControl", "BottomTitle", this.strLang);
            mchrt.Axes.Left.Title.Text = miDil.getData("TChartControl", "LeftTitle", this.strLang) + " - " + this.miPictures.getData("TeeChartControl", "Font", "LeftAxesTitle");
            // The right-axis title is kept in mAxesY as well as drawn.
            this.mAxesY = miDil.getData("TChartControl", "RightTitle", this.strLang) + " - " + this.miPictures.getData("TeeChartControl", "Font", "RightAxesTitle");
            mchrt.Axes.Right.Title.Text = this.mAxesY;

            // font color for axes
            mchrt.Axes.Bottom.Title.Color = ColorHelper.ToColor(this.miPictures.getData("ChartTitle", "Font", "BottomTitleColor"));
            mchrt.Axes.Left.Title.Color = ColorHelper.ToColor(this.miPictures.getData("ChartTitle", "Font", "LeftTitleColor"));
            mchrt.Axes.Right.Title.Color = ColorHelper.ToColor(this.miPictures.getData("ChartTitle", "Font", "RightTitleColor"));

            // font다시 setting.
            mchrt.Axes.Bottom.Title.Font.Name = this.miPictures.getData("TeeChartControl", "Font", "TitleFontName");
            mchrt.Axes.Bottom.Title.Font.Size = Convert.ToInt32(this.miPictures.getData("ChartTitle", "Font", "AxesTitleSize"));
            mchrt.Axes.Left.Title.Font.Name = this.miPictures.getData("TeeChartControl", "Font", "TitleFontName");
            mchrt.Axes.Left.Title.Font.Size = Convert.ToInt32(this.miPictures.getData("ChartTitle", "Font", "AxesTitleSize"));
            mchrt.Axes.Right.Title.Font.Name = this.miPictures.getData("TeeChartControl", "Font", "TitleFontName");
            // The right axis reads its size from the "TeeChartControl" section, while bottom and
            // left read it from "ChartTitle". The settings file must have both keys.
            mchrt.Axes.Right.Title.Font.Size = Convert.ToInt32(this.miPictures.getData("TeeChartControl", "Font", "AxesTitleSize"));

            mchrt.Axes.Left.MaximumOffset = 3;
            mchrt.Axes.Left.MinimumOffset = 3;
            mchrt.Axes.Right.MaximumOffset = 3;
            mchrt.Axes.Right.MinimumOffset = 3;

            // Fixed ranges: the first series' axis runs 0..1000, the second (right axis) 0..150.
            mchrt.Series[0].GetVertAxis.SetMinMax(0, 1000);
            mchrt.Series[1].GetVertAxis.SetMinMax(0, 150);

            // legand
            mchrt.Legend.Gradient.StartColor = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "Legend", "StartColor"));
            mchrt.Legend.Gradient.EndColor = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "Legend", "EndColor"));
            mchrt.Legend.Gradient.MiddleColor = Color.Empty;
            mchrt.Legend.Pen.Color = ColorHelper.ToColor(this.miPictures.getData("ChartColor", "Legend", "PenColor"));
            mchrt.Legend.Pen.Width = Convert.ToInt32(this.miPictures.getData("ChartColor", "Legend", "PenWidth"));

            // 배경 이미지 설정
            Color backColor_start = ColorHelper.ToColor(this.miPrint.getData("ChartColor", "GroundColor", "StartColor"));
            Color backColor_end = ColorHelper.ToColor(this.miPrint.getData("ChartColor", "GroundColor", "EndColor"));
            string currDir_backImg = Application.StartupPath + "\\" + this.miPrint.getData("ChartColor", "GroundColor", "ImageNestedPath");
            // A missing background image ends the whole process after the message box. Note that
            // the Bitmap is loaded from ImageNestedPath, not from the file name that the check
            // uses.
            if (ColorHelper.checkExistFile(currDir_backImg, this.miPrint.getData("ChartColor", "GroundColor", "Image")))
            {

                this.imgWatermark.SetSourceImage(new Bitmap(Application.StartupPath + "\\" + this.miPrint.getData("ChartColor", "GroundColor", "ImageNestedPath")));
                this.imgWatermark.SetGradient(backColor_start, backColor_end);
                // Opacity is passed as the scale percent that RenderImage applies when fitting the
                // image.
                this.imgWatermark.SetScalePercent(Convert.ToInt32(this.miPrint.getData("ChartColor", "GroundColor", "Opacity")));
                this.imgWatermark.SetScaleToFit(true);
                this.mchrt.Walls.Back.Gradient.Visible = false;
                this.mchrt.Walls.Back.ImageMode = Steema.TeeChart.Drawing.ImageMode.Stretch;

                strGroundPath = this.miPrint.getData("ChartColor", "GroundColor", "GroundImage");
            }
            else
            {
                MessageBox.Show("there is no picture file!");
                Environment.Exit(0);
            }
            mchrt.Refresh();
        }
    }

    /// <summary>
    /// Rebuilds all series. Series[0] and Series[1] always exist; indices 2 and 3 exist only when
    /// WithYaw is true. PlotSample relies on that same order.
    /// </summary>
    public void CreateSeries()
    {
        mchrt.Series.Clear();
        mSeries.Clear();

        Steema.TeeChart.Styles.FastLine axisX = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine axisrESTIMATE = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine axisxYaw = new Steema.TeeChart.Styles.FastLine();
        Steema.TeeChart.Styles.FastLine axisYawrESTIMATE = new Steema.TeeChart.Styles.FastLine();

        mXstep.Horizontal = false;
        mXstep.Increment = 1.0;
        mXstep.SetMinMax(0.0, 1.0);
        mXstep.Grid.Visible = false;
        mXstep.Visible = false;

        axisX.Title = this.miDil.getData("TChartControl", "Title", this.strLang);
        axisrESTIMATE.Title = this.miDil.getData("TChartControl", "Title2", this.strLang);
        axisX.Color = ColorHelper.ToColor(this.miPictures.getData("TeeChartControl", "Axis", "FloatColor"));
        axisrESTIMATE.Color = ColorHelper.ToColor(this.miPictures.getData("TeeChartControl", "Axis", "LogColor"));
        axisX.LinePen.Width = 2;
        axisrESTIMATE.LinePen.Width = 2;
        axisrESTIMATE.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
        axisrESTIMATE.ShowInLegend = true;
        axisrESTIMATE.Visible = true;

        axisX.DrawAllPoints = false;

        mchrt.Series.Add(axisX);
        mchrt.Series.Add(axisrESTIMATE);

        if (this.dataProvider.WithYaw == true)
        {
            axisxYaw.ShowInLegend = false;
            axisYawrESTIMATE.ShowInLegend = false;
            axisxYaw.Visible = false;
            axisYawrESTIMATE.Visible = false;

            axisYawrESTIMATE.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            axisYawrESTIMATE.Title = "Yaw";
            axisxYaw.Title = "Estimate_Yaw";

            mchrt.Series.Add(axisxYaw);
            mchrt.Series.Add(axisYawrESTIMATE);
        }

        mchrt.Axes.Right.Grid.Visible = false;

        // Only the first series is kept in mSeries.
        mSeries.Add(axisX);

        // Plotting starts only after these flags are set. PlotSample ignores samples until
        // isChartReady is true.
        this.isChartReady = true;
        this.cvtMilisec.Enabled = true;
    }

    public void ShowError()
    {
        MessageBox.Show("Catch up!! Wait until the graph comes out.");
    }

    /// <summary>
    /// The x value either builds up from tSize or comes from rx, depending on isParsing. Example:
    /// tSize 20 moves paintX forward by 0.02.
    /// </summary>
    public void PlotSample(HexSensorData latest)
    {
        // loadingTime is taken from the first sample after keepTime is set, even if that sample is
        // not plotted.
        if (this.keepTime)
        {
            this.loadingTime = DateTime.Now;
            this.keepTime = false;
        }

        if ((this.isPaused != true) && (this.isChartReady == true))
        {
            if (this.isChartPaused != true)
            {
                this.catchTime = System.DateTime.Now;
                this.paintX += ((double)(latest.hexDataPacket.tSize)) / 1000.0;

                if (!suppressPlotting)
                {
                    if (!this.isParsing)
                    {
                        // Roll is plotted only when a primary sensor exists, so Series[0] can fall
                        // behind Series[1] in point count.
                        if (this.dataProvider.PrimarySensor != null)
                        {
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[0])).Add(this.paintX, latest.pfSys.roll_out);
                        }

                        ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[1])).Add(this.paintX, latest.pfSys.pitch_out);

                        if (this.dataProvider.WithYaw == true)
                        {
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[2])).Add(this.paintX, (double)(latest.valid_pos));
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[3])).Add(this.paintX, latest.pfSys.yaw_out);
                        }
                    }
                    else
                    {
                        if (this.dataProvider.PrimarySensor != null)
                        {
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[0])).Add(latest.hexDataPacket.rx, latest.pfSys.roll_out);
                        }

                        ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[1])).Add(latest.hexDataPacket.rx, latest.pfSys.pitch_out);
                        if (this.dataProvider.WithYaw == true)
                        {
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[2])).Add(latest.hexDataPacket.rx, (double)(latest.valid_pos));
                            ((Steema.TeeChart.Styles.BaseLine)(this.mchrt.Series[3])).Add(latest.hexDataPacket.rx, latest.pfSys.yaw_out);
                        }
                    }
                }
            }

            // The deletion check runs for every sample while not paused, even when the chart
            // itself is paused.
            if (isChartDeleted())
            {
                deleteData();
            }
        }
    }

    /// <summary>
    /// Has an effect only if set before ApplyChartTheme; it also stops new points from being added.
    /// </summary>
    public void SetSuppressPlotting(bool suppress)
    {
        this.suppressPlotting = suppress;
    }
}
