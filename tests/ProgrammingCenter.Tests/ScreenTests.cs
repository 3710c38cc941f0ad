/*
 * Works the main window's pages and dialogs as a user would: menu items are clicked, boxes filled
 * and buttons pressed, with private members reached through Ui.Get and Ui.Call. Modal windows are
 * closed or answered by Ui.Dismissing and Ui.Answering, whose returned lists of window texts let a
 * test count the message boxes an action raised. Frames sent through Receive fill the screens
 * first where a test needs data from the device.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The screens as the main window creates and joins them.
/// </summary>
public class ScreenTests : MainFormTest
{
    /// <summary>
    /// Menu items are private fields of the window, so they are looked up by name and clicked.
    /// </summary>
    private void Click(string menuItem)
    {
        Ui.Get<ToolStripMenuItem>(main, menuItem).PerformClick();
    }

    [Fact]
    public void WindowOpensWithFourPagesAndBothDialogs()
    {
        TabControl tabs = Ui.Get<TabControl>(main, "tabs");
        Assert.Equal(new[] { "Monitor", "Limits", "Graph", "Channels" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));

        // Each entry in the list holds a window's title followed by its controls' texts, separated
        // by "|".
        var connect = Ui.Dismissing(() => Click("connectMenuItem"));
        Assert.StartsWith("SensCASS Connect|", connect.Single());
        Assert.Contains("|Write|", connect[0]);

        var about = Ui.Dismissing(() => Click("aboutMenuItem"));
        Assert.Contains("|Pelnenix Programming Center|", about.Single());
    }

    [Fact]
    public void CheckRangeAcceptsInclusiveBoundsOnly()
    {
        TextBox box = main.FormfactorBox;
        box.Text = "5";
        Assert.True(main.CheckRange(box, 0, 5, false));
        // The color is reset after the passing check, so the failing checks must each set
        // OrangeRed again.
        box.BackColor = main.NormalColor;
        foreach (string text in new[] { "5.5", "", "abc" })
        {
            box.Text = text;
            Assert.False(main.CheckRange(box, 0, 5, false));
            Assert.Equal(System.Drawing.Color.OrangeRed, box.BackColor);
        }
        // Passing true as the last argument also shows exactly one message box for the bad value.
        Assert.Single(Ui.Dismissing(() => main.CheckRange(box, 0, 5, true)));
    }

    [Fact]
    public void SaveWritesTheLimitsOfTheNewestPacketsPoint()
    {
        ShowPage(1);
        ConductivityPanel panel = main.conductivityPanel;
        panel.ConductivityMinBox.Text = "10";
        panel.ConductivityMaxBox.Text = "900";
        panel.TemperatureMinBox.Text = "-20";
        panel.TemperatureMaxBox.Text = "120";
        panel.TkBox.Text = "2";
        main.ReferenceTemperatureBox.Text = "25";
        main.FormfactorBox.Text = "3";
        // The frame names channel 3, so the save fills slot 2 of each limit array and leaves slot
        // 0 at 0.
        Receive(Frame.Format("HEX", 1, "S1", "F1", 1, 2, 3, 4, 5, 3, 0, 0, 0, 0, 0, 0));
        Ui.Get<Button>(main, "saveButton").PerformClick();
        Assert.Equal(900, main.Device.Conv.ConductivityMaxVal[2]);
        Assert.Equal(-20, main.Device.Conv.TemperatureMinVal[2]);
        Assert.Equal(0, main.Device.Conv.ConductivityMaxVal[0]);
        Assert.Equal(25, main.Device.Conv.ReferenceTemperature);
        Assert.Equal(3, main.Device.Conv.Formfactor);

        panel.TkBox.Text = "6";
        panel.ConductivityMaxBox.Text = "800";
        // With a TK of 6 and a new maximum, SaveValues for slot 0 returns false and writes
        // nothing.
        Assert.False(panel.SaveValues(0));
        Assert.Equal(0, main.Device.Conv.ConductivityMaxVal[0]);
    }

    [Fact]
    public void LimitsPageIsKeptWhileItHoldsInvalidValues()
    {
        ShowPage(1);
        main.rangePanel.MinimumBox.Text = "abc";
        TabControl tabs = Ui.Get<TabControl>(main, "tabs");
        Rectangle graphTab = tabs.GetTabRect(2);
        // The cursor is placed on the middle of the Graph tab before the notification is sent.
        Cursor.Position = tabs.PointToScreen(new Point(graphTab.X + graphTab.Width / 2, graphTab.Y + graphTab.Height / 2));
        // The notification the tab control gets before a change: NMHDR { hwndFrom, idFrom, code }.
        IntPtr header = Marshal.AllocHGlobal(3 * IntPtr.Size);
        Marshal.WriteIntPtr(header, 0, tabs.Handle);
        Marshal.WriteIntPtr(header, IntPtr.Size, IntPtr.Zero);
        Marshal.WriteInt32(header, 2 * IntPtr.Size, -552);
        // The message sits in an array because Invoke copies a changed by-ref argument back into
        // it, which is how Result is read afterwards.
        object[] message = { Message.Create(tabs.Handle, 0x204e, IntPtr.Zero, header) };
        Ui.Dismissing(() => Ui.Call(tabs, "WndProc", message));
        Marshal.FreeHGlobal(header);
        // A Result of 1 is the reply by which a tab control's owner refuses the change, so the
        // Limits page stays selected while its minimum reads "abc".
        Assert.Equal(new IntPtr(1), ((Message)message[0]).Result);
    }

    [Fact]
    public void RangeSlidersMoveInStepsOfFiveAndShowWhatTheyHold()
    {
        SensorMonitorPanel panel = main.monitorPanel;
        panel.MaxRangeTrack.Value = 500;
        panel.MinRangeTrack.Value = 500;
        // Setting the minimum equal to the maximum pushes the maximum up to 505, five above it,
        // and the labels and the chart axis follow both values.
        Assert.Equal(new[] { 500, 505 }, new[] { panel.MinRangeTrack.Value, panel.MaxRangeTrack.Value });
        Assert.StartsWith("500", Ui.Get<Label>(panel, "minRangeValue").Text);
        Assert.StartsWith("505", Ui.Get<Label>(panel, "maxRangeValue").Text);
        Steema.TeeChart.Axis axis = main.chartView.chart.Series[0].GetVertAxis;
        Assert.Equal(new[] { 500.0, 505.0 }, new[] { axis.Minimum, axis.Maximum });
    }

    [Fact]
    public void RangePanelChecksBoundsOrderAndRatios()
    {
        RangePanel panel = main.rangePanel;
        panel.MaximumBox.Text = "1000";
        panel.MinimumBox.Text = "200";
        panel.RatioOneBox.Text = "50";
        panel.RatioTwoBox.Text = "100";
        Assert.True(panel.IsValid());

        panel.MinimumBox.Text = "2000";
        // A minimum above the maximum, or a second ratio above 100, each fail with one message
        // box.
        Assert.Single(Ui.Dismissing(() => Assert.False(panel.IsValid())));
        panel.MinimumBox.Text = "200";
        panel.RatioTwoBox.Text = "101";
        Assert.Single(Ui.Dismissing(() => Assert.False(panel.IsValid())));

        panel.MaximumBox.Text = "50";
        // Leaving the maximum box with 50, below the minimum of 200, shows one message and marks
        // the box.
        Assert.Single(Ui.Dismissing(() => Ui.Call(panel, "MaximumBox_Leave", panel.MaximumBox, EventArgs.Empty)));
        Assert.Equal(System.Drawing.Color.OrangeRed, panel.MaximumBox.BackColor);
    }

    private MainForm2 OpenConnectDialog()
    {
        MainForm2 dialog = null;
        // Hiding the modal dialog ends its modal loop so that Click returns. It is then shown
        // again as an ordinary window, which the test can keep using.
        Ui.Answering(() => Click("connectMenuItem"), form => { dialog = (MainForm2)form; form.Hide(); });
        dialog.Show();
        return dialog;
    }

    [Fact]
    public void ConfigPanelChecksBoundsEmptyBoxesAndOrder()
    {
        SensorConfigPanel panel = OpenConnectDialog().configPanel;
        panel.onCapBox.Text = "21";
        panel.offCapBox.Text = "20";
        panel.onDelayBox.Text = "10";
        panel.offDelayBox.Text = "0";
        Assert.True(panel.AllInputsValid());
        // The on value must be strictly above the off value, and 101 is out of range.
        panel.onCapBox.Text = "20";
        Assert.False(panel.AllInputsValid());
        panel.onCapBox.Text = "101";
        Assert.False(panel.AllInputsValid());
        panel.onCapBox.Text = "21";
        panel.offDelayBox.Text = "";
        Assert.False(panel.AllInputsValid());
        Assert.Equal(System.Drawing.Color.OrangeRed, panel.offDelayBox.BackColor);
    }

    [Fact]
    public void ReopenedConnectDialogKeepsItsTimers()
    {
        Ui.Dismissing(() => Click("connectMenuItem"));
        SensorConfigPanel panel = Ui.Get<MainForm2>(main, "connectForm").configPanel;
        Timer polling = Ui.Get<Timer>(panel, "LedTimer");
        Assert.NotNull(polling);
        Ui.Dismissing(() => Click("connectMenuItem"));
        // Opening the dialog again must reuse the same timer instead of creating another.
        Assert.Same(polling, Ui.Get<Timer>(panel, "LedTimer"));
    }

    [Fact]
    public void ConnectDialogSavesAndOpensTheConvertedParameters()
    {
        MainForm2 dialog = OpenConnectDialog();
        SensorConfigPanel panel = dialog.configPanel;
        Receive(Frame.Format("PAR", 1, "S1", "F1", 2, 0, 30, 10, 20, 30, 1, 40, 20, 15, 25, 1, 60, 30, 0, 0, 0));
        Assert.True(Ui.Pump(() => panel.onCapBox.Text == "30"));
        Assert.Equal("Parameters level 1", panel.modeCombo.Items[0]);
        panel.onCapBox.Text = "35";
        string file = Path.Combine(Path.GetTempPath(), "pc_test.dat");
        // The file is deleted first, so File.Exists proves that this save wrote it.
        File.Delete(file);
        Ui.Answering(() => Ui.Get<ToolStripMenuItem>(dialog, "saveDataMenuStrip").PerformClick(), form => Ui.ChooseFile(form, file));
        Assert.True(File.Exists(file));

        panel.onCapBox.Text = "50";
        // The box is changed to 50 before loading, so reading 35 back shows the value came from
        // the file, along with the output logic index 1 from the parameter frame.
        Ui.Answering(() => Ui.Get<ToolStripMenuItem>(dialog, "loadDataMenuStrip").PerformClick(), form => Ui.ChooseFile(form, file));
        Assert.Equal("35", panel.onCapBox.Text);
        Assert.Equal(1, panel.outLogicCombo.SelectedIndex);
        File.Delete(file);
    }

    [Fact]
    public void GraphEmptiesItsSeriesPastTheLimitAndTogglesTheLegend()
    {
        ChartForm graph = main.chartForm;
        SensorFrame frame = new SensorFrame();
        frame.header = new Teltelio.PacketHeader();
        frame.header.interval = 100;
        // MaxPoints plus one appends empty the series and reset sampleTime to 0; the next append
        // starts again at one point.
        for (int i = 0; i <= BaseForm.MaxPoints; i++)
        {
            graph.AppendPoints(frame);
        }
        Assert.Equal(0, graph.chart.Series[0].Count);
        Assert.Equal(0, graph.sampleTime);
        graph.AppendPoints(frame);
        Assert.Equal(1, graph.chart.Series[0].Count);

        // OnClick is protected, so it is called through reflection. Each click flips the legend,
        // the auxiliary series and the threshold axis together.
        Ui.Call(graph.legendCheckBox, "OnClick", EventArgs.Empty);
        Assert.True(graph.legendExpanded);
        Assert.True(graph.legendCheckBox.Checked);
        Assert.True(graph.auxSeriesList[0].Visible);
        Assert.True(graph.thresholdAxis.Visible);
        Ui.Call(graph.legendCheckBox, "OnClick", EventArgs.Empty);
        Assert.False(graph.auxSeriesList[0].Visible);
        Assert.False(graph.legendCheckBox.Checked);
    }
}
