/*
 * Draws a round lamp that fills the control. When off it is dim grey; when on it uses one of four
 * colours, picked by the index that SetColor stores. Both setters store their value and invalidate
 * the control, so OnPaint draws the new state.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A round lamp: SetOn switches it on or off, SetColor picks its colour.
/// </summary>
public sealed class IndicatorLamp : Control
{
    private static readonly Color[] Colors = { Color.Red, Color.LimeGreen, Color.Yellow, Color.DodgerBlue };
    private bool isOn;
    private int colorIndex;

    public IndicatorLamp()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
    }

    public void SetOn(bool on)
    {
        isOn = on;
        Invalidate();
    }

    public void SetColor(int color)
    {
        colorIndex = color;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // The modulo wraps the stored index, so SetColor(5) gives 5 % 4 = 1, which is LimeGreen.
        Color color = isOn ? Colors[colorIndex % Colors.Length] : Color.DimGray;
        using (SolidBrush brush = new SolidBrush(color))
        {
            // Width - 1 and Height - 1 keep the right and bottom edges of the ellipse inside the
            // client area.
            e.Graphics.FillEllipse(brush, 0, 0, Width - 1, Height - 1);
        }
    }
}
