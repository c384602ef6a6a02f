/*
 * Read-only text strings for token-related labels and messages and for the exam termination form;
 * implementers supply the wording.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public interface IUIManager
    {
        String TokenLabel { get; }

        String TokencheCkedText { get; }

        String TokenInoLabel { get; }

        String ActivateTokenLabel { get; }

        string RefreshTokenMessage { get; }

        string RefreshTokenOnExportMessage { get; }

        string RemoveTokenMessage { get; }

        string TerminationExamForm { get; }

        string TokenContextErrorMessage { get;  }
    }
}
