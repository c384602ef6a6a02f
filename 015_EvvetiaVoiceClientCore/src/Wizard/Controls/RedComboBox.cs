/*
 * A ComboBox that draws a border over itself after each native paint. Its color and style
 * properties invalidate the control when set, so the border repaints with the new values.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public class RedComboBox : ComboBox
    {
        private const int WM_PAINT = 0xF;
        private Color _borderColor = Color.Black;
        private ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;

        protected override void WndProc(ref Message m)
        {
            // The base paints first, so the border drawn afterwards stays on top of the native
            // drawing.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                Graphics g = Graphics.FromHwnd(this.Handle);
                // Covers the whole control from its origin, so the border follows the outer edge.
                Rectangle borderRectangle = new Rectangle(0, 0, this.Width, this.Height);
                ControlPaint.DrawBorder(g, borderRectangle, _borderColor, _borderStyle);
            }
        }
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                // Forces a repaint, which runs WM_PAINT again and redraws the border in the new
                // color.
                this.Invalidate();
            }
        }
        [Category("Appearance")]
        public ButtonBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                this.Invalidate();
            }
        }
    }
}
