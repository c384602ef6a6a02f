/*
 * Builds a fixed password prompt whose caption, heading and field label come from abstract
 * members, and whose check is TryToLogin. Clicking OK, or pressing Enter since OK is the
 * AcceptButton, passes the typed text to TryToLogin. A true result sets DialogResult.OK and closes
 * the form. A false result clears the box and leaves the form open. Cancel or Esc close the form
 * with DialogResult.Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    /// <summary>
    /// A password asked in a dialog; the subclass names it and decides whether it is right. The
    /// dialog closes with OK on the right password and stays open on a wrong one.
    /// </summary>
    public abstract class PasswordForm : Form
    {
        /// <summary>
        /// Only stored here, for subclasses to use.
        /// </summary>
        protected readonly IWin32Window _owner;
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };

        protected PasswordForm(IWin32Window owner)
        {
            _owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 120);
            Padding = new Padding(10);
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Docked controls added later are laid out first, so the button row takes the bottom,
            // and the Title2 heading, the field label and the password box stack downward from the
            // top.
            Controls.Add(_password);
            // Title, Title2 and PasswordName are read while the base constructor runs, before the
            // subclass constructor body, so their overrides must not rely on state that body sets.
            Controls.Add(new Label { Text = PasswordName + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(new Label { Text = Title2, Dock = DockStyle.Top, Height = 24, Font = new Font(Font, FontStyle.Bold) });
            Controls.Add(buttons);
            Text = Title;
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                if (TryToLogin(_password.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    _password.Clear();
                }
            };
        }

        public abstract string Title { get; }

        public abstract string Title2 { get; }

        public abstract string PasswordName { get; }

        public abstract bool TryToLogin(string password);
    }
}
