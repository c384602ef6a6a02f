/*
 * Runs the token log-in as a modal WinForms dialog built in code. ShowDialog fills the nested form
 * with containers from the crypto service, then loops, checking the chosen container and PIN with
 * the token service after each OK. A denied check writes its message into the form and shows the
 * form again. Success loads the container into the crypto service, and LogInResult carries the
 * final state back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// Итог входа на токен
    /// </summary>
    public class LogInResult
    {
        public CheckTokenState State { get; set; }
    }

    /// <summary>
    /// The token log-in: the member's container chosen and its PIN typed, then the token check. A
    /// token that passes is left loaded, with its PIN, in the shared crypto service; a cancelled
    /// dialog gives CheckContainerFail.
    /// </summary>
    public class LogInFormService
    {
        private readonly ICryptoService _cryptoService;
        private readonly ICheckTokenService _checkTokenService;

        public LogInFormService(ICryptoService cryptoService, ICheckTokenService checkTokenService)
        {
            _cryptoService = cryptoService;
            _checkTokenService = checkTokenService;
        }

        /// <summary>
        /// lockContainer - only the container already loaded can be chosen
        /// </summary>
        public LogInResult ShowDialog(bool lockContainer, IntPtr owner)
        {
            // When lockContainer is set but nothing is loaded, the lock has no effect and every
            // container is offered.
            var containers = lockContainer && _cryptoService.IsContainerLoaded
                ? new[] { _cryptoService.GetContainer }
                : _cryptoService.GetContainerNames().ToArray();
            using (var form = new LogInForm(containers, _cryptoService.GetContainer))
            {
                // A zero owner shows the dialog with no parent; Control.FromHandle also gives null
                // for a handle that belongs to no WinForms control.
                while (form.ShowDialog(owner == IntPtr.Zero ? null : Control.FromHandle(owner)) == DialogResult.OK)
                {
                    // The callback ignores the level: each message goes into the form's message
                    // label and clears the PIN.
                    var state = _checkTokenService.Check(form.Container, form.Pin, (level, message) => form.ShowMessage(message));
                    if (state == CheckTokenState.Ok)
                    {
                        // The container is loaded only after the check passes, so a failed attempt
                        // leaves the service's previous container in place.
                        _cryptoService.LoadContainer(form.Container, form.Pin);
                        return new LogInResult { State = CheckTokenState.CheckTokenSuccessfully };
                    }
                    // Denied repeats the dialog; every other state ends it and is returned
                    // unchanged.
                    if (state != CheckTokenState.Denied)
                        return new LogInResult { State = state };
                }
                return new LogInResult { State = CheckTokenState.CheckContainerFail };
            }
        }

        private class LogInForm : Form
        {
            private readonly ComboBox _containers = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            private readonly TextBox _pin = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
            private readonly Label _message = new Label { Dock = DockStyle.Fill, ForeColor = Color.DarkRed };

            public LogInForm(ICspProvider[] containers, ICspProvider selected)
            {
                Text = "Вход на токен члена ГЭК";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = false;
                ClientSize = new Size(420, 200);
                Padding = new Padding(10);
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "Войти", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                // Docked controls are laid out from the last one added back to the first. The
                // buttons therefore take the bottom, and the container label, list, PIN label and
                // PIN stack from the top. The message label, added first, fills the space that is
                // left.
                Controls.Add(_message);
                Controls.Add(_pin);
                Controls.Add(new Label { Text = "Пароль (ПИН-код):", Dock = DockStyle.Top, Height = 20 });
                Controls.Add(_containers);
                Controls.Add(new Label { Text = "Контейнер:", Dock = DockStyle.Top, Height = 20 });
                Controls.Add(buttons);
                AcceptButton = ok;
                CancelButton = cancel;
                _containers.DisplayMember = nameof(ICspProvider.Container);
                _containers.Items.AddRange(containers.Cast<object>().ToArray());
                // Preselects the list entry whose Container name matches the loaded one, else the
                // first entry; with an empty list nothing is selected.
                _containers.SelectedItem = containers.FirstOrDefault(x => x.Container == selected?.Container) ?? containers.FirstOrDefault();
                // With no containers only cancel is possible, and ShowDialog turns that into
                // CheckContainerFail.
                ok.Enabled = containers.Any();
            }

            public ICspProvider Container => (ICspProvider)_containers.SelectedItem;

            public string Pin => _pin.Text;

            public void ShowMessage(string message)
            {
                _message.Text = message;
                _pin.Clear();
            }
        }
    }
}
