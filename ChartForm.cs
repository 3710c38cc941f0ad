/*
 * Plots live sensor frames on a chart. BindSource subscribes to the host's new-data event.
 * OnSensorDataReceived moves each frame onto the UI thread with BeginInvoke, and HandleSensorData
 * passes SensorFrame instances to AppendPoints, which writes into seven series by index.
 * BuildSeries must run before that: it creates the series and three custom axes in a fixed order
 * and sets isSeriesBuilt, which AppendPoints checks. RefreshChart rebuilds the series, then
 * applies fonts, colours and the background picture from the settings objects. ToggleLegend
 * switches between two axis layouts and shows or hides the series in auxSeriesList, and Dispose
 * and the finalizer remove the event subscription.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Drawing;
using Teltelio;

public sealed class ChartForm : BaseForm
{
	#region Fields
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Set only through SetGraphToPackageNumber; RefreshChart and AppendPoints branch on it.
	/// </summary>
	private bool graphToPackageNumber = false;
	/// <summary>
	/// Kept so that Dispose and the finalizer can unsubscribe from the same host that BindSource
	/// subscribed to.
	/// </summary>
	private ConnectionHost deviceContainer;
	/// <summary>
	/// Custom vertical axis shared by series 3, 4 and 5, spanning 60 to 100 percent of the vertical
	/// extent in the default layout and 55 to 85 when the legend is expanded.
	/// </summary>
	Axis graphAxisTemperature = new Axis();
	/// <summary>
	/// Horizontal custom axis at relative position 45, moved to 50 when the legend is expanded.
	/// </summary>
	Axis graphAxisCross = new Axis();
	#endregion

	#region Constructor
	/// <summary>
	/// Creates no series, so AppendPoints drops incoming frames until BuildSeries has set
	/// isSeriesBuilt.
	/// </summary>
	public ChartForm()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		// A new delegate over the same method and target compares equal to the one added in
		// BindSource, so this -= removes that subscription, and the host stops calling into a
		// disposed form.
		if( disposing && (deviceContainer != null) )
		{
			deviceContainer.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// chart
		// 
		this.chart.Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
		this.chart.Aspect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
		this.chart.Aspect.View3D = false;
		this.chart.Aspect.ZOffset = 0;
		this.chart.Header.Lines = new string[] {
													   ""};
		this.chart.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
		this.chart.Legend.Bottom = 0;
		this.chart.Legend.Brush.Gradient.Visible = true;
		this.chart.Legend.Brush.Solid = false;
		this.chart.Legend.CustomPosition = true;
		this.chart.Legend.DividingLines.Width = 0;
		this.chart.Legend.Left = 0;
		this.chart.Legend.Right = 0;
		this.chart.Legend.Shadow.Brush.Color = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		this.chart.Legend.TextSymbolGap = 4;
		this.chart.Legend.Top = -303;
		this.chart.Panel.MarginBottom = 25;
		this.chart.Panel.MarginLeft = 2;
		this.chart.Panel.MarginRight = 10;
		this.chart.Panel.MarginTop = 0;
		this.chart.Panel.MarginUnits = Steema.TeeChart.PanelMarginUnits.Pixels;
		this.chart.Size = new System.Drawing.Size(0, 0);
		// 
		// ChartForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
		this.Name = "SensorGraph";
		this.Size = new System.Drawing.Size(0, 0);
		this.ResumeLayout(false);
	}
	#endregion

	#region Destructor
	/// <summary>
	/// The finalizer detaches the handler from the source, as Dispose does.
	/// </summary>
	~ChartForm()
	{
		if (deviceContainer != null)
		{
			deviceContainer.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Each call adds another subscription, and only the last host is kept for unsubscribing, so
	/// call this once per form; a second call on the same host makes every frame arrive twice.
	/// </summary>
	public void BindSource(ConnectionHost deviceContainer)
	{
		this.deviceContainer = deviceContainer;
		this.deviceContainer.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
	}

	/// <summary>
	/// Runs on whichever thread raises onNewDataProvided. Frames are dropped while the form is
	/// hidden or when the frame or its header is null. Otherwise HandleSensorData is queued on the
	/// UI thread and this method returns without waiting.
	/// </summary>
	public void OnSensorDataReceived(SensorData sensorData)
	{
		if (this.Visible && sensorData != null && sensorData.header != null)
		{
			// Required for windows.Forms in Multithreading Applications
			// Control.Invoke -> Control.InvokeRequired
			SensorDataHandler sensorCtrHndl = new SensorDataHandler (HandleSensorData);
			object[] args = {sensorData};
			// BeginInvoke needs a window handle, which is why the Visible check above runs first.
			// The handle can still go between the check and the call while the form closes.
			try
			{
				// A frame that arrives while the handle is being destroyed is dropped instead of
				// plotted.
				BeginInvoke(sensorCtrHndl, args);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}

	/// <summary>
	/// Runs on the UI thread through BeginInvoke; only SensorFrame instances are plotted, and any
	/// other SensorData is ignored.
	/// </summary>
	public void HandleSensorData(SensorData sensorData)
	{
		if (sensorData is SensorFrame)
		{
			SensorFrame dtaSensor = (SensorFrame)sensorData;
			AppendPoints(dtaSensor);
		}
	}

	/// <summary>
	/// Does nothing until both settings and colorSettings are set. Each call goes through
	/// BuildSeries, which removes every plotted point, before it restyles the chart.
	/// </summary>
	public void RefreshChart()
	{
		if (settings != null && colorSettings != null)
		{
			if (!graphToPackageNumber)
			{
				BuildSeries();
			}
			else
			{
				BuildSeries();
			}

			// General Graph stuff
			this.chart.Zoom.Animated = true;
			this.chart.Panel.Gradient.StartColor = ColorHelper.ToColor(
				settings.GetString("Graph","Panel","Start"));
			this.chart.Panel.Gradient.EndColor = ColorHelper.ToColor(
				settings.GetString("Graph","Panel","End"));
			this.chart.Panel.Gradient.MiddleColor = Color.Empty;
			// Axis Stuff
			for(int i = 0;i < this.chart.Axes.Count;i++)
			{
				this.chart.Axes[i].Labels.Font.Name = settings.GetString("Graph","Labels","FontName");
				// The size is parsed as a double and truncated, so "10.7" gives 10; a non-numeric
				// value throws FormatException.
				this.chart.Axes[i].Labels.Font.Size = (int)Convert.ToDouble(settings.GetString("Graph","Labels","FontSize"));
				this.chart.Axes[i].Labels.Font.Color = ColorHelper.ToColor(settings.GetString("Graph","Labels","Color"));
			}
			// Joins the localized time string, " in " and the label text setting into the bottom
			// axis title.
			this.chart.Axes.Bottom.Title.Text = textSettings.GetString("SensorTransmitData","StringTime",unitText) + " in " + settings.GetString("Graph","Labels","Text");
			// store x-axis title
			this.axisTitleText = textSettings.GetString("SensorTransmitData","StringTime",unitText);
			this.chart.Axes.Left.Title.Text     = "Temperature [°C]";   
			this.chart.Axes.Right.Title.Text    = "Events [bool/char]";
			this.chart.Axes.Bottom.Title.Color  = ColorHelper.ToColor(settings.GetString("Graph","Labels","Color"));
			this.chart.Axes.Left.Title.Color    = ColorHelper.ToColor(settings.GetString("Graph","Labels","Color"));          
			this.chart.Axes.Right.Title.Color   = ColorHelper.ToColor(settings.GetString("Graph","Labels","Color"));    				
			this.chart.Axes.Bottom.Title.Font.Name = settings.GetString("Graph","Labels","FontName");
			this.chart.Axes.Bottom.Title.Font.Size = (int)System.Convert.ToDouble(settings.GetString("Graph","Labels","FontSize"));
			this.chart.Axes.Left.Title.Font.Name = settings.GetString("Graph","Labels","FontName");
			this.chart.Axes.Left.Title.Font.Size = (int)System.Convert.ToDouble(settings.GetString("Graph","Labels","FontSize"));
			this.chart.Axes.Right.Title.Font.Name = settings.GetString("Graph","Labels","FontName");
			this.chart.Axes.Right.Title.Font.Size = (int)System.Convert.ToDouble(settings.GetString("Graph","Labels","FontSize"));
			// The threshold and temperature axes take the left title's font object, which was just
			// given the configured name and size.
			this.thresholdAxis.Title.Font  = this.chart.Axes.Left.Title.Font;
			this.thresholdAxis.Title.Angle = 90;
			this.thresholdAxis.Title.Text = textSettings.GetString("SensorTransmitData","StringEvents",unitText);
			this.graphAxisTemperature.Title.Font = this.chart.Axes.Left.Title.Font;
			this.graphAxisTemperature.Title.Angle = 90;
			this.graphAxisTemperature.Title.Text =  "Events [bool/char]";

			// The offsets keep extra space beyond the data range at both ends of the left and
			// right axes.
			this.chart.Axes.Left.MaximumOffset  = 50; //fixed x1 axes ranging 
			this.chart.Axes.Left.MinimumOffset  = 3; 
			this.chart.Axes.Right.MaximumOffset = 50; //fixed x2 axes ranging
			this.chart.Axes.Right.MinimumOffset = 3; 

			// Legend Stuff
			this.chart.Legend.Gradient.StartColor = ColorHelper.ToColor(settings.GetString("Graph", "Legend","Start"));
			this.chart.Legend.Gradient.EndColor = ColorHelper.ToColor(settings.GetString("Graph", "Legend","End"));
			this.chart.Legend.Gradient.MiddleColor = Color.Empty;
			this.chart.Legend.Pen.Color = ColorHelper.ToColor(settings.GetString("Graph", "Legend","Color"));
			// Convert.ToInt32 needs a whole number here; a value such as "1.5" throws
			// FormatException.
			this.chart.Legend.Pen.Width = System.Convert.ToInt32(settings.GetString("Graph", "Legend","Width"));

			// Back Stuff
			Color StartColor = ColorHelper.ToColor(colorSettings.GetString("Graph","Background","Start"));
			Color EndColor = ColorHelper.ToColor(colorSettings.GetString("Graph","Background","End"));
			// The picture is looked up in the Back folder under the application's startup path.
			string PicPath = Application.StartupPath + "/Back/" + colorSettings.GetString("Graph","Background","PicturePath");
			// A missing background picture is reported, and the chart keeps its plain background.
			if(ColorHelper.FileMatches(PicPath, colorSettings.GetString("Graph","Background","Extension")))
			{
				// Loads the bitmap from the same path that was just checked.
				this.backgroundImage.SetSourceImage(new System.Drawing.Bitmap(Application.StartupPath + "/Back/" + colorSettings.GetString("Graph","Background","PicturePath")));
				this.backgroundImage.SetGradient(StartColor,EndColor);
				// The Alpha colour setting is passed on as the image's scale percent.
				this.backgroundImage.SetScalePercent(System.Convert.ToInt32(colorSettings.GetString("Graph","Background","Alpha")));
				this.backgroundImage.SetScaleToFit(true);
				this.chart.Walls.Back.Gradient.Visible = false;
				this.chart.Walls.Back.ImageMode = Steema.TeeChart.Drawing.ImageMode.Stretch;
				// Only the file name is stored, not the full path.
				backgroundImagePath = colorSettings.GetString("Graph","Background","PicturePath");
			}
			else
			{
				// The message box is modal and appears on every refresh while the file is missing;
				// the chart is still refreshed afterwards.
				MessageBox.Show("Background-Pic does not exist!");
			}
			this.chart.Refresh();
		}
	}

	/// <summary>
	/// Series must be added in a fixed order, because AppendPoints addresses them by index 0 to 6:
	/// temperature, serial port 0, serial port 1, events, graph temperature, graph humidity,
	/// threshold.
	/// </summary>
	public void BuildSeries()
	{
		// Clear Collections of Chart and used data structures
		this.chart.Series.Clear();
		// The same three axis objects are added again further down, so their settings carry over
		// between builds.
		this.chart.Axes.Custom.Clear();
		// Both lists are emptied so that they hold only the series created in this build.
		lineSeriesList.Clear();
		auxSeriesList.Clear();

		// Create Series
		Steema.TeeChart.Styles.FastLine serialPort0Series = new Steema.TeeChart.Styles.FastLine();
		Steema.TeeChart.Styles.FastLine serialPort1Series = new Steema.TeeChart.Styles.FastLine(); 
		Steema.TeeChart.Styles.FastLine temperatureSeries = new Steema.TeeChart.Styles.FastLine();
		Steema.TeeChart.Styles.FastLine graphTemperatureSeries = new Steema.TeeChart.Styles.FastLine(); 
		Steema.TeeChart.Styles.FastLine graphHumiditySeries = new Steema.TeeChart.Styles.FastLine(); 
		Steema.TeeChart.Styles.FastLine eventsSeries = new Steema.TeeChart.Styles.FastLine(); 
		Steema.TeeChart.Styles.FastLine thresholdSeries = new Steema.TeeChart.Styles.FastLine(); 

		// Range 0 to 1 with a step of 1; the axis stays hidden until ToggleLegend expands the
		// legend.
		this.thresholdAxis.Horizontal = false;
		this.thresholdAxis.Increment = 1;
		this.thresholdAxis.SetMinMax(0,1);
		this.thresholdAxis.Grid.Visible = false;
		this.thresholdAxis.Visible = false;

		this.graphAxisTemperature.Horizontal = false;
		this.graphAxisTemperature.Increment = 1;
		// Fixed range 0 to 300 for the graph temperature, graph humidity and events lines.
		this.graphAxisTemperature.SetMinMax(0,300);
		this.graphAxisTemperature.Grid.Visible = true;
		this.graphAxisTemperature.Visible = true;
		this.graphAxisTemperature.StartPosition = 60;
		this.graphAxisTemperature.EndPosition = 100;
		this.graphAxisTemperature.MaximumOffset = 0;
		this.graphAxisTemperature.MinimumOffset = 8;
		this.graphAxisTemperature.Visible = true;

		// Set Layout of two horizontal axes
		this.chart.Axes.Left.StartPosition = 0;
		// Left axis 0 to 55 percent, leaving a gap before graphAxisTemperature starts at 60;
		// ToggleLegend's collapsed branch restores these same values.
		this.chart.Axes.Left.EndPosition = 55;
		// Set same settings to right axis
		this.chart.Axes.Right.StartPosition = this.chart.Axes.Left.StartPosition;
		this.chart.Axes.Right.EndPosition = this.chart.Axes.Left.EndPosition;

		this.graphAxisCross.Horizontal = true;
		// The position is a percentage of the chart area.
		this.graphAxisCross.RelativePosition = 45; 
		this.graphAxisCross.Visible = true;

		// The custom axes were removed above, so each build adds them once.
		this.chart.Axes.Custom.Add(this.thresholdAxis);
		this.chart.Axes.Custom.Add(this.graphAxisTemperature);
		this.chart.Axes.Custom.Add(this.graphAxisCross);

		// Title of Series
		serialPort0Series.Title = "Serial Port 0";
		serialPort1Series.Title = "Serial Port 1";
		temperatureSeries.Title = "Temperature [°C]"; 
		graphTemperatureSeries.Title = "Graph Temperature"; 
		graphHumiditySeries.Title = "Graph Humidity"; 
		eventsSeries.Title = "Events [bool/char]";
		thresholdSeries.Title = textSettings.GetString("SensorTransmitData","StringTime",unitText);

		//Colors of Series
		serialPort0Series.Color = System.Drawing.Color.RoyalBlue;
		serialPort1Series.Color = System.Drawing.Color.RoyalBlue;
		temperatureSeries.Color = System.Drawing.Color.RoyalBlue;
		graphTemperatureSeries.Color = System.Drawing.Color.Firebrick;
		graphHumiditySeries.Color = System.Drawing.Color.Firebrick;
		eventsSeries.Color = System.Drawing.Color.Firebrick;
		thresholdSeries.Color = System.Drawing.Color.Sienna;

		// Width of Series-Lines
		serialPort0Series.LinePen.Width = 2;
		serialPort1Series.LinePen.Width = 2;
		temperatureSeries.LinePen.Width = 2;
		thresholdSeries.LinePen.Width = 2;
		graphTemperatureSeries.LinePen.Width = 2;
		graphHumiditySeries.LinePen.Width = 2;
		eventsSeries.LinePen.Width = 2;

		// The graph temperature, graph humidity and events series share the lower axis. The
		// threshold series is drawn on the events axis and stays hidden until the legend is expanded.
		graphTemperatureSeries.CustomVertAxis = graphAxisTemperature;
		graphHumiditySeries.CustomVertAxis = graphAxisTemperature; 
		eventsSeries.CustomVertAxis = graphAxisTemperature; 
		thresholdSeries.CustomVertAxis = thresholdAxis;

		thresholdSeries.ShowInLegend = false;
		thresholdSeries.Stairs = true;
		thresholdSeries.Visible = false;

		// Style of Lines
		serialPort0Series.LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
		serialPort1Series.LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
		graphTemperatureSeries.LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
		graphHumiditySeries.LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;

		// Draw all Points
		serialPort0Series.DrawAllPoints = false;
		serialPort1Series.DrawAllPoints = false;
		temperatureSeries.DrawAllPoints = false;
		thresholdSeries.DrawAllPoints = false;
		graphTemperatureSeries.DrawAllPoints = false;
		graphHumiditySeries.DrawAllPoints = false;

		// Add all series to chart
		this.chart.Series.Add(temperatureSeries);
		this.chart.Series.Add(serialPort0Series);
		this.chart.Series.Add(serialPort1Series);
		this.chart.Series.Add(eventsSeries);
		this.chart.Series.Add(graphTemperatureSeries);
		this.chart.Series.Add(graphHumiditySeries);
		this.chart.Series.Add(thresholdSeries);

		// Preset vertical axes
		// Show Grid of right axes false
		this.chart.Axes.Right.Grid.Visible = false;
		// The temperature and serial port series use the default left axis, so this sets the range
		// that those series share.
		temperatureSeries.GetVertAxis.SetMinMax(0,100);
		serialPort1Series.GetVertAxis.AutomaticMaximum= true;
		serialPort1Series.GetVertAxis.Automatic =true;
		eventsSeries.GetVertAxis.SetMinMax(0,100);
		eventsSeries.GetVertAxis.AutomaticMaximum= true;
		eventsSeries.GetVertAxis.Automatic =true;
		eventsSeries.Stairs = false;
		// Replaces the 0 to 1 range set on the threshold axis earlier, so a value of 0 sits
		// slightly above the bottom of the axis.
		thresholdSeries.GetVertAxis.SetMinMax(-0.1,1);

		// Add Serie to collection
		lineSeriesList.Add(serialPort0Series);
		lineSeriesList.Add(serialPort1Series);
		lineSeriesList.Add(temperatureSeries);

		auxSeriesList.Add(thresholdSeries);
		// AppendPoints drops frames until this flag is true.
		isSeriesBuilt = true;
		// Enable Timer
		refreshTimer.Enabled = true;
	}

	/// <summary>
	/// Removes the series that AppendPoints reaches by index, so BuildSeries has to run again
	/// before more frames are appended.
	/// </summary>
	public void ClearSeries()
	{
		// Clear Graph and used arrays
		this.chart.Series.Clear();
		lineSeriesList.Clear();
	}

	/// <summary>
	/// Series 0, 3 and 6 gain one point per frame, while series 1, 2, 4 and 5 are redrawn as flat
	/// two-point lines spanning series 0's current x range at the latest value. With an interval of
	/// 500 and sampleTime starting at 0, three frames give x = 0.5, 1.0 and 1.5, and series 1 then
	/// holds points at 0.5 and 1.5, both at Reading5.
	/// </summary>
	public void AppendPoints(SensorFrame sensorData)
	{
		// startTime is taken from the first frame even when that frame is dropped by the pause or
		// build check below.
		if(isFirstSample) // in effect only once
		{
			// remember start-time of recording
			startTime = System.DateTime.Now;
			isFirstSample = false;
		}

		// While paused or before BuildSeries, frames are dropped and sampleTime does not advance.
		if(isPaused == false && isSeriesBuilt == true)
		{
			// A frozen chart adds no points and does not advance sampleTime, but the deletion
			// check below still runs.
			if(!isFrozen)
			{
				// Time of actual measurement-point
				lastSampleTime = System.DateTime.Now;
				// interval is added as milliseconds. For example, interval = 250 adds 0.25 to sampleTime.
				sampleTime = sampleTime + ((double)(sensorData.header.interval)/1000);
				// In both branches of this flag the x value is sampleTime when useSampleIndex is
				// false and header.time when it is true.
				if(!graphToPackageNumber)
				{
					if(!useSampleIndex)
					{	// xValue is actual time
						// The new point is added before MinXValue and MaxXValue are read, so on
						// the first frame both ends of each flat line share one x value.
						this.chart.Series[0].Add(sampleTime,(double)sensorData.Reading2);
						this.chart.Series[1].Clear();
						this.chart.Series[1].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading5);
						this.chart.Series[1].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading5);
						this.chart.Series[2].Clear();
						this.chart.Series[2].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading4);
						this.chart.Series[2].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading4);
						this.chart.Series[3].Add(sampleTime,sensorData.Calibration.Events);
						this.chart.Series[4].Clear();
						this.chart.Series[4].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphTemperature);
						this.chart.Series[4].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphTemperature);
						this.chart.Series[5].Clear();
						this.chart.Series[5].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphHumidity);
						this.chart.Series[5].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphHumidity);
						// The threshold becomes a stepped line, because BuildSeries set Stairs on
						// series 6.
						this.chart.Series[6].Add(sampleTime, Convert.ToDouble(sensorData.Calibration.Threshold));
					}
					else
					{	// xValue is same as package number
						// x comes from the frame header here, although sampleTime above still
						// advances.
						this.chart.Series[0].Add(sensorData.header.time,(double)sensorData.Reading2);
						this.chart.Series[1].Clear();
						this.chart.Series[1].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading5);
						this.chart.Series[1].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading5);
						this.chart.Series[2].Clear();
						this.chart.Series[2].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading4);
						this.chart.Series[2].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading4);
						this.chart.Series[3].Add(sensorData.header.time, sensorData.Calibration.Events);
						this.chart.Series[4].Clear();
						this.chart.Series[4].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphTemperature);
						this.chart.Series[4].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphTemperature);
						this.chart.Series[5].Clear();
						this.chart.Series[5].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphHumidity);
						this.chart.Series[5].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphHumidity);
						this.chart.Series[6].Add(sensorData.header.time, Convert.ToDouble(sensorData.Calibration.Threshold));
					}
				}
				else if(!useSampleIndex)
				{
					this.chart.Series[0].Add(sampleTime,(double)sensorData.Reading2);
					this.chart.Series[1].Clear();
					this.chart.Series[1].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading5);
					this.chart.Series[1].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading5);
					this.chart.Series[2].Clear();
					this.chart.Series[2].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading4);
					this.chart.Series[2].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading4);
					this.chart.Series[3].Add(sampleTime, sensorData.Calibration.Events);
					this.chart.Series[4].Clear();
					this.chart.Series[4].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphTemperature);
					this.chart.Series[4].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphTemperature);
					this.chart.Series[5].Clear();
					this.chart.Series[5].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphHumidity);
					this.chart.Series[5].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphHumidity);
					this.chart.Series[6].Add(sampleTime, Convert.ToDouble(sensorData.Calibration.Threshold));
				}
				else
				{
					this.chart.Series[0].Add(sensorData.header.time,(double)sensorData.Reading2);
					this.chart.Series[1].Clear();
					this.chart.Series[1].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading5);
					this.chart.Series[1].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading5);
					this.chart.Series[2].Clear();
					this.chart.Series[2].Add(this.chart.Series[0].MinXValue(),(double)sensorData.Reading4);
					this.chart.Series[2].Add(this.chart.Series[0].MaxXValue(),(double)sensorData.Reading4);
					this.chart.Series[3].Add(sensorData.header.time, sensorData.Calibration.Events);
					this.chart.Series[4].Clear();
					this.chart.Series[4].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphTemperature);
					this.chart.Series[4].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphTemperature);
					this.chart.Series[5].Clear();
					this.chart.Series[5].Add(this.chart.Series[0].MinXValue(), sensorData.Calibration.GraphHumidity);
					this.chart.Series[5].Add(this.chart.Series[0].MaxXValue(), sensorData.Calibration.GraphHumidity);
					this.chart.Series[6].Add(sensorData.header.time, Convert.ToDouble(sensorData.Calibration.Threshold));
				}
			}
			// Runs on every frame that passes the pause and build check, whether or not the chart
			// is frozen.
			if (isChartDeleted())
			{
				deleteData();
			}
		}
	}

	/// <summary>
	/// Flips legendExpanded and applies the matching layout. The branches undo each other: the
	/// margin moves by 7 and the legend top by 10 in opposite directions, so two toggles restore
	/// the starting values.
	/// </summary>
	public override void ToggleLegend()
	{
		if(legendExpanded == true)
		{
			legendExpanded = false;
			
			foreach (Series ser in auxSeriesList)
			{
				ser.Visible = legendExpanded;
				ser.ShowInLegend = false;
			}

			this.chart.Axes.Left.StartPosition = 0;
			this.chart.Axes.Left.EndPosition = 55;

			// Nur die eigens erstellten Achsen bewegen:
			this.graphAxisTemperature.StartPosition = 60;
			this.graphAxisTemperature.EndPosition = 100;

			// Start and end of 0 give the threshold axis no length in the collapsed layout.
			this.thresholdAxis.StartPosition = 0;
			this.thresholdAxis.EndPosition = 0;
			this.graphAxisCross.RelativePosition = 45; 

			// Set same settings to right axis
			this.chart.Axes.Right.StartPosition = this.chart.Axes.Left.StartPosition;
			this.chart.Axes.Right.EndPosition = this.chart.Axes.Left.EndPosition;
			
			this.thresholdAxis.Visible = false;
			
			this.chart.Panel.MarginBottom = this.chart.Panel.MarginBottom - 7;
			
			this.chart.Legend.Top = this.chart.Legend.Top + 10;
			
			this.chart.Refresh();
			this.chart.Invalidate();
			
			this.legendCheckBox.Checked = legendExpanded;
			// Without this return, the second if would see the value just set to false and expand
			// the legend again in the same call.
			return;
		}
		if(legendExpanded == false)
		{
			legendExpanded = true;

			foreach (Series ser in auxSeriesList)
			{
				ser.Visible = legendExpanded;
				ser.ShowInLegend = true;
			}

			this.chart.Axes.Left.StartPosition = 0;
			this.chart.Axes.Left.EndPosition = 50;

			// Expanded layout: left axis 0 to 50, graph temperature 55 to 85 and threshold 90 to
			// 100 percent.
			this.graphAxisTemperature.StartPosition = 55;
			this.graphAxisTemperature.EndPosition = 85;

			this.thresholdAxis.StartPosition = 90;
			this.thresholdAxis.EndPosition = 100;
			this.graphAxisCross.RelativePosition = 50; 

			// Set same settings to right axis
			this.chart.Axes.Right.StartPosition = this.chart.Axes.Left.StartPosition;
			this.chart.Axes.Right.EndPosition = this.chart.Axes.Left.EndPosition;

			this.thresholdAxis.MaximumOffset = 0;
			this.thresholdAxis.MinimumOffset = 8;
			this.thresholdAxis.Visible = true;
			

			this.chart.Panel.MarginBottom = this.chart.Panel.MarginBottom + 7;

			this.chart.Legend.Top = this.chart.Legend.Top - 10;

			this.chart.Refresh();
			this.chart.Invalidate();
			
			this.legendCheckBox.Checked = legendExpanded;
			
			// The threshold axis title is hidden every time the legend is expanded.
			this.thresholdAxis.Title.Visible = false;
		}
	}

	/// <summary>
	/// A true value switches the flag that the code labels as plotting against the package number.
	/// </summary>
	public void SetGraphToPackageNumber(bool toPackageNumber)
	{
		graphToPackageNumber = toPackageNumber;
	}
	#endregion

	/// <summary>
	/// Matches HandleSensorData's signature so that BeginInvoke can call it with the frame as the
	/// single argument.
	/// </summary>
	public delegate void SensorDataHandler(SensorData sensorData);
}
