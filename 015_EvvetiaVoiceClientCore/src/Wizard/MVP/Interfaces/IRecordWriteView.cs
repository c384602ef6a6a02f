/*
 * Exam recording view. A caller sets it up from an ExamInfo, drives the recorder with DoAction and
 * learns of state changes through StateChanged. It shows play time, total time and level. It
 * switches between the main and test panels, saves or cancels test records, and starts and stops
 * its timers.
 */
using System;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using static Evvetia.Voice.Client.Core.Wizard.Controls.ButtonCommandPanel;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Интерфейс записи экзамена.
    /// </summary>
    public interface IRecordWriteView : IWizardView
    {
        event Action OnSettingsOpen;
        event Action OnComplete;
        event Action OnBackWindow;
        event Action<string> OnSaveTestRecord;
        event Action OnCancelTestRecord;
        void SetupForm(ExamInfo info);

        /// <summary>
        /// Raised with the new RecorderState; State reads the current one.
        /// </summary>
        event Action<RecorderState> StateChanged;
        RecorderState State { get; }
        TimeSpan PlayTime { set; }
        TimeSpan TotalPlayTime { set; }
        LevelUpdatedEventArgs LevelUpdated { set; }
        DateTime StartTime { get; set; }

        void DoAction(RecorderState state);

        void SwapSate(ButtonState state);

        void InitStep();

        bool IsBackgroundMelody { get; }

        void StopRecord();

        void ShowWindowError();


        void HideMainPanel();

        void ShowMainPanel();

        void HideTestPanel();

        void ShowTestPanel();

        /// <summary>
        /// Takes a RecordStateButton, the same state type IRecordButtons works with.
        /// </summary>
        void ToggleTestRecord(RecordStateButton state);

        void CompleteRecord();

        void SetCommand(ButtonCommandEnum command);

        void ToolBarVisible(bool flag);

        void CreateFormCheckRecord();

        void VisableMelodyVoice(bool flag);

        void StartTimer();

        void PasteImage();

        void StartRecordTimer();

        void StoprRecordTimer();

        void SetInfoText(string info);
        void SetUseBackgroundMelody(bool useBackgroundMelody);
    }
}
