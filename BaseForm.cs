/*
 * Holds the shared parts of the chart screens: a TeeChart docked to fill the control, a legend
 * check box, a 100 ms timer whose Tick only invalidates the chart, and the settings readers and
 * run-state fields that subclasses fill in. When the chart is resized, its back-wall image is
 * rendered again at the new size from backgroundImagePath. isChartDeleted reports when the first
 * series has passed MaxPoints, and deleteData clears every series and sets sampleTime back to
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

/// <summary>
/// Base of the chart views: the chart itself, its settings readers and the state of the running
/// plot. The series are emptied once the first one holds more than MaxPoints points.
/// </summary>
public class BaseForm : UserControl
{
    /// <summary>
    /// Only the first series is checked against this limit. With 5000, the check turns true at the
    /// 5001st point.
    /// </summary>
    public const int MaxPoints = 5000;

    public TChart chart = new TChart();
    public TextLocalizer settings;
    public TextLocalizer colorSettings;
    public TextLocalizer textSettings;
    public string unitText = string.Empty;
    public string axisTitleText = string.Empty;
    public Axis thresholdAxis = new Axis();
    public ImageRenderer backgroundImage = new ImageRenderer();
    public string backgroundImagePath = string.Empty;
    public List<Series> lineSeriesList = new List<Series>();
    public List<Series> auxSeriesList = new List<Series>();
    public Timer refreshTimer = new Timer();
    public CheckBox legendCheckBox = new CheckBox();
    public PictureBox chrtImg = new PictureBox();
    public bool isSeriesBuilt;
    public bool isFirstSample = true;
    public bool isPaused;
    public bool isFrozen;
    public bool useSampleIndex;
    public bool legendExpanded;
    public DateTime startTime;
    public DateTime lastSampleTime;
    public double sampleTime;

    public BaseForm()
    {
        this.chart.Dock = DockStyle.Fill;
        this.chart.Resize += new EventHandler(this.chart_Resize);
        this.legendCheckBox.AutoSize = true;
        this.legendCheckBox.Click += new EventHandler(this.legendCheckBox_Click);
        this.refreshTimer.Interval = 100;
        this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
        // The check box is added before the chart, so it sits in front of the fill-docked chart in
        // the z-order and is drawn over it.
        this.Controls.Add(this.legendCheckBox);
        this.Controls.Add(this.chart);
    }

    public virtual void ToggleLegend()
    {
        this.legendExpanded = !this.legendExpanded;
        // Checked is set from the flag, so the box matches the flag whether the toggle came from a
        // click or from a subclass call.
        this.legendCheckBox.Checked = this.legendExpanded;
    }

    public bool isChartDeleted()
    {
        // With no series the result is false. The Count test also stops Series[0] from being read
        // on an empty collection.
        return this.chart.Series.Count > 0 && this.chart.Series[0].Count > MaxPoints;
    }

    public void deleteData()
    {
        foreach (Series series in this.chart.Series)
        {
            series.Clear();
        }
        // The sample clock restarts together with the emptied series.
        this.sampleTime = 0;
    }

    private void legendCheckBox_Click(object sender, EventArgs e)
    {
        ToggleLegend();
    }

    private void refreshTimer_Tick(object sender, EventArgs e)
    {
        this.chart.Invalidate();
    }

    private void chart_Resize(object sender, EventArgs e)
    {
        // Runs on every resize, so the back-wall picture always matches the chart's current width
        // and height.
        this.chart.Walls.Back.Image = this.backgroundImage.RenderImage(this.chart.Width, this.chart.Height, this.backgroundImagePath);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the timer is disposed here. The chart and the check box are in Controls, so
            // base.Dispose disposes them.
            this.refreshTimer.Dispose();
        }
        base.Dispose(disposing);
    }
}
