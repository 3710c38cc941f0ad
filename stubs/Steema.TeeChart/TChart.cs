// Plain stand-in for the TeeChart charting library (Steema.TeeChart), which no package registry
// here serves. It holds only the types and members the program's chart views call: it keeps the
// series' points and the axis ranges, and paints the back-wall image and each visible series as a
// line, a series without a colour of its own in a palette colour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
    /// <summary>
    /// Holds chart settings and series points, but paints only a background and one line per
    /// visible series, scaled to the whole control.
    /// </summary>
    public enum LegendAlignments { Left, Right, Top, Bottom }

    public enum PanelMarginUnits { Percent, Pixels }

    public class TChart : Control
    {
        private static readonly Color[] Palette = { Color.Red, Color.Green, Color.Gold, Color.Blue, Color.Gray, Color.Fuchsia, Color.Teal, Color.Navy, Color.Maroon, Color.Lime };

        public Aspect Aspect = new Aspect();
        public Header Header = new Header();
        public Legend Legend = new Legend();
        public TeePanel Panel = new TeePanel();
        public Walls Walls = new Walls();
        public Zoom Zoom = new Zoom();
        public Axes Axes = new Axes();
        public SeriesCollection Series;

        public TChart()
        {
            Series = new SeriesCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// No axes, labels, grid, header or legend are drawn here, while TeeChart draws them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = ClientRectangle;
            if (area.Width < 2 || area.Height < 2)
            {
                return;
            }
            if (Walls.Back.Image != null)
            {
                // The image is stretched over the whole control and Wall.ImageMode is ignored,
                // unlike TeeChart, which honours ImageMode.
                e.Graphics.DrawImage(Walls.Back.Image, area);
            }
            else
            {
                e.Graphics.Clear(Panel.Gradient.StartColor.IsEmpty ? BackColor : Panel.Gradient.StartColor);
            }
            // X always spans all visible series, and any range set on the bottom or top axis is
            // ignored, unlike TeeChart, which honours a fixed horizontal axis range.
            double minX = double.MaxValue, maxX = double.MinValue;
            foreach (Series s in Series)
            {
                if (s.Visible && s.Count > 0)
                {
                    minX = Math.Min(minX, s.MinXValue());
                    maxX = Math.Max(maxX, s.MaxXValue());
                }
            }
            if (maxX <= minX)
            {
                return;
            }
            e.Graphics.SmoothingMode = Aspect.SmoothingMode;
            for (int i = 0; i < Series.Count; i++)
            {
                Series s = Series[i];
                if (!s.Visible || s.Count < 2)
                {
                    continue;
                }
                Axis axis = s.GetVertAxis;
                // On an automatic axis each series scales to its own Y range, not to the range
                // shared by all series on that axis as in TeeChart.
                double minY = axis.Automatic ? s.YValues.Min() : axis.Minimum;
                double maxY = axis.Automatic ? s.YValues.Max() : axis.Maximum;
                if (maxY <= minY)
                {
                    maxY = minY + 1;
                }
                float top = (float)(area.Height * axis.StartPosition / 100.0);
                float height = (float)(area.Height * (axis.EndPosition - axis.StartPosition) / 100.0);
                PointF[] points = new PointF[s.Count];
                for (int p = 0; p < s.Count; p++)
                {
                    points[p] = new PointF((float)((s.XValues[p] - minX) / (maxX - minX) * (area.Width - 1)),
                        top + height - (float)((s.YValues[p] - minY) / (maxY - minY) * height));
                }
                BaseLine line = s as BaseLine;
                using (Pen pen = new Pen(s.Color.IsEmpty ? Palette[i % Palette.Length] : s.Color, line != null ? line.LinePen.Width : 1))
                {
                    if (line != null)
                    {
                        pen.DashStyle = line.LinePen.Style;
                    }
                    e.Graphics.DrawLines(pen, points);
                }
            }
        }
    }

    public class Aspect
    {
        public SmoothingMode SmoothingMode;
        public TextRenderingHint TextRenderingHint;
        public bool View3D = true;
        public double ZOffset;
    }

    public class Header
    {
        public string[] Lines = new string[0];
    }

    public class Legend
    {
        public LegendAlignments Alignment = LegendAlignments.Right;
        public int Bottom, Left, Right, Top, TextSymbolGap;
        public bool CustomPosition;
        public ChartBrush Brush = new ChartBrush();
        public ChartPen DividingLines = new ChartPen();
        public ChartPen Pen = new ChartPen();
        public Shadow Shadow = new Shadow();
        public Gradient Gradient = new Gradient();
    }

    public class Shadow
    {
        public ChartBrush Brush = new ChartBrush();
    }

    public class TeePanel
    {
        public double MarginBottom, MarginLeft, MarginRight, MarginTop;
        public PanelMarginUnits MarginUnits = PanelMarginUnits.Percent;
        public Gradient Gradient = new Gradient();
    }

    public class Walls
    {
        public Wall Back = new Wall();
    }

    public class Wall
    {
        public Gradient Gradient = new Gradient();
        public ImageMode ImageMode;
        public Image Image;
    }

    public class Zoom
    {
        public bool Animated;
    }

    public class Axes
    {
        public Axis Left = new Axis();
        public Axis Top = new Axis();
        public Axis Right = new Axis();
        public Axis Bottom = new Axis();
        public List<Axis> Custom = new List<Axis>();

        public Axes()
        {
            Top.Horizontal = true;
            Bottom.Horizontal = true;
        }

        public int Count
        {
            get { return 4 + Custom.Count; }
        }

        public Axis this[int index]
        {
            get
            {
                Axis[] standard = { Left, Top, Right, Bottom };
                return index < 4 ? standard[index] : Custom[index - 4];
            }
        }
    }

    public class Axis
    {
        public AxisLabels Labels = new AxisLabels();
        public AxisTitle Title = new AxisTitle();
        public ChartPen Grid = new ChartPen();
        public bool Horizontal, Automatic = true, AutomaticMaximum = true, Visible = true;
        public int MaximumOffset, MinimumOffset;
        public double Increment, Minimum, Maximum, StartPosition, EndPosition = 100, RelativePosition;

        public void SetMinMax(double min, double max)
        {
            Minimum = min;
            Maximum = max;
            Automatic = false;
            AutomaticMaximum = false;
        }
    }

    public class AxisLabels
    {
        public ChartFont Font = new ChartFont();
    }

    public class AxisTitle
    {
        public string Text = string.Empty;
        public Color Color;
        public ChartFont Font = new ChartFont();
        public int Angle;
        public bool Visible = true;
    }

    public class SeriesCollection : List<Series>
    {
        private readonly TChart chart;

        public SeriesCollection(TChart chart)
        {
            this.chart = chart;
        }

        public new void Add(Series series)
        {
            series.Chart = chart;
            base.Add(series);
        }
    }
}

namespace Steema.TeeChart.Styles
{
    public enum VerticalAxis { Left, Right, Both }

    public class Series
    {
        public List<double> XValues = new List<double>();
        public List<double> YValues = new List<double>();
        public bool Visible = true, ShowInLegend = true;
        public string Title = string.Empty;
        public Color Color;
        public VerticalAxis VertAxis = VerticalAxis.Left;
        public Axis CustomVertAxis;
        internal TChart Chart;

        public int Count
        {
            get { return XValues.Count; }
        }

        /// <summary>The axis the series is drawn on: its custom axis, else the chart's left or right one.</summary>
        public Axis GetVertAxis
        {
            get { return CustomVertAxis ?? (VertAxis == VerticalAxis.Right ? Chart.Axes.Right : Chart.Axes.Left); }
        }

        public void Add(double x, double y)
        {
            XValues.Add(x);
            YValues.Add(y);
        }

        public void Add(DateTime x, double y)
        {
            Add(x.ToOADate(), y);
        }

        public void Clear()
        {
            XValues.Clear();
            YValues.Clear();
        }

        public double MinXValue()
        {
            return Count == 0 ? 0 : XValues.Min();
        }

        public double MaxXValue()
        {
            return Count == 0 ? 0 : XValues.Max();
        }
    }

    public class BaseLine : Series
    {
        public ChartPen LinePen = new ChartPen();
    }

    public class FastLine : BaseLine
    {
        public bool DrawAllPoints = true, Stairs;
    }
}

namespace Steema.TeeChart.Drawing
{
    public enum ImageMode { Normal, Stretch, Tile, Center }

    public class ChartFont
    {
        public string Name = "Arial";
        public int Size = 8;
        public Color Color = Color.Black;
    }

    public class Gradient
    {
        public bool Visible;
        public Color StartColor, EndColor, MiddleColor;
    }

    public class ChartPen
    {
        public Color Color = Color.Black;
        public int Width = 1;
        public DashStyle Style = DashStyle.Solid;
        public bool Visible = true;
    }

    public class ChartBrush
    {
        public Gradient Gradient = new Gradient();
        public bool Solid = true;
        public Color Color;
    }
}

namespace Steema.TeeChart.Tools
{
    // The views import this namespace but call none of its tools.
    internal static class ToolsNamespace
    {
    }
}
