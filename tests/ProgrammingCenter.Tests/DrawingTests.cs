/*
 * Builds the background renderer, the wrapped report text and the chart views on their own,
 * outside the main window. The tests check that scaling follows the source picture, that wrapping
 * always finishes, and that the charts survive a missing picture and an odd font size. They also
 * check that disposing a chart removes its handler from the connection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The chart views, the background picture and the report text, each built as the main window
/// builds them.
/// </summary>
public class DrawingTests
{
    [Fact]
    public void BackgroundIsScaledFromThePictureAsSetEachTime()
    {
        Bitmap picture = new Bitmap(100, 100);
        using (Graphics g = Graphics.FromImage(picture))
        {
            g.Clear(Color.Blue);
            g.FillRectangle(Brushes.Red, 0, 0, 50, 100);
        }
        ImageRenderer renderer = new ImageRenderer();
        renderer.SetSourceImage(picture);
        renderer.SetScaleToFit(true);
        // A 10 by 10 render is made first, and then a 1 by 1 one, so that the final 100 by 100
        // render shows whether the result is rebuilt from the picture each time.
        Assert.NotNull(renderer.RenderImage(10, 10, "left"));
        renderer.SetScalePercent(100);
        renderer.RenderImage(1, 1, "left");
        // The left half of the picture is red, so a point at x 10 must stay red after scaling.
        Color left = renderer.RenderImage(100, 100, "left").GetPixel(10, 50);
        Assert.True(left.R > 200 && left.B < 50, left.ToString());
    }

    [Fact]
    public void ReportTextMovesOnPastALongWordAfterASpace()
    {
        Font font = new Font(FontFamily.GenericSansSerif, 10);
        WrappedTextPainter painter = new WrappedTextPainter("Word " + new string('x', 60), font);
        using (Bitmap page = new Bitmap(200, 200))
        using (Graphics g = Graphics.FromImage(page))
        {
            // The area is 60 pixels wide, narrower than the 60-letter word, and two lines plus 2
            // pixels high. The loop stops when DrawNextLine returns true, and the limit of 40
            // calls turns an endless loop into a failed test.
            RectangleF area = new RectangleF(0, 0, 60, font.Height * 2 + 2);
            int calls = 1;
            while (!painter.DrawNextLine(g, g, area, Brushes.Black) && calls < 40)
            {
                calls++;
            }
            Assert.True(calls < 40);
        }
    }

    [Fact]
    public void ChartsKeepRunningWithoutTheirPictureAndSeries()
    {
        string ini = Path.GetTempFileName();
        // A temporary copy of the color settings gets a fractional font size and a picture name
        // that does not exist.
        File.WriteAllText(ini, File.ReadAllText(Application.StartupPath + "/Colors.ini")
            .Replace("Labels.FontSize=8", "Labels.FontSize=9.5").Replace("Background.png", "Missing.png"));
        TextLocalizer colors = new TextLocalizer(ini);
        TextLocalizer texts = new TextLocalizer(Application.StartupPath + "/Texts.ini");
        ChartForm graph = new ChartForm();
        ChartView view = new ChartView();
        view.BindSensorSource(new ConnectionHost());
        view.SetSuppressPlotting(true);
        foreach (BaseForm chart in new BaseForm[] { graph, view })
        {
            chart.settings = colors;
            chart.colorSettings = colors;
            chart.textSettings = texts;
            chart.unitText = "en";
        }
        var messages = Ui.Dismissing(() => { graph.RefreshChart(); view.ApplyChartTheme(); });
        File.Delete(ini);
        // The missing picture gives one dismissed message box per chart, and the 9.5 setting is
        // read back as size 9.
        Assert.Equal(2, messages.Count);
        Assert.Equal(9, graph.chart.Axes.Bottom.Title.Font.Size);
        Assert.Equal(2, view.chart.Series.Count);
    }

    [Fact]
    public void ChartsLeaveTheConnectionWhenDisposed()
    {
        ConnectionHost connection = new ConnectionHost();
        ChartForm graph = new ChartForm();
        graph.BindSource(connection);
        ChartView view = new ChartView();
        view.BindSensorSource(connection);
        graph.Dispose();
        view.Dispose();
        // Both charts subscribed to the same connection, so the delegate is null only if each one
        // unsubscribed when disposed.
        Assert.Null(Ui.Get<Delegate>(connection, "onNewDataProvided"));
    }
}
