/*
 * Shows sensor packets and configuration limits delivered by a ConnectionHost, sets a chart's
 * vertical range from two sliders, and watches for stalled data. BindConnection subscribes
 * DispatchSensorData to the connection's event, which queues each item onto the UI thread, where
 * HandleSensorData sends packets to ShowPacketData and configuration to ShowConfigData. After
 * Load, two one-second timers run: one polls the connection, the other compares the last packet
 * time with now and, after enough stale ticks, closes the port, reloads, rescans and cycles the
 * FTDI device, then reopens it. SetLanguage, BindConnection and the Chart field must be set before
 * Load or slider use, since the timers, ApplyTheme and the slider handler dereference them.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;

using FTD2XX_NET;

public sealed partial class SensorMonitorPanel : PanelBase
{
    /// <summary>
    /// Starts at DateTime.MinValue, so until the first packet arrives every status tick sees a huge
    /// age and counts as stale.
    /// </summary>
    private DateTime lastPacketTime = new DateTime();
    private TimeSpan packetAge = new TimeSpan();
    private int pollCount = 0;
    /// <summary>
    /// Consecutive stale status ticks counted by ResetStalledDevice; cleared by a fresh packet, a
    /// completed reset or a failed one.
    /// </summary>
    private int staleCount = 0;
    /// <summary>
    /// Never cleared in this class, so from the second reset onward every reset also starts a
    /// process.
    /// </summary>
    private int resetCount = 0;
    /// <summary>
    /// Set only by BindConnection; the poll timer, ShowConfigData and the reset path all
    /// dereference it.
    /// </summary>
    private ConnectionHost connection;
    public ChartView Chart;
    private System.Windows.Forms.Timer statusTimer = new System.Windows.Forms.Timer();

    private System.Windows.Forms.Timer pollTimer = new System.Windows.Forms.Timer();

    /// <summary>
    /// Set by the owner and used only in ApplyTheme for the slider colour; captions and status text
    /// use textLocalizer, which SetLanguage creates.
    /// </summary>
    public TextLocalizer Localizer;
    private string sensorName = string.Empty;
    private TextLocalizer textLocalizer;

    public SensorMonitorPanel()
    {

        // Runs first because every control field used below is created there.
        this.InitializeComponent();


        this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        // Both timers stay off until OnPanelLoad turns them on.
        this.statusTimer.Enabled = false;
        this.statusTimer.Interval = 1000;
        this.statusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);

        this.pollTimer.Enabled = false;
        this.pollTimer.Interval = 1000;
        this.pollTimer.Tick += new System.EventHandler(this.PollTimer_Tick);
    }

    /************** Delegates ***********/
    public delegate void SensorDataCallback(Teltelio.SensorData data);

    /// <summary>
    /// Unhooks from the connection's event, as Dispose does.
    /// </summary>
    ~SensorMonitorPanel()
    {
        if (this.connection != null)
        {
            this.connection.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(this.DispatchSensorData);
        }
    }
    public void DispatchSensorData(Teltelio.SensorData e)
    {
        // Hidden panels drop the item; BeginInvoke queues HandleSensorData on the thread that owns
        // the panel's handle.
        if (this.Visible)
        {
            // The handle can go between the Visible check and the call while the panel closes.
            try
            {
                BeginInvoke(new SensorDataCallback(HandleSensorData), new object[] { e });
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    public void HandleSensorData(Teltelio.SensorData e)
    {
        // Any other SensorData type is ignored.
        if (e is HexSensorData)
        {
            HexSensorData packet = (HexSensorData)e;
            this.ShowPacketData(packet);
        }
        else if (e is Sonvis.SensICS1ConfDataCust)
        {
            Sonvis.SensICS1ConfDataCust config = (Sonvis.SensICS1ConfDataCust)e;
            this.ShowConfigData(config);

        }

    }

    private void StatusTimer_Tick(object sender, EventArgs e)
    {
        // The age is measured from the time carried in the last packet's header.
        this.packetAge = System.DateTime.Now - this.lastPacketTime;

        // With a one-second tick, a packet has to arrive between ticks to keep the status fresh.
        if (this.packetAge.TotalSeconds < 1)
        {
            this.statusValue.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687504418), this.sensorName);
            this.staleCount = 0;
        }
        else
        {
            this.statusValue.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687504416), this.sensorName);
            // Each stale tick adds one to staleCount inside ResetStalledDevice.
            this.ResetStalledDevice();
        }

    }

    private void PollTimer_Tick(object sender, EventArgs e)
    {
        // The poll counter is cleared only after 10 polls and only while pendingCommand is null; otherwise it
        // just keeps growing.
        if (this.connection.CanPoll())
        {
            // Polls only when the connection allows it.
            this.connection.Poll();
            this.pollCount++;
            if (this.pollCount >= 10)
            {
                if (this.connection.pendingCommand == null)
                {
                    this.pollCount = 0;
                }
            }
        }
    }


    public void SetSensorName(string name)
    {
        this.sensorName = name;
    }
    public void SetLanguage(string language)
    {
        // Replaces the localizer; captions change only when ApplyTheme is called again.
        this.textLocalizer = new TextLocalizer(language);
    }
    public void ApplyTheme()
    {

        this.BackColor = Color.Transparent;

        this.measurementGroup.BackColor = Color.Transparent;
        this.configGroup.BackColor = Color.Transparent;
        // Both sliders get the same colour, read as a string from Localizer and converted by
        // ColorHelper.
        this.MinRangeTrack.BackColor = ColorHelper.ToColor(this.Localizer.GetString(StringTable.Get(-687495457), StringTable.Get(-687495446), StringTable.Get(-687501918)));
        this.MaxRangeTrack.BackColor = ColorHelper.ToColor(this.Localizer.GetString(StringTable.Get(-687495457), StringTable.Get(-687495446), StringTable.Get(-687501918)));



        // Captions are looked up by the panel's name key plus a per-caption key, with sensorName
        // passed along.
        this.conductivityCaption.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687497247), this.sensorName);
        this.temperatureCaption.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687498383), this.sensorName);
        this.statusCaption.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687504604), this.sensorName);

        this.rangeGroup.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687497312), this.sensorName);
        this.minRangeCaption.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687497290), this.sensorName);
        this.maxRangeCaption.Text = this.textLocalizer.GetString(StringTable.Get(-687495446), StringTable.Get(-687497405), this.sensorName);

    }

    public void BindConnection(ref ConnectionHost sensorConnection)
    {
        this.connection = sensorConnection;
        // Dispose and the finalizer remove this same handler.
        this.connection.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(this.DispatchSensorData);
    }

    private void OnPanelLoad(object sender, EventArgs e)
    {
        this.statusTimer.Enabled = true;
        // PollTimer_Tick uses connection on its first tick, so BindConnection has to run before
        // Load.
        this.pollTimer.Enabled = true;
    }

    public void ShowPacketData(HexSensorData packet)
    {
        // This is the time StatusTimer_Tick compares against.
        this.lastPacketTime = packet.header.time;

        this.conductivityValue.Text = string.Format(StringTable.Get(-687495428), packet.measurement.conductivity);
        this.temperatureValue.Text = string.Format(StringTable.Get(-687504512), packet.measurement.temperature);
        this.secondTemperatureValue.Text = string.Format(StringTable.Get(-687504512), packet.measurement.temperature2);

        this.firstRawValue.Text = string.Format(StringTable.Get(-687495543), packet.measurement.raw1);
        this.secondRawValue.Text = string.Format(StringTable.Get(-687495543), packet.measurement.raw2);
        // ShowConfigData reads the channel from connection.lastMeasurement, not from this label.
        this.channelValue.Text = packet.measurement.channel.ToString();

        // The lamps follow the packet's two flags on each packet.
        this.firstLamp.SetOn(packet.measurement.lamp1);
        this.secondLamp.SetOn(packet.measurement.lamp2);

    }

    public void ShowConfigData(Sonvis.SensICS1ConfDataCust config)
    {
        // The channel number in lastMeasurement is 1-based and picks the entry in each limit array. A channel
        // of 0 makes Convert.ToUInt16 throw on -1.
        ushort index = System.Convert.ToUInt16(this.connection.lastMeasurement.measurement.channel - 1);


        this.conductivityMinValue.Text = string.Format(StringTable.Get(-687495428), config.Conv.ConductivityMinVal[index]);
        this.conductivityMaxValue.Text = string.Format(StringTable.Get(-687495428), config.Conv.ConductivityMaxVal[index]);

        this.temperatureMinValue.Text = string.Format(StringTable.Get(-687495543), config.Conv.TemperatureMinVal[index]);
        this.temperatureMaxValue.Text = string.Format(StringTable.Get(-687495543), config.Conv.TemperatureMaxVal[index]);
        this.tkValue.Text = string.Format(StringTable.Get(-687495543), config.Conv.TKValue[index]);

    }

    /// <summary>
    /// Both sliders run 0..1000 and share this handler. Each value is first floored to a multiple
    /// of 5 (e.g. 997 becomes 995), then the slider that moved wins: the other one is pushed one
    /// step of 5 away so max stays above min. Writing the Value properties back raises
    /// ValueChanged again, which settles because the second pass leaves them unchanged.
    /// </summary>
    private void RangeTrack_ValueChanged(object sender, EventArgs e)
    {

        int minValue = this.MinRangeTrack.Value;
        int maxValue = this.MaxRangeTrack.Value;
        TrackBar track = (TrackBar)sender;

        minValue = minValue / 5;
        minValue = minValue * 5;
        maxValue = maxValue / 5;
        maxValue = maxValue * 5;

        // Compares hash codes to tell which slider raised the event.
        if (track.GetHashCode() == this.MinRangeTrack.GetHashCode())
        {
            // Caps min at 995 so max = min + 5 can still fit within the slider's maximum of 1000.
            if (minValue > 995)
            {
                minValue = 995;
            }
            if ((maxValue - minValue) < 5)
            {
                maxValue = minValue + 5;
            }
        }

        if (track.GetHashCode() == this.MaxRangeTrack.GetHashCode())
        {
            // Moving max down onto min drags min below it. Min is floored at 0 and max at 5, so
            // the axis range never collapses to zero width.
            if ((maxValue - minValue) < 5)
            {
                // Example: min 0, max dragged to 3, floored to 0; 0 - 0 < 5 so min becomes -5,
                // then is raised to 0 and max to 5.
                minValue = maxValue - 5;
            }
            if (minValue < 1)
            {
                minValue = 0;
            }
            if (maxValue < 5)
            {
                maxValue = 5;
            }
        }


        // Setting Value raises ValueChanged again with the adjusted numbers.
        this.MinRangeTrack.Value = minValue;
        this.MaxRangeTrack.Value = maxValue;

        this.maxRangeValue.Text = System.Convert.ToString(maxValue) + StringTable.Get(-687495546);
        this.minRangeValue.Text = System.Convert.ToString(minValue) + StringTable.Get(-687495546);

        // Only the first series' vertical axis is rescaled.
        this.Chart.chart.Series[0].GetVertAxis.SetMinMax((double)minValue, (double)maxValue);

    }

    private void ResetStalledDevice()
    {
        // Stale ticks are counted only while the port is reported found.
        if (this.connection.PortFound)
        {
            this.staleCount++;
            // The eleventh consecutive stale tick triggers the reset, roughly eleven seconds of no
            // fresh data.
            if (this.staleCount > 10)
            {

                try
                {
                    // The whole sequence runs on the UI thread inside the timer tick, blocking it
                    // for at least four seconds.
                    FTDI device = new FTDI();
                    this.connection.ClosePort();
                    // A thousand one-millisecond sleeps give a pause of at least one second
                    // between each device step.
                    for (int i = 0; i < 1000; i++)
                    {
                        System.Threading.Thread.Sleep(1);
                    }

                    // The three FT_STATUS results are kept only for the message box shown at the
                    // end.
                    FTDI.FT_STATUS reloadStatus = device.Reload(0x193, 6001);
                    for (int i = 0; i < 1000; i++)
                    {
                        System.Threading.Thread.Sleep(1);
                    }

                    FTDI.FT_STATUS rescanStatus = device.Rescan();
                    for (int i = 0; i < 1000; i++)
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                    FTDI.FT_STATUS cycleStatus = device.CyclePort();
                    for (int i = 0; i < 1000; i++)
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                    // The counter is cleared only after the port is reopened without an exception.
                    this.connection.ReopenPort();
                    this.staleCount = 0;
                    this.resetCount++;
                    if (this.resetCount > 1)
                    {
                        // From the second reset on, a program is started from a path built on the
                        // current directory.
                        System.Diagnostics.Process.Start(System.Environment.CurrentDirectory + StringTable.Get(-687497462));
                    }

                    // A modal box reports the reset time and the three status codes.
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(-687497444) + System.Environment.NewLine + System.DateTime.Now.ToString() + System.Environment.NewLine +
                        reloadStatus.ToString() + System.Environment.NewLine + rescanStatus.ToString() + System.Environment.NewLine + cycleStatus.ToString());

                }
                catch
                {
                    // A failed reset waits another 10 stale ticks before it is tried again.
                    this.staleCount = 0;
                }
            }
        }
    }
}
