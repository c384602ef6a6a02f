/*
 * Draws a flat, borderless button whose stretched background image follows its colour scheme and
 * its state: normal, hover, pressed or disabled. Setting ColorSchema or changing Enabled redraws
 * the resting image. Mouse enter and mouse down swap in the hover or pressed image, and mouse
 * leave and mouse up restore the resting one.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.Properties;

namespace Evvetia.Common.Controls
{
    public class ColoredButton : Button
    {
        public ColoredButton()
        {
            // Goes through the ColorSchema setter, so the blue resting image is applied as soon as
            // the button is constructed.
            ColorSchema = ButtonColorEnum.Blue;
        }

        public enum ButtonColorEnum
        {
            Blue,
            Green,
            Red,
            Gray,
            Orange,
            /// <summary>
            /// The lowercase names share the values of Blue and Green, so they select exactly the
            /// same images.
            /// </summary>
            blue = Blue,
            green = Green
        }

        private ButtonColorEnum _colorSchema;
        public ButtonColorEnum ColorSchema
        {
            get { return _colorSchema; }
            set
            {
                _colorSchema = value;
                // Redraws at once, so a scheme change shows without waiting for a mouse event.
                BackgroundImageReset();
            }
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Reapplied every time the parent changes, so the flat style, zero border and
            // stretched image hold in whatever container hosts the button.
            FlatAppearance.BorderSize = 0;
            BackgroundImageLayout = ImageLayout.Stretch;
            FlatStyle = FlatStyle.Flat;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            BackgroundImageReset();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            switch (_colorSchema)
            {
                case ButtonColorEnum.Blue: 
                    // A disabled button still gets the disabled image on hover, so the look never
                    // suggests it can be pressed.
                    BackgroundImage = Enabled ? Resources.button_over_31 : Resources.button_dissabled_31; break;
                case ButtonColorEnum.Green: 
                    BackgroundImage = Enabled ? Resources.button_over_32 : Resources.button_dissabled_32; break;
                case ButtonColorEnum.Red: 
                    BackgroundImage = Enabled ? Resources.button_over_33 : Resources.button_dissabled_33;; break;
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackgroundImageReset();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            switch (_colorSchema)
            {
                case ButtonColorEnum.Blue: 
                    BackgroundImage = Enabled ? Resources.button_pressed_31 : Resources.button_dissabled_31; break;
                case ButtonColorEnum.Green: 
                    BackgroundImage = Enabled ? Resources.button_pressed_32 : Resources.button_dissabled_32; break;
                case ButtonColorEnum.Red: 
                    BackgroundImage = Enabled ? Resources.button_pressed_33 : Resources.button_dissabled_33; break;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            BackgroundImageReset();
        }

        private void BackgroundImageReset()
        {
            // Only Blue, Green and Red select an image here; for any other value the current
            // BackgroundImage is left as it is.
            switch (_colorSchema)
            {
                case ButtonColorEnum.Blue:
                    BackgroundImage = Enabled ? Resources.button_normal_31 : Resources.button_dissabled_31; break;
                case ButtonColorEnum.Green:
                    BackgroundImage = Enabled ? Resources.button_normal_32 : Resources.button_dissabled_32; break;
                case ButtonColorEnum.Red:
                    BackgroundImage = Enabled ? Resources.button_normal_33 : Resources.button_dissabled_33; break;
            }
            Invalidate(true);
        }

    }
}
