/*
 * Double-buffered panel that works as a single record/stop/play button. Its background image is
 * chosen from the current command and the mouse state. Entering the panel or pressing the mouse
 * shows the "over" image. Leaving, releasing, enabling/disabling and changing the command show the
 * "normal" image. Paused has only an "over" image, and none in the reset path.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using Evvetia.Voice.Client.Core.Properties;
    using System;
    using System.Windows.Forms;

    public class ButtonCommandPanel : Panel
    {
        private ButtonCommandEnum _buttonCommand;

        public ButtonCommandPanel()
        {
            // Painting everything in WM_PAINT through a double buffer, and redrawing on resize,
            // keeps the image from flickering when it is swapped.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            // Going through the property calls BackgroundImageReset, so the control has the Record
            // image from the start.
            this.ButtonCommand = ButtonCommandEnum.Record;
        }

        public ButtonCommandEnum ButtonCommand
        {
            get { return _buttonCommand; }
            // Every assignment repaints at once, even when the value is the same as before.
            set
            {
                _buttonCommand = value;
                BackgroundImageReset();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Only the image is reset here. The panel keeps the same image whether it is enabled
            // or disabled.
            BackgroundImageReset();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BackgroundImageOver();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            BackgroundImageOver();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackgroundImageReset();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            BackgroundImageReset();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// RecordStop and Stop share image 35. Paused matches no case, so while Paused a reset
        /// leaves whatever image was last shown.
        /// </summary>
        private void BackgroundImageReset()
        {
            switch (_buttonCommand)
            {
                case ButtonCommandEnum.Record:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_normal_34;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                case ButtonCommandEnum.RecordStop:
                case ButtonCommandEnum.Stop:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_normal_35;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                case ButtonCommandEnum.Play:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_normal_36;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
            }
        }

        /// <summary>
        /// Paused is the only command with its own pause image, and that image is used only here.
        /// </summary>
        private void BackgroundImageOver()
        {
            switch (_buttonCommand)
            {
                case ButtonCommandEnum.Record:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_over_34;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                case ButtonCommandEnum.RecordStop:
                case ButtonCommandEnum.Stop:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_over_35;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                case ButtonCommandEnum.Play:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.button_over_36;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
                case ButtonCommandEnum.Paused:
#pragma warning disable CS0618 // Type or member is obsolete
                    BackgroundImage = Resources.control_pause_24;
#pragma warning restore CS0618 // Type or member is obsolete
                    break;
            }
        }

        /// <summary>
        /// Shows the "over" image without any mouse input, for example after the command has
        /// changed.
        /// </summary>
        public void UpdateStatusCommand()
        {
            BackgroundImageOver();
        }

        /// <summary>
        /// Goes through OnMouseUp, which resets the image to "normal" and also raises the MouseUp
        /// event with null arguments.
        /// </summary>
        public void UpdateButton()
        {
            OnMouseUp(null);
        }

        public enum ButtonCommandEnum
        {
            Record,
            RecordStop,
            Play,
            Stop,
            Paused
        }
    }
}
