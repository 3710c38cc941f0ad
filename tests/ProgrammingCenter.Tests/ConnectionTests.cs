/*
 * Checks that text handed to the connection's receiver, the entry point the serial port uses, is
 * parsed and shown. Each test builds frames with Frame.Format, passes them through Receive, and
 * reads the result back from the main window's panels and charts or from the connection's own
 * fields. Screen updates arrive through the message loop after Receive returns, so they are
 * awaited with Ui.Pump. The split-frame and bad-frame tests call the receiver directly to see what
 * it leaves in the buffer.
 */
using System;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Xunit;

/// <summary>
/// Frames handed to the connection's receiver, as the serial port does, reach the screens the
/// main window binds to it.
/// </summary>
public class ConnectionTests : MainFormTest
{
    /// <summary>
    /// Builds a measurement frame in which only the channel varies; the first test reads the 1.5
    /// and 2.5 arguments back from chart series 0 and 1.
    /// </summary>
    private static string Hex(int channel)
    {
        return Frame.Format("HEX", 1, "S1", "F1", 12.5, 21.0, 22.0, 100, 200, channel, 1, 0, 1.5, 2.5, 3.5, 1);
    }

    [Fact]
    public void MeasurementReachesMonitorPanelAndChartView()
    {
        Receive(Hex(3));
        // The label changes only once queued window messages are processed, so the check is polled
        // for up to five seconds.
        Assert.True(Ui.Pump(() => Ui.Get<Label>(main.monitorPanel, "channelValue").Text == "3"));
        Assert.Equal(3, connection.lastMeasurement.measurement.channel);
        Assert.True(Ui.Pump(() => main.chartView.chart.Series[1].Count == 1));
        Assert.Equal(2.5, main.chartView.chart.Series[1].YValues[0]);
        Assert.Equal(1.5, main.chartView.chart.Series[0].YValues[0]);
    }

    [Fact]
    public void PacketAndStatusReachTheChannelView()
    {
        ShowPage(3);
        // A packet and a status frame arrive joined in one string, so the receiver has to split
        // several frames out of a single read.
        Receive(Frame.Format("PKT", 1, "S1", "F1", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 1, 0, 0, 0, 1, 1, 0, 0)
            + Frame.Format("STA", 1, "S1", "F1", 2, 0, 0, 0));
        Series[] series = main.sensorChartView.chart.Series.ToArray();
        Assert.True(Ui.Pump(() => series[0].Count == 1 && series[0].VertAxis == VerticalAxis.Right));
        Assert.Equal(5, series[1].YValues[0]);
        Assert.Equal(1.15, series[12].YValues[0], 3);
        Assert.Equal(VerticalAxis.Left, series[3].VertAxis);
    }

    [Fact]
    public void SensorFrameReachesTheGraph()
    {
        ShowPage(2);
        Receive(Frame.Format("FRM", 1, "S1", "F1", 1, 42, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0.5, 0.6, 0.7, 1));
        Assert.True(Ui.Pump(() => main.chartForm.chart.Series[0].Count == 1));
        Assert.Equal(42, main.chartForm.chart.Series[0].YValues[0]);
        Assert.Equal(1, main.chartForm.chart.Series[6].YValues[0]);
    }

    [Fact]
    public void FrameSplitAcrossTwoReadsArrivesOnce()
    {
        string frame = Hex(2);
        string buffer = frame.Substring(0, 10);
        // Only the first 10 characters are handed over, which is not a whole frame, so no
        // measurement may appear yet.
        connection.Scanner.receiver(ref buffer);
        Assert.Null(connection.lastMeasurement);
        // The rest of the frame is appended to what the receiver left in the buffer, along with
        // the start of a further frame. The next call must deliver one measurement and leave
        // "HEX,1" as the unfinished tail.
        buffer += frame.Substring(10) + "HEX,1";
        connection.Scanner.receiver(ref buffer);
        Assert.Equal(2, connection.lastMeasurement.measurement.channel);
        Assert.Equal("HEX,1", buffer);
    }

    [Fact]
    public void FrameWithWrongChecksumIsDropped()
    {
        string frame = Hex(4);
        // The last three characters are replaced by "00*", and the receiver must drop the frame
        // instead of setting lastMeasurement.
        Receive(frame.Substring(0, frame.Length - 3) + "00*");
        Assert.Null(connection.lastMeasurement);
    }

    [Fact]
    public void ParameterSetIsShownAndTheWriteIsConfirmed()
    {
        main.Hide();
        MainForm2 dialog = new MainForm2();
        dialog.SetDataFilePath(Application.StartupPath + "/Colors.ini");
        dialog.SetConfigFilePath(Application.StartupPath + "/Colors.ini");
        dialog.SetLabelFilePath(Application.StartupPath + "/Texts.ini");
        dialog.SetLanguageCode("en");
        dialog.ApplyLocalizedText();
        dialog.BindSensorSource(connection);
        dialog.Show();
        SensorConfigPanel panel = dialog.configPanel;

        Receive(Frame.Format("PAR", 1, "S1", "F1", 2, 1, 10, 5, 20, 30, 0, 40, 20, 15, 25, 1, 60, 30, 0, 0, 0));
        Assert.True(Ui.Pump(() => panel.onCapBox.Text == "40"));
        Assert.Equal("Powerful sensor", dialog.statusLabel.Text);
        // The comma is swapped so the check passes in cultures that write 1,5.
        Assert.Equal("1.5", panel.onDelayBox.Text.Replace(',', '.'));

        panel.onCapBox.Text = "45";
        Ui.Get<Button>(panel, "button1Update").PerformClick();
        // After one box is edited and update is pressed, the pending command carries the new 45
        // among the values taken from the parameter frame.
        Assert.StartsWith("SET,0,,,1,45,20,15,25,1,", connection.pendingCommand);
        Receive(Frame.Format("MSG", 1, "S1", "F1", 160));
        Assert.True(Ui.Pump(() => Ui.Get<Button>(panel, "buttonWriteParam").Enabled));
        Assert.True(Ui.Get<int>(panel, "timerCnt") <= 5);
        dialog.Dispose();
    }
}
