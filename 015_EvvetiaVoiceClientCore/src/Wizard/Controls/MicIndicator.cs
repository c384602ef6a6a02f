/*
 * Draws a microphone whose fill rises with the input level. A base image picked by ColorSchema is
 * centred first. A background mic bitmap is then drawn over it, clipped so that only its lower
 * part shows, and the visible height grows with the square root of Value.Level. Assigning a
 * different Value object invalidates the control, so the next paint uses the new level. In the
 * designer, the custom drawing is skipped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Properties;
using VoiceApi;
using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public class MicIndicator : Control
    {
        /// <summary>
        /// The last level event, or null, in which case nothing of the overlay is shown.
        /// </summary>
        private LevelUpdatedEventArgs _value;

        public MicIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            micSize = Properties.Resources.mic_07_background.Size;
            micBitmap = Properties.Resources.mic_07_background;

            this.DoubleBuffered = true;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            DoubleBuffered = true;
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                base.OnPaint(e);
                return;
            }

            var z = ColorSchema == ColorSchemaEnum.White ? Properties.Resources.mic_07 : Properties.Resources.mic_10;
            // The same one-pixel right shift is used for the overlay position, so the two images
            // line up.
            var point = new Point((Width - z.Width) / 2 + 1, (Height - z.Height) / 2);
            e.Graphics.DrawImage(z, new Rectangle(point, z.Size));

            var p = new Point((this.ClientRectangle.Width - micSize.Width) / 2 + 1, (this.ClientRectangle.Height - micSize.Height) / 2);
            // The rows hidden from the top are the height minus height × sqrt(level + 0.02). For a
            // 40 px image and Level 0.23: sqrt(0.25) = 0.5, so top = 20 and the lower half shows.
            // A null value or a level of 0 or below gives top = 40, so nothing shows. Level 1
            // gives a negative top, so the whole image shows.
            int top = (int)(micSize.Height - micSize.Height * (_value != null && _value.Level > 0 ? Math.Sqrt(_value.Level + 0.02f) : 0d));
            // The clip starts top rows below the image's top edge and runs past its bottom, so
            // only the lower part of the bitmap drawn next is visible.
            e.Graphics.SetClip(new Rectangle(p.X, p.Y + top, micSize.Width, micSize.Height));
            e.Graphics.DrawImage(micBitmap, new Rectangle(p.X, p.Y, micSize.Width, micSize.Height));
            e.Graphics.ResetClip();
            base.OnPaint(e);
        }

        public LevelUpdatedEventArgs Value
        {
            get { return _value; }
            set
            {
                // The comparison is by reference: assigning the same instance again, even with a
                // changed level inside it, does not repaint.
                if (_value == value)
                {
                    return;
                }
                _value = value;
                Invalidate(true);
            }
        }

        public ColorSchemaEnum ColorSchema { get; set; }

        public enum ColorSchemaEnum
        {
            White,
            Black
        }

        readonly Size micSize;
        readonly Bitmap micBitmap;
    }
}
