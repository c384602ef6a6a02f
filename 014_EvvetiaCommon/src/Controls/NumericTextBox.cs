using System;
using System.Windows.Forms;

namespace Evvetia.Common.Controls
{
    /// <summary>
    /// Accepts only top-row digits, keypad digits and Backspace typed from the keyboard. The check
    /// is made per keystroke.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private bool nonNumberEntered;

        public string Pattern { get; set; }
        public NumericTextBox()
            : base()
        {
            // KeyDown runs before KeyPress for each keystroke, so the flag set in KeyDown decides
            // whether the character is swallowed.
            KeyDown += CatchKeyDown;
            KeyPress += CatchKeyPress;
        }

        /// <summary>
        /// if something other than a number has been entered
        /// we don't want it to show up in the text box, only 
        /// numbers are okay
        /// </summary>
        private void CatchKeyPress(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                // Stops the character from being entered into the control since it is non-numerical.
                e.Handled = true;
            }
        }

        /// <summary>
        /// check the state of the keys being pressed
        /// to see if any invalid keys have been entered - only
        /// numbers and backspace are valid
        /// </summary>
        private void CatchKeyDown(object sender, KeyEventArgs e)
        {
            // Reset on every key so that one rejected key does not block the next.
            nonNumberEntered = false;

            // Determine whether the keystroke is a number from the top of the keyboard.
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                // Determine whether the keystroke is a number from the keypad.
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    // Determine whether the keystroke is backspace.
                    if (e.KeyCode != Keys.Back)
                    {
                        // A non-numerical keystroke was pressed.
                        // Set the flag to true and evaluate in KeyPress event.
                        nonNumberEntered = true;
                    }
                }
            }
            //If shift key was pressed, it's not a number.
            if (Control.ModifierKeys == Keys.Shift)
                nonNumberEntered = true;
        }
        public string NullValue { get; set; }
        public int MaxValue { get; set; }
        #region Additional properties
        /// <summary>
        /// Numeric value
        /// </summary>
        public int Value
        {
            // Empty text reads as 0. Any other non-integer text makes Convert.ToInt32 throw, so
            // IsValid should be checked first.
            get
            {
                if (string.IsNullOrEmpty(Text))
                    return 0;

                return Convert.ToInt32(Text);
            }
            set
            {
                // Zero is written as NullValue, which reads back as 0 when NullValue is null or
                // empty.
                Text = value == 0 ? NullValue : value.ToString();
            }
        }
        public bool IsValid
        {
            get
            {
                int result = 0;
                return Int32.TryParse(this.Text, out result);
            }
        }
        #endregion Additional properties

        /// <summary>
        /// Only positive values are reformatted. With Pattern "000", a Value of 7 becomes "007",
        /// which still reads back as 7.
        /// </summary>
        public void ApplyPattern()
        {
            if (Value > 0)
            {
                Text = Value.ToString(Pattern);
            }
        }

    }
}
