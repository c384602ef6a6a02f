/*
 * Shows each crypto provider message in a modal message box with an OK button, and picks the icon
 * from the message level.
 */
using System.Windows.Forms;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.WinForm.UI.MessageWinForms
{
    /// <summary>
    /// Сообщения криптопровайдера в окне сообщения
    /// </summary>
    public class CspMessageWinForms : ICspMessage
    {
        public void Message(string message, CheckCspMessageLevel icon, int containerHash)
        {
            // Blocks until the user closes the box; the caption stays the same whatever the
            // message.
            MessageBox.Show(message, "Проверка токена члена ГЭК", MessageBoxButtons.OK, ToIcon(icon));
        }

        private static MessageBoxIcon ToIcon(CheckCspMessageLevel level)
        {
            switch (level)
            {
                case CheckCspMessageLevel.Error:
                    return MessageBoxIcon.Error;
                case CheckCspMessageLevel.Warning:
                    return MessageBoxIcon.Warning;
                // Any level other than Error or Warning shows the information icon.
                default:
                    return MessageBoxIcon.Information;
            }
        }
    }
}
