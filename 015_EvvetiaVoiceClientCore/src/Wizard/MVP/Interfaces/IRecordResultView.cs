/*
 * Step after recording: it raises OnComplete to finish or GoToRecord to go back to recording.
 */
using System;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IRecordResultView : IWizardView
    {
        event Action OnComplete;

        event Action GoToRecord;
    }
}
