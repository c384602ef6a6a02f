// Stand-in for the MACTrackBar slider control (XComponent.SliderBar, not served by any registry
// here): a horizontal slider drawn as a line and a tracker, set with the mouse or the arrow keys.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XComponent.SliderBar
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    public class MACTrackBar : Control
    {
        private int _value;

        public MACTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public event ValueChangedHandler ValueChanged;

        /// <summary>
        /// BorderColor, TickColor, TrackerBackLineColor, IndentHeight, TickHeight and both tick
        /// styles are only stored and never drawn, unlike the real slider, which paints its ticks
        /// and border.
        /// </summary>
        public Color BorderColor { get; set; }
        public Color TickColor { get; set; }
        public Color TrackerBackLineColor { get; set; }
        public Color TrackerColor { get; set; } = Color.SteelBlue;
        public Color TrackLineColor { get; set; } = Color.Gray;
        public int IndentHeight { get; set; }
        public int IndentWidth { get; set; }
        public int TickHeight { get; set; }
        public int TrackLineHeight { get; set; } = 3;
        public Size TrackerSize { get; set; } = new Size(3, 20);
        public TickStyle TextTickStyle { get; set; }
        public TickStyle TickStyle { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int LargeChange { get; set; } = 1;
        public decimal TickFrequency { get; set; }

        public int Value
        {
            get => _value;
            set
            {
                var clamped = Math.Max(Minimum, Math.Min(Maximum, value));
                if (clamped == _value)
                    return;
                _value = clamped;
                Invalidate();
                ValueChanged?.Invoke(this, _value);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var width = ClientSize.Width - 2 * IndentWidth - TrackerSize.Width;
            var y = ClientSize.Height / 2;
            using (var line = new SolidBrush(TrackLineColor))
                e.Graphics.FillRectangle(line, IndentWidth, y - TrackLineHeight / 2, Math.Max(0, width + TrackerSize.Width), TrackLineHeight);
            var range = Maximum - Minimum;
            var x = IndentWidth + (range == 0 ? 0 : (Value - Minimum) * width / range);
            using (var tracker = new SolidBrush(TrackerColor))
                e.Graphics.FillRectangle(tracker, x, y - TrackerSize.Height / 2, TrackerSize.Width, TrackerSize.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetFromPosition(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                SetFromPosition(e.X);
        }

        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Left)
                Value -= LargeChange;
            else if (e.KeyCode == Keys.Right)
                Value += LargeChange;
        }

        private void SetFromPosition(int x)
        {
            var width = Math.Max(1, ClientSize.Width - 2 * IndentWidth - TrackerSize.Width);
            Value = Minimum + (Maximum - Minimum) * Math.Max(0, Math.Min(width, x - IndentWidth)) / width;
        }
    }
}

namespace MACTrackBarLib
{
    /// <summary>
    /// The namespace of the control's library, which the station names in its usings.
    /// </summary>
    public static class Library
    {
    }
}
