/*
 * Step that plays back the recorded answers and raises Next to move on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IEvvetiaResultPlayerView : IWizardView
    {
        event Action Next;

        /// <summary>
        /// Takes the records as a list of pairs, each an int key with its IRecord.
        /// </summary>
        void InitStep(List<KeyValuePair<int, IRecord>> toList);
    }
}
