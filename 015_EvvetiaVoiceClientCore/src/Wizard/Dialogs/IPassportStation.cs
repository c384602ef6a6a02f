/*
 * A modal station passport dialog; after ShowDialog returns, the caller reads AnswerState.
 */
using System.Windows.Forms;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public interface IPassportStation
    {
        AnswerState AnswerState { get; }

        DialogResult ShowDialog(IWin32Window instanceOwner);
    }
}
