/*
 * Paints a panel's background as a top-to-bottom gradient between the two colours that
 * SetBackgroundColors stores. Until both colours are set, only the normal background is drawn.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Base of the panels: paints its background as a vertical gradient.
/// </summary>
public class PanelBase : UserControl
{
    private Color startColor = Color.Empty;
    private Color endColor = Color.Empty;

    public void SetBackgroundColors(Color start, Color end)
    {
        startColor = start;
        endColor = end;
        // Invalidating makes the new colours show at once instead of at the next repaint.
        Invalidate();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        // Skipped at zero width or height, because LinearGradientBrush throws on an empty
        // rectangle.
        if (!startColor.IsEmpty && !endColor.IsEmpty && Width > 0 && Height > 0)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, startColor, endColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
