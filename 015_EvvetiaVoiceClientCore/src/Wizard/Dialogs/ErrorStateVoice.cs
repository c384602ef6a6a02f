/*
 * States of the voice error window that IMessageError.ErrorState holds: Error, TimeOut, Process
 * and Idle, valued 0 to 3.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public enum ErrorStateVoice
    {
        Error,
        TimeOut,
        Process,
        Idle
    }
}
