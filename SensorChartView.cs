using System;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Teltelio;

/// <summary>
/// chart view of the sensor channels
/// </summary>
public sealed class SensorChartView : BaseForm
{
	/// <summary>
	/// Set by SubscribeToSource; the subscription is removed when another source is set and on
	/// Dispose.
	/// </summary>
	private ConnectionHost source;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Starting visibility for the four channels; only channel 1 is shown after ResetSeries.
	/// </summary>
	private bool[] channelVisibility = new bool[] { true, false, false, false };
	/// <summary>
	/// Three lines per channel: index i*3 is the centre line, i*3+1 and i*3+2 the two dotted lines.
	/// </summary>
	private FastLine[] curvatureLines = new FastLine[12];
	private FastLine[] transmitLines = new FastLine[4];

	public SensorChartView()
	{
		InitializeComponent();
	}

	~SensorChartView()
	{
	}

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
		this.chart.Header.Lines = new string[] { string.Empty };
		this.chart.Legend.Alignment = LegendAlignments.Bottom;
		this.chart.Legend.Bottom = 0;
		this.chart.Legend.Brush.Gradient.Visible = true;
		this.chart.Legend.Brush.Solid = false;
		this.chart.Legend.CustomPosition = true;
		this.chart.Legend.DividingLines.Width = 0;
		this.chart.Legend.Left = 0;
		this.chart.Legend.Right = 0;
		this.chart.Legend.Shadow.Brush.Color = Color.Transparent;
		this.chart.Legend.TextSymbolGap = 4;
		this.chart.Legend.Top = -41137;
		this.chart.Panel.MarginBottom = 25.0;
		this.chart.Panel.MarginLeft = 2.0;
		this.chart.Panel.MarginRight = 10.0;
		this.chart.Panel.MarginTop = 0.25;
		this.chart.Panel.MarginUnits = PanelMarginUnits.Pixels;

		this.chart.Size = new System.Drawing.Size(0, 0);
		//
		// SensorChartView
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = StringTable.Get(-687489909);
		this.Size = new System.Drawing.Size(0, 0);
		this.ResumeLayout(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (disposing && source != null)
		{
			source.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(DispatchSensorData);
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// subscribes to the data event of the sensor source
	/// </summary>
	/// <param name="connection">the source that delivers the sensor data</param>
	public void SubscribeToSource(ConnectionHost connection)
	{
		// The handler leaves the previous source first, so each event arrives once.
		if (this.source != null)
		{
			this.source.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(DispatchSensorData);
		}
		this.source = connection;
		this.source.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(DispatchSensorData);
	}

	// passes new data to the UI thread while the view is visible
	public void DispatchSensorData(SensorData data)
	{
		// Data arriving while the view is hidden is dropped, not queued.
		if (this.Visible)
		{
			SensorDataCallback callback = new SensorDataCallback(RouteSensorData);
			object[] objs = new object[1];
			objs[0] = data;
			// BeginInvoke queues RouteSensorData on the UI thread without waiting; it needs the
			// window handle to exist, which can go after the Visible check while the view closes.
			try
			{
				BeginInvoke(callback, objs);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}

	public void RouteSensorData(SensorData data)
	{
		// Any other SensorData type is ignored.
		if (data is SensorPacket)
		{
			SensorPacket packet = (SensorPacket)data;
			AddPacketPoints(packet);
			return;
		}

		if (data is StatusPacket)
		{
			StatusPacket status = (StatusPacket)data;
			UpdateSeriesAxes(status);
			return;
		}
	}

	// resets the chart screen, set color schemes etc..
	public void ApplyChartStyle()
	{
		// Without both setting sources there are no colours or fonts to read, so the chart keeps
		// its current state.
		if (this.settings == null || this.colorSettings == null)
			return;

		// clear the plot before resetting
		ResetSeries();

		// set the background colors
		chart.Zoom.Animated = true;
		chart.Panel.Gradient.StartColor = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687503981), StringTable.Get(-687503964)));
		chart.Panel.Gradient.EndColor = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687503981), StringTable.Get(-687503951)));
		chart.Panel.Gradient.MiddleColor = System.Drawing.Color.Empty;

		// make label font settings
		for (int i = 0; i < chart.Axes.Count; i++)
		{
			chart.Axes[i].Labels.Font.Name = this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504050), StringTable.Get(-687504039));
			// Goes through double first so a size stored with decimals is accepted and truncated;
			// the title sizes below use ToInt32 and need a whole number.
			chart.Axes[i].Labels.Font.Size = (int)System.Convert.ToDouble(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504050), StringTable.Get(-687504024)));
			chart.Axes[i].Labels.Font.Color = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504050), StringTable.Get(-687504025)));
		}
		// axis titles
		this.chart.Axes.Bottom.Title.Text = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687504009), this.unitText) + StringTable.Get(-687504103) + this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504084));
		// Keeps the bottom axis title without the suffix that the line above adds.
		this.axisTitleText = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687504009), this.unitText);
		this.chart.Axes.Left.Title.Text = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687504079), this.unitText) + StringTable.Get(-687504103) + this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504189));
		this.chart.Axes.Right.Title.Text = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687504079), this.unitText) + StringTable.Get(-687504103) + this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504189));
		this.chart.Axes.Custom[0].Title.Text = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687504222), this.unitText);

		// chart color and fonts
		this.chart.Axes.Bottom.Title.Color = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504170)));
		this.chart.Axes.Left.Title.Color = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504157)));
		this.chart.Axes.Right.Title.Color = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504144)));
		this.chart.Axes.Bottom.Title.Font.Name = this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504242));
		this.chart.Axes.Bottom.Title.Font.Size = System.Convert.ToInt32(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504226)));
		this.chart.Axes.Left.Title.Font.Name = this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504242));
		this.chart.Axes.Left.Title.Font.Size = System.Convert.ToInt32(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504226)));
		this.chart.Axes.Right.Title.Font.Name = this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504242));
		this.chart.Axes.Right.Title.Font.Size = System.Convert.ToInt32(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687504050), StringTable.Get(-687504226)));

		// copy the left axis font to invisible tranmit axis
		this.thresholdAxis.Title.Font = this.chart.Axes.Left.Title.Font;
		// The copy drops any angle, so it is set again to keep the text vertical.
		this.thresholdAxis.Title.Angle = 90;

		// make legend back color and label settings
		this.chart.Legend.Gradient.StartColor = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504204), StringTable.Get(-687503964)));
		this.chart.Legend.Gradient.EndColor = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504204), StringTable.Get(-687503951)));
		this.chart.Legend.Gradient.MiddleColor = System.Drawing.Color.Empty;
		this.chart.Legend.Pen.Color = ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504204), StringTable.Get(-687504319)));
		this.chart.Legend.Pen.Width = System.Convert.ToInt32(this.settings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504204), StringTable.Get(-687504301)));

		// bitmap manipulation
		System.Drawing.Color startColor = ColorHelper.ToColor(this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687503964)));
		System.Drawing.Color endColor = ColorHelper.ToColor(this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687503951)));
		string fileName = System.Windows.Forms.Application.StartupPath + StringTable.Get(-687504369) + this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687504357));
		// Without the background image a message says so, and the chart keeps its plain background.
		if (ColorHelper.FileMatches(fileName, this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687504341))))
		{
			this.backgroundImage.SetSourceImage(new Bitmap(System.Windows.Forms.Application.StartupPath + StringTable.Get(-687504369) + this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687504357))));
			this.backgroundImage.SetGradient(startColor, endColor);
			this.backgroundImage.SetScalePercent(System.Convert.ToInt32(this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687504333))));
			this.backgroundImage.SetScaleToFit(true);
			// The wall gradient is turned off so it does not paint over the stretched image.
			this.chart.Walls.Back.Gradient.Visible = false;
			this.chart.Walls.Back.ImageMode = Steema.TeeChart.Drawing.ImageMode.Stretch;
			this.backgroundImagePath = this.colorSettings.GetString(StringTable.Get(-687503995), StringTable.Get(-687504283), StringTable.Get(-687502374));
		}
		else
		{
			System.Windows.Forms.MessageBox.Show(StringTable.Get(-687502365));
		}

		this.chart.Refresh();
	}

	public void ResetSeries()
	{
		// first empty
		this.chart.Series.Clear();
		this.chart.Axes.Custom.Clear();
		// lineSeriesList must stay in step with chart.Series; it only gets the 12 curvature lines back further
		// down.
		this.lineSeriesList.Clear();

		// create lines
		FastLine leftAxisLine = new FastLine(); // transmit reference line
		FastLine rightAxisLine = new FastLine();// transmit reference line

		// setting the axis of these dummy lines..
		leftAxisLine.VertAxis = VerticalAxis.Left;
		// The two dummy lines are never given points; their job is to attach the left and right
		// axes to the chart.
		rightAxisLine.VertAxis = VerticalAxis.Right;

		// there is no legend for these lines
		leftAxisLine.ShowInLegend = false;
		rightAxisLine.ShowInLegend = false;
		this.thresholdAxis.Horizontal = false;
		this.thresholdAxis.Increment = 1;
		this.thresholdAxis.SetMinMax(0, 1);

		// dont show the rulers, we will only use it to host the transmit line
		this.thresholdAxis.Grid.Visible = false;
		this.thresholdAxis.Visible = false;

		// add this hidden ruler as custom axis..
		this.chart.Axes.Custom.Add(this.thresholdAxis);

		// for all 4 channels curvature lines
		// set the line width
		// create 12 curvature line (12 = 4*3 (center + 2 static))

		for (int i = 0;i<12;i++)
		{
			curvatureLines[i] = new FastLine();
			curvatureLines[i].DrawAllPoints = false;
			curvatureLines[i].LinePen.Width = 2;
		}

		// for all 4 channels transmit lines
		for (int i = 0;i<4;i++)
		{
			transmitLines[i] = new FastLine();
			transmitLines[i].DrawAllPoints = false;
			transmitLines[i].LinePen.Width = 2;
			transmitLines[i].CustomVertAxis = this.thresholdAxis;
			transmitLines[i].ShowInLegend = false;
			transmitLines[i].Stairs = true;
			// legendExpanded decides whether transmit lines can be shown at all; AddPacketPoints follows the
			// same rule.
			transmitLines[i].Visible = this.legendExpanded;
		}

		// 4 Curv channel Titles and visibility
		for (int i = 0;i<4;i++)
		{
			curvatureLines[i * 3].Title = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687502582) + (i + 1).ToString() + StringTable.Get(-687493582), this.unitText) + StringTable.Get(-687504103) + (i + 1).ToString();// curv channel title in chart
			curvatureLines[i * 3 + 1].ShowInLegend = false;
			curvatureLines[i * 3 + 2].ShowInLegend = false;
		}

		// curvature color
		Color[] curvatureColors = new Color[4] {ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687502582), StringTable.Get(-687503964))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687502582), StringTable.Get(-687503951))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687502582), StringTable.Get(-687502585))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687502582), StringTable.Get(-687500276)))};

		// send tracking color
		Color[] transmitColors = new Color[4] {ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687489902), StringTable.Get(-687503964))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687489902), StringTable.Get(-687503951))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687489902), StringTable.Get(-687502585))),
										 ColorHelper.ToColor(this.settings.GetString(StringTable.Get(-687501898), StringTable.Get(-687489902), StringTable.Get(-687500276)))};

		for (int i = 0;i<4;i++)
		{
			curvatureLines[i * 3].Color = curvatureColors[i];
			curvatureLines[i * 3 + 1].Color = curvatureColors[i];
			curvatureLines[i * 3 + 2].Color = curvatureColors[i];
			curvatureLines[i * 3].LinePen.Style = System.Drawing.Drawing2D.DashStyle.Solid;
			curvatureLines[i * 3 + 1].LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
			curvatureLines[i * 3 + 2].LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
			transmitLines[i].Color = transmitColors[i];
		}

		// chart adding
		for (int i = 0;i<12;i++)
		{
			// Add order sets the Series index: 0–11 curvature, 12–15 transmit, 16–17 dummies.
			// AddPacketPoints and UpdateSeriesAxes look lines up by these indexes.
			this.chart.Series.Add(curvatureLines[i]);
			lineSeriesList.Add(curvatureLines[i]);
		}

		for (int i = 0;i<4;i++)
		{
			this.chart.Series.Add(transmitLines[i]);
		}

		// reference line (dummy)
		this.chart.Series.Add(leftAxisLine);
		this.chart.Series.Add(rightAxisLine);

		// axis increments for left and right
		double increasePercent = 1.5 / 100;
		double minleft = 0 - 10 * increasePercent;
		double maxleft = 10 + 10 * increasePercent;
		double minright = 0 - 1000 * increasePercent;
		double maxright = 1000 + 1000 * increasePercent;

		// set min max increase based on above to the left and right axis
		this.chart.Axes.Left.SetMinMax(minleft, maxleft);
		this.chart.Axes.Right.SetMinMax(minright, maxright);

		this.chart.Axes.Right.Increment = 1;
		this.chart.Axes.Left.Increment = 1;

		// enable for only channel 1
		SetSeriesVisibility(channelVisibility);
		// isSeriesBuilt lets AddPacketPoints start plotting; before ResetSeries it adds nothing.
		isSeriesBuilt = true;
		this.refreshTimer.Enabled = true;
	}

	// chart screen
	public void AddPacketPoints(SensorPacket e)
	{
		// isFirstSample is reset here, so startTime is taken only at the first packet after it is set.
		if (isFirstSample)
		{
			startTime = DateTime.Now;
			isFirstSample = false;
		}

		if (!isPaused && isSeriesBuilt)
		{
			if (!isFrozen)
			{
				lastSampleTime = DateTime.Now;
				// The x value adds interval/1000 per packet; if interval is in milliseconds, a packet
				// with an interval of 250 moves the x axis 0.25 on.
				sampleTime += e.header.interval / 1000d;

				// add new data time based or packet increment based
				if (!useSampleIndex)
				{
					// The Count check cannot stop the +1/+2/12+i indexes from going out of range;
					// it works only because ResetSeries has already added 18 series.
					for (int i=0; i<4 && i<this.chart.Series.Count; i++)
					{
						this.chart.Series[(i) * 3].Add(sampleTime,(e.curvature.centre[i]));
						this.chart.Series[(i) * 3 + 1].Add(sampleTime, (e.curvature.upper[i]));
						this.chart.Series[(i) * 3 + 2].Add(sampleTime, (e.curvature.lower[i]));
						// Each channel is moved by a different amount (0.15, 0.075, 0, -0.075) so
						// transmit lines with the same state do not sit on each other on the 0..1
						// axis.
						this.chart.Series[(12 + i)].Add(sampleTime, (System.Convert.ToDouble(e.transmitState[i])) + (0.15 - i * 0.075));
					}
				}
				else
				{
					for (int i = 0;i<4 && i < this.chart.Series.Count; i++)
					{
						// In packet mode the x value is the time from the packet rather than the running
						// sampleTime total.
						this.chart.Series[(i) * 3].Add(e.header.time, (e.curvature.centre[i]));
						this.chart.Series[(i) * 3 + 1].Add(e.header.time, (e.curvature.upper[i]));
						this.chart.Series[(i) * 3 + 2].Add(e.header.time, (e.curvature.lower[i]));
						this.chart.Series[(12 + i)].Add(e.header.time, (System.Convert.ToDouble(e.transmitState[i])) + (0.15 - i * 0.075));
					}
				}

				// transmit enable
				for (int i = 0;i<4 && i < this.chart.Series.Count; i++)
				{
					if (this.legendExpanded)
					{
						this.transmitLines[i].Visible = e.transmit.enabled[i];
						this.transmitLines[i].CustomVertAxis = this.thresholdAxis;
					}
					else
					{
						this.transmitLines[i].Visible = false;
					}
				}
			}

			if (this.isChartDeleted())
			{
				this.deleteData();
			}
		}
	}

	// chart screen transmit
	public void UpdateSeriesAxes(StatusPacket status)
	{
		for (int i=0;i<4 && i < this.chart.Series.Count;i++)
		{
			// A value of 2 moves the channel onto the right axis (range 0..1000); any other value
			// uses the left axis (0..10).
			if (status.range[i] == 2)
			{
				// change the axis to right
				this.chart.Series[(i) * 3].VertAxis = VerticalAxis.Right;
				this.chart.Series[(i) * 3 + 1].VertAxis = VerticalAxis.Right;
				this.chart.Series[(i) * 3 + 2].VertAxis = VerticalAxis.Right;

				// Only the centre line gets a new title, because the dotted lines are not shown in
				// the legend.
				this.chart.Series[(i) * 3].Title = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687502582) + (i + 1).ToString() + StringTable.Get(-687493582), this.unitText) + StringTable.Get(-687504103) + (i + 1).ToString() +
				     StringTable.Get(-687489888);
			}
			else
			{
				this.chart.Series[(i) * 3].VertAxis = VerticalAxis.Left;
				this.chart.Series[(i) * 3 + 1].VertAxis = VerticalAxis.Left;
				this.chart.Series[(i) * 3 + 2].VertAxis = VerticalAxis.Left;

				this.chart.Series[(i) * 3].Title = this.textSettings.GetString(StringTable.Get(-687489909), StringTable.Get(-687502582) + (i + 1).ToString() + StringTable.Get(-687493582), this.unitText) + StringTable.Get(-687504103) + (i + 1).ToString() +
					 StringTable.Get(-687489872);
			}
		}
	}

	// sets the visibility of the 4 channels lines
	public void SetSeriesVisibility(bool[] seri)
	{
		// seri needs at least four entries, and the chart needs at least 12 series, or this
		// throws.
		for (int i = 0; i < 4; i++)
		{
			// enable/disable curvature lines of each channel
			this.chart.Series[(i) * 3].Visible = seri[i];
			this.chart.Series[(i) * 3 + 1].Visible = seri[i];
			this.chart.Series[(i) * 3 + 2].Visible = seri[i];
		}
		this.chart.Refresh();
	}

	public delegate void SensorDataCallback(SensorData data);
}
