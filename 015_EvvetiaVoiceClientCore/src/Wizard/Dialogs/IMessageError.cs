/*
 * Error window contract. Error takes a message with an exception or an error text, and Open and
 * Close show and hide the window. ErrorState and TypeException hold its state, and OnExit and
 * OnNext report the user's choice.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public interface IMessageError
    {
        event Action OnExit;

        event Action OnNext;

        void Error(string message, Exception exe);

        void Error(string message, string error);

        void Open();

        void Close();

        ErrorStateVoice ErrorState { set; get; }

        bool IsShow { get; }

        bool IsExist();

        Exception TypeException { set; get; }
    }
}
