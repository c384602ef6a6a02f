/*
 * Returns a MessageWindow as IMessageError, passing on the enable flag, which is true by default.
 */
using Evvetia.Voice.Client.Core.Wizard.Dialogs;

namespace Evvetia.Voice.Client.Core.Services
{
    public static class DialogManager
    {
        public static IMessageError CreateMessageError(bool enable = true)
        {
            return new MessageWindow(enable);
        }
    }
}
