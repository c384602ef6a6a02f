/*
 * Three outcomes: Success (0), Error (1) and None (2).
 */
namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public enum SuccessState
    {
        Success,
        Error,
        None
    }
}
