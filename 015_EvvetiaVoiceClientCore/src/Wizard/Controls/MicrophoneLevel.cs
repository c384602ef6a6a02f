/*
 * A horizontal segmented level meter. Value is treated as a 0..1 fraction of the width. Setting
 * Value draws at once through CreateGraphics, and OnPaint uses the same Draw routine, so both
 * paths look identical. Segments are 4 px wide on a 6 px pitch. Segments above the level are grey;
 * lit segments past about 0.78 of the width are red and the rest green, each with a brighter inner
 * strip.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    internal class MicrophoneLevel : Control
    {
        private float _value;
        public float Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // Draws straight onto the control on the calling thread instead of invalidating,
                // so the change shows without waiting for a paint cycle.
                Redraw();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
            base.OnPaint(e);
        }

        public void Redraw()
        {
            using (var graphics = CreateGraphics())
            {
                Draw(graphics);
            }
        }

        private void Draw(Graphics graphics)
        {
            var colorGreen = Color.FromArgb(0, 150, 0);
            var colorGreenActive = Color.FromArgb(0, 180, 0);
            var colorRed = Color.FromArgb(180, 0, 0);
            var colorRedActive = Color.FromArgb(210, 0, 0);
            var colorNotCurrent = Color.FromArgb(220, 220, 220);
            // The red threshold, 200/255 ≈ 0.784 of the meter's width.
            float min = 200f / 255f;
            // The +2 lets a last segment fit, because it needs only 4 px, not a full 6. A width of
            // 100 gives 102/6 = 17 segments, and the last one ends at 16×6+4 = 100.
            int count = (Width + 2) / 6;

            for (int j = 0; j < count; j++)
            {
                // The start of the segment as a fraction of the meter. With 17 segments, j = 14
                // gives 0.82, which is past min, so that segment is red once Value reaches 0.82.
                float cur = (float)j / (float)count;

                var rect1 = new Rectangle(j * 6, 0, 4, Height);
                // The inner strip is inset one pixel on each side and drawn over rect1 in the
                // brighter shade.
                var rect2 = new Rectangle(j * 6 + 1, 1, 2, Height - 2);

                // Segment 0 has cur 0, so it is lit for any non-negative Value; a negative Value
                // greys every segment.
                if (cur > _value)
                {
                    using (var brush = new SolidBrush(colorNotCurrent)) graphics.FillRectangle(brush, rect1);
                }
                else if (cur > min)
                {
                    using (var brush = new SolidBrush(colorRed)) graphics.FillRectangle(brush, rect1);
                    using (var brushActive = new SolidBrush(colorRedActive)) graphics.FillRectangle(brushActive, rect2);
                }
                else
                {
                    using (var brush = new SolidBrush(colorGreen)) graphics.FillRectangle(brush, rect1);
                    using (var brushActive = new SolidBrush(colorGreenActive)) graphics.FillRectangle(brushActive, rect2);
                }
            }
        }
    }
}
