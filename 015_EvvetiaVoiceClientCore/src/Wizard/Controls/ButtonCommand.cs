/*
 * Shows a centred background image that depends on a ButtonState and on whether the mouse is over
 * the panel. SetState paints the "over" image for the state and records it in State. MouseMove
 * switches to the "normal" image for the recorded state, and MouseLeave calls SetState again with
 * State to bring back the "over" image. Recording and Recorded share the same pair of images, so
 * the two states look alike.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using Evvetia.Voice.Client.Core.Properties;
    using System;
    using System.Windows.Forms;

    public class ButtonCommand : System.Windows.Forms.Panel, IButtonCommand
    {
        private System.ComponentModel.IContainer components;

        public ButtonCommand()
        {
            InitializeComponent();
            this.MouseMove += ButtonCommand_MouseMove;
            this.MouseLeave += ButtonCommand_MouseLeave;
        }

        private void ButtonCommand_MouseLeave(object sender, EventArgs e)
        {
            // Re-applies the state already stored, only to repaint it. The state itself does not
            // change.
            SetState(this.State);
        }

        private void ButtonCommand_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every MouseMove event, so the image is reassigned each time the pointer
            // moves inside the panel.
            SwapSate(this.State);
        }

        /// <summary>
        /// Each of the four known states paints its image. Any other value falls to default, which
        /// paints nothing and leaves the current image on screen, but the value is still stored
        /// below.
        /// </summary>
        public void SetState(ButtonState state)
        {
            switch (state)
            {
                case ButtonState.Play:
                    PaintButton(state);
                    break;
                case ButtonState.Recording:
                    PaintButton(state);
                    break;
                case ButtonState.Recorded:
                    PaintButton(state);
                    break;
                case ButtonState.Stop:
                    PaintButton(state);
                    break;
                default:
                    break;
            }

            // Stored after painting, so a later MouseMove or MouseLeave uses this value to choose
            // its image.
            this.State = state;
        }

        /// <summary>
        /// Picks the "over" image: 36 for Play, 34 for Recording and Recorded, and 35 for Stop. An
        /// unknown state changes only the layout.
        /// </summary>
        private void PaintButton(ButtonState state)
        {
            if (state == ButtonState.Play)
            {
                this.BackgroundImage = Resources.button_over_36;
            }

            if (state == ButtonState.Recording)
            {
                this.BackgroundImage = Resources.button_over_34;
            }

            if (state == ButtonState.Recorded)
            {
                this.BackgroundImage = Resources.button_over_34;
            }

            if (state == ButtonState.Stop)
            {
                this.BackgroundImage = Resources.button_over_35;
            }

            this.BackgroundImageLayout = ImageLayout.Center;
        }

        /// <summary>
        /// The counterpart of PaintButton. It uses the "normal" images with the same numbers for
        /// each state.
        /// </summary>
        private void SwapSate(ButtonState state)
        {
            if (state == ButtonState.Play)
            {
                this.BackgroundImage = Resources.button_normal_36;
            }

            if (state == ButtonState.Recording)
            {
                this.BackgroundImage = Resources.button_normal_34;
            }

            if (state == ButtonState.Recorded)
            {
                this.BackgroundImage = Resources.button_normal_34;
            }

            if (state == ButtonState.Stop)
            {
                this.BackgroundImage = Resources.button_normal_35;
            }

            this.BackgroundImageLayout = ImageLayout.Center;
        }

        /// <summary>
        /// The private setter means outside code can change State only through SetState.
        /// </summary>
        public ButtonState State { get; private set; }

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
            components = new System.ComponentModel.Container();
        }
    }
}
