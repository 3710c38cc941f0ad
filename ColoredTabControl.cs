/*
 * Tab control that paints its tab headers itself, using each page's BackColor and ForeColor, and
 * lets subscribers cancel a tab change. When no colour is set, BackColor falls back to the
 * parent's colour, and the control repaints when either colour or the selection changes. OnPaint
 * clears the control, fills the selected page area, then draws each header, rotating the text for
 * left or right alignment. WndProc catches the reflected notice of a pending selection change,
 * finds the tab under the cursor and raises tabSelecting with the current and target pages. It
 * cancels the change when a handler sets Handled or the target page is disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal sealed class ColoredTabControl : TabControl {
    #region Fiels
    /// <summary>
    /// Mirrors the native NMHDR layout read from the message's LParam; field order and types must
    /// match it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct NmHdr {
        public IntPtr Hwnd;
        public UIntPtr IdFrom;
        public int Code;
        public override string ToString() {
            return String.Format("{0} {1} {2}", Hwnd, IdFrom, Code);
        }
    }
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Multicast delegate that is changed only through AddTabSelecting and RemoveTabSelecting.
    /// </summary>
    private TabSelectingHandler tabSelecting;

    /// <summary>
    /// Color.Empty means no own colour is set and the getter falls back to the parent's colour.
    /// </summary>
    private Color backcolor = Color.Empty;
    #endregion

    public ColoredTabControl() {
        
    }

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
    }

    [Browsable(true), Description("The background color used to display text and graphics in a control.")]
    public override Color BackColor {
        get {
            if (backcolor.Equals(Color.Empty)) {
                if (this.Parent == null) {
                    return Control.DefaultBackColor;
                } else {
                    return this.Parent.BackColor;
                }
            } else {
                return backcolor;
            }
        }
        set {
            // Setting the current value again causes no repaint and raises no change event.
            if (backcolor.Equals(value)) {
                return;
            }
            backcolor = value;
            this.Invalidate();
            this.OnBackColorChanged(EventArgs.Empty);
        }
    }

    public bool HasCustomBackColor() {
        return !this.backcolor.Equals(Color.Empty);
    }

    /// <summary>
    /// Goes back to following the parent's colour.
    /// </summary>
    public override void ResetBackColor() {
        this.backcolor = Color.Empty;
        this.Invalidate();
    }

    /// <summary>
    /// Repaints because the BackColor getter may read the parent's colour.
    /// </summary>
    protected override void OnParentBackColorChanged(EventArgs e) {
        base.OnParentBackColorChanged(e);
        this.Invalidate();
    }

    /// <summary>
    /// Repaints so that the new selected tab gets the inset border.
    /// </summary>
    protected override void OnSelectedIndexChanged(EventArgs e) {
        base.OnSelectedIndexChanged(e);
        this.Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        e.Graphics.Clear(this.BackColor);
        Rectangle rc = this.ClientRectangle;
        if (this.TabCount > 0) { 
            rc = this.SelectedTab.Bounds;
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            Font font = new Font(this.Font.FontFamily, 24.0F, FontStyle.Regular, GraphicsUnit.Pixel);
            ControlPaint.DrawStringDisabled(e.Graphics, "", font, this.BackColor, rc, stringFormat);
            font.Dispose();
            // Grows the selected page rectangle by 3 pixels on each side before filling it and
            // drawing its border.
            rc.Inflate(3, 3);
            TabPage tp = this.TabPages[this.SelectedIndex];
            SolidBrush brush = new SolidBrush(tp.BackColor);
            e.Graphics.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(e.Graphics, rc, brush.Color, ButtonBorderStyle.Outset);
            // One brush is reused for every tab by changing its colour: first the header fill,
            // then the text.
            for (int i = 0; i <= this.TabCount - 1; i++) {
                tp = this.TabPages[i];
                rc = this.GetTabRect(i);
                ButtonBorderStyle bs = ButtonBorderStyle.Outset;
                if (i == this.SelectedIndex) {
                    bs = ButtonBorderStyle.Inset;
                }
                brush.Color = tp.BackColor;
                e.Graphics.FillRectangle(brush, rc);
                ControlPaint.DrawBorder(e.Graphics, rc, brush.Color, bs);
                brush.Color=tp.ForeColor;
                if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right) {
                    float rotateAngle = 90;
                    if (this.Alignment == TabAlignment.Left) {
                        // Left-aligned tabs turn text by 270 degrees, right-aligned tabs by 90.
                        rotateAngle =  rotateAngle + 180;
                    }
                    PointF cp = new PointF(rc.Left + (rc.Width >> 1),
                        rc.Top + (rc.Height >> 1));
                    e.Graphics.TranslateTransform(cp.X, cp.Y);
                    e.Graphics.RotateTransform(rotateAngle);
                    // Swaps width and height around the new origin. A 20 by 80 tab becomes the
                    // rectangle (-40, -10, 80, 20), centred on the tab so the text runs along it.
                    rc = new Rectangle(-(rc.Height >> 1), -(rc.Width >> 1),
                        rc.Height, rc.Width);
                }
                if (tp.Enabled) {
                    e.Graphics.DrawString(tp.Text, this.Font, brush,
                        rc, stringFormat);
                } else {
                    ControlPaint.DrawStringDisabled(e.Graphics, tp.Text, this.Font,
                        tp.BackColor, rc, stringFormat);
                }
                // Clears the rotation so that the next tab is drawn unrotated.
                e.Graphics.ResetTransform();
            }
            brush.Dispose();
            stringFormat.Dispose();
        }
    }

    /// <summary>
    /// A lock-free add: the swap is retried until no other thread has changed tabSelecting in between.
    /// </summary>
    public void AddTabSelecting(TabSelectingHandler tabHandler) {
        TabSelectingHandler handler = tabSelecting;
        TabSelectingHandler wertAlt;
        do {
            wertAlt = handler;
            TabSelectingHandler wertNeu = (TabSelectingHandler)Delegate.Combine(wertAlt, tabHandler);
            // CompareExchange returns the value it found; if another thread changed the field, the
            // loop combines again from that newer value.
            handler = System.Threading.Interlocked.CompareExchange<TabSelectingHandler>(ref tabSelecting, wertNeu, wertAlt);
        } while (handler != wertAlt);
    }

    public void RemoveTabSelecting(TabSelectingHandler tabHandler) {
        TabSelectingHandler handler = tabSelecting;
        TabSelectingHandler wertAlt;
        do {
            wertAlt = handler;
            TabSelectingHandler wertNeu = (TabSelectingHandler)Delegate.Remove(wertAlt, tabHandler);
            handler = System.Threading.Interlocked.CompareExchange<TabSelectingHandler>(ref tabSelecting, wertNeu, wertAlt);
        } while (handler != wertAlt);
    }

    protected override void WndProc(ref Message m) {
        if (m.Msg == 0x204e) { //WM_REFLECT_NOTIFY
            NmHdr nmhdr = (NmHdr)Marshal.PtrToStructure(m.LParam, typeof(NmHdr));
            if (nmhdr.Code == -552) { //TCN_SELCHANGING
                // The target tab is found from the cursor position; when the cursor is over no
                // tab, curTp is null and the change goes ahead without raising tabSelecting.
                TabPage curTp=GetTabPage(this.PointToClient(Cursor.Position));
                if (curTp != null) {
                    TabPagePairEventArgs e = new TabPagePairEventArgs(this.SelectedTab, curTp);
                    if (this.tabSelecting != null) {
                        this.tabSelecting(this, e);
                    }
                    if (e.Handled || !curTp.Enabled) {
                        // A nonzero result to this notification cancels the selection change.
                        m.Result = new IntPtr(1);
                        return;
                    }
                }
            }
        }
        base.WndProc(ref m);
    }

    /// <summary>
    /// Returns null when the point lies outside every tab header.
    /// </summary>
    private TabPage GetTabPage(Point pt) {
        for (int i = 0; i <= this.TabCount - 1; i++) {
            if (this.GetTabRect(i).Contains(pt.X, pt.Y)) {
                return this.TabPages[i];
            }
        }
        return null;
    }
}
