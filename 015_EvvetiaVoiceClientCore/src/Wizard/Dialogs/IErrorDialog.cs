/*
 * A dialog that shows one error text through Message.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public interface IErrorDialog
    {
        void Message(string text);
    }
}
