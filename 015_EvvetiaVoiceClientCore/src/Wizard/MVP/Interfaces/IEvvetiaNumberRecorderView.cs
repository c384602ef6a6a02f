using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Step where the EVVETIA number is recorded; StateChanging is raised before the change and
    /// StateChanged applies it.
    /// </summary>
    public interface IEvvetiaNumberRecorderView : IWizardView
    {
        event Action<RecorderState> StateChanging;
        void StateChanged(RecorderState state);
        event Action Next;
        event Action OnShowSettings;
        void BindData(EvvetiaDataSelected info);

        RecorderState State { get; }
        /// <summary>
        /// PlayTime and TotalPlayTime are write-only, set by the presenter to update the display.
        /// </summary>
        TimeSpan PlayTime { set; }
        TimeSpan TotalPlayTime { set; }
        LevelUpdatedEventArgs LevelUpdated { set; }

        /// <summary>
        /// Asks the view to move to newState.
        /// </summary>
        void DoAction(RecorderState newState);
        void InitStep();
    }
}
