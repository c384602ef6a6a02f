/*
 * Verification progress dialog. Min and Max set the range, SetProgress moves within it, and
 * CountObject and VerificationObject report counts. OnCompleted or OnFaildetComplete ends the
 * dialog, and StartProcess runs an action under an owner window.
 */
using System;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public interface IVerificationForm
    {
        void Reset();

        void SetProgress(int value);

        void StopTimer();

        void Max(int value);

        void Min(int value);

        void CountObject(int value);

        void VerificationObject(int value);

        void OnCompleted();

        void OnFaildetComplete(string error);

        DialogResult ShowDialog(IWin32Window owner);

        void StartProcess(Action action, IWin32Window owner);
    }
}
