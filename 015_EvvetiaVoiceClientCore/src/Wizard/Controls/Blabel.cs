/*
 * Draws a 2-pixel border in BorderColor around a label, on top of the normal label painting. The
 * border rectangle is taken from the clip rectangle of the first paint that has one, and is then
 * kept for every later paint.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Blabel : System.Windows.Forms.Label
    {
        /// <summary>
        /// Stays empty until the first paint; after that it is fixed, because OnResize below never
        /// updates it.
        /// </summary>
        private Rectangle _rectangle;
        private IContainer components;

        public Blabel()
        {
            this.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //get Papa first
            base.OnPaint(e);
            // Width plus Height is 0 only while the rectangle is still the default empty one, so
            // the first clip rectangle is cached. Later partial repaints cannot shrink the border
            // to a smaller region.
            if (_rectangle.Width + _rectangle.Height == 0)
                _rectangle = e.ClipRectangle;
            // A 2-pixel pen is centred on the rectangle's edge, so about half of the stroke falls
            // outside the rectangle.
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(this.BorderColor), 2), _rectangle);
        }

        protected override void OnResize(System.EventArgs e)
        {
            // do nothing...
        }

        [DisplayName("Border Color")]
        public Color BorderColor { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Blabel";
            this.Size = new Size(169, 28);
            this.ResumeLayout(false);
        }
    }
}
