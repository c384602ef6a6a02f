/*
 * Drives a full-screen wizard step in which an Evvetia number is recorded and played back to check
 * the recording quality. The view asks for a state through StateChanging. View_StateChanged then
 * makes the matching recorder call and, for Recording and Play, reports the state back through
 * View.StateChanged. Recorder events for level, elapsed seconds, record completion and playback
 * stop are attached in DisplayStep and detached when the step is left, so they update the view
 * only while this step is active. Every recorder call resolves IExamRecorderImpl through
 * AutofacBuilder at the point of use. Next marks the current Evvetia info as TrainingPassed and
 * advances.
 */
using System;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using VoiceApi;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class EvvetiaNumberRecorderPresenter : WizardPresenterBase<IEvvetiaNumberRecorderView>
    {
        public override string StepName { get { return "Запись номера КИМ"; } }
        public override string Description { get { return "Запись номера КИМ и проверка качества записи"; } }
        public override bool FinishPrintIsVisible { get { return false; } }
        /// <summary>
        /// Wizard buttons are hidden, so navigation comes only from the view's Next event wired in
        /// the constructor.
        /// </summary>
        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }
        public override bool AudioSettingsIsVisible
        {
            get { return true; }
        }

        public override bool WizardHeaderIsVisible { get { return false; } }
        public override bool WizardBreadcumbIsVisible { get { return false; } }
        public override bool ShowInFullScreenMode { get { return true; } }

        /// <summary>
        /// View events are wired once here and stay for the presenter's lifetime, unlike the
        /// recorder events that Attachevents and Detachevents add and remove on each visit.
        /// </summary>
        public EvvetiaNumberRecorderPresenter(IVoiceDatasourceService datasource, Evvetia.Common.Infrastructure.ILogger logger, IEvvetiaNumberRecorderView form) : base(datasource, logger, form)
        {
            View.Next += View_Next;
            View.StateChanging += View_StateChanged;

            OnToNextStep += EvvetiaNumberRecorderPresenter_OnToNextStep;
            View.OnShowSettings += View_OnShowSettings;
        }

        /// <summary>
        /// Recording and playback are stopped before the modal device dialog opens, so the device
        /// list is shown while the recorder is idle; ShowDialog blocks until the dialog is closed.
        /// </summary>
        private void View_OnShowSettings()
        {
            StopRecorder();
            StopPlay();

            var dlg = new DeviceForm(AutofacBuilder.Get<IExamRecorderImpl>().GetDevices());

            dlg.ShowDialog();
        }

        /// <summary>
        /// Handlers are attached before the recorder is readied, and the view is bound to the
        /// selected variant before InitStep, so the view starts from the current variant.
        /// </summary>
        public override void DisplayStep()
        {
            Attachevents();
            AutofacBuilder.Get<IExamRecorderImpl>().ReadyRecording();
            View.BindData(AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant);
            View.InitStep();
            base.DisplayStep();
        }

        /// <summary>
        /// Handles a state the view requests; Recording and Play are reported back to the view here
        /// after acting, while Recorded and Stopped reach the view only from
        /// OnSoundRecorderOnRecordComplete and OnSoundPlayerOnPlaybackStopped.
        /// </summary>
        void View_StateChanged(RecorderState state)
        {
            switch (state)
            {
                case RecorderState.Recording:
                    // The start-of-record journal save runs as a TaskPool work item, so recording
                    // does not wait for it.
                    TaskPool.WorkItem(() => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.StartRecordEvvetiaNumber, Events.GetCurrentEvvetiaInfo().EvvetiaNumber)));
                    // Any running record or playback is stopped before a new recording starts.
                    StopRecorder();
                    StopPlay();
                    // During recording the view's total time shows this 15-second span, and the
                    // same span is passed to Record.
                    var timedataBufer = TimeSpan.FromSeconds(15);

                    View.TotalPlayTime = timedataBufer;

                    // Records under the selected variant's Evvetia number, with the current info's
                    // VariantCode passed as a string.
                    AutofacBuilder.Get<IExamRecorderImpl>().Record(AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.EvvetiaRegistration.EvvetiaNumber, 0, Events.GetCurrentEvvetiaInfo().VariantCode.ToString(), timedataBufer, -1);
                    View.StateChanged(RecorderState.Recording);
                    break;
                case RecorderState.Recorded:
                    StopRecorder();
                    break;
                // Total time is taken from RecordDuration, so the playback progress matches the
                // length of the last recording.
                case RecorderState.Play:
                    StopRecorder();
                    StopPlay();
                    View.StateChanged(RecorderState.Play);
                    View.TotalPlayTime = AutofacBuilder.Get<IExamRecorderImpl>().RecordDuration;
                    AutofacBuilder.Get<IExamRecorderImpl>().Play();
                    break;

                case RecorderState.Stopped:
                    StopRecorder();
                    StopPlay();
                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Subscribes the step's handlers to the recorder's events; Detachevents, called from the
        /// OnToNextStep handler, removes them again, otherwise they stay subscribed after the step
        /// is left.
        /// </summary>
        void Attachevents()
        {
            AutofacBuilder.Get<IExamRecorderImpl>().LevelUpdated += ExamManager_LevelUpdated;

            AutofacBuilder.Get<IExamRecorderImpl>().SoundRecorderOnRecordComplete += OnSoundRecorderOnRecordComplete;

            AutofacBuilder.Get<IExamRecorderImpl>().NextSecond += OnSoundPlayerOnNextSecond;

            AutofacBuilder.Get<IExamRecorderImpl>().SoundPlayerOnPlaybackStopped += OnSoundPlayerOnPlaybackStopped;
        }

        void Detachevents()
        {
            AutofacBuilder.Get<IExamRecorderImpl>().LevelUpdated -= ExamManager_LevelUpdated;

            AutofacBuilder.Get<IExamRecorderImpl>().SoundRecorderOnRecordComplete -= OnSoundRecorderOnRecordComplete;

            AutofacBuilder.Get<IExamRecorderImpl>().NextSecond -= OnSoundPlayerOnNextSecond;

            AutofacBuilder.Get<IExamRecorderImpl>().SoundPlayerOnPlaybackStopped -= OnSoundPlayerOnPlaybackStopped;
        }

        void StopRecorder()
        {
            AutofacBuilder.Get<IExamRecorderImpl>().StopRecord();
        }

        void StopPlay()
        {
            AutofacBuilder.Get<IExamRecorderImpl>().StopPlay();
        }

        void ExamManager_LevelUpdated(object sender, LevelUpdatedEventArgs e)
        {
            View.LevelUpdated = e;
        }

        void OnSoundPlayerOnNextSecond(object sender, NextEventArgs e)
        {
            View.PlayTime = e.Time;
        }

        /// <summary>
        /// Shows where playback ended and reports the Stopped state to the view.
        /// </summary>
        void OnSoundPlayerOnPlaybackStopped(TimeSpan played)
        {
            View.PlayTime = played;
            View.StateChanged(RecorderState.Stopped);
        }

        void OnSoundRecorderOnRecordComplete(TimeSpan recordDuration)
        {
            // Only the Seconds component (0 to 59) of the duration is used, with 0 replaced by 1:
            // 0.6 s gives 1 s, and 12.4 s gives 12 s; both elapsed and total time are set to this
            // value.
            View.PlayTime = View.TotalPlayTime = new TimeSpan(0, 0, recordDuration.Seconds == 0 ? 1 : recordDuration.Seconds);
            View.StateChanged(RecorderState.Recorded);
            
            // The end-of-record journal save runs as a TaskPool work item after the view has been
            // updated.
            TaskPool.WorkItem(() => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.EndRecordEvvetiaNumber, Events.GetCurrentEvvetiaInfo().EvvetiaNumber)));
        }

        /// <summary>
        /// Sets the status to TrainingPassed only when it holds a different status, logging the old
        /// and new values, so repeating the step saves nothing new; then advances.
        /// </summary>
        void View_Next()
        {
            var evvetiaInfo = Events.GetCurrentEvvetiaInfo();
            if (evvetiaInfo.Status != EvvetiaInfoStatusEnum.TrainingPassed)
            {
                Logger.Debug(@"Изменен статус КИМ № {0} БР № {1} новый статус '{2}'({3}) старый статус '{4}'({5}) ",
                    evvetiaInfo.EvvetiaNumber,
                    evvetiaInfo.RegistrationNumber,
                    EvvetiaInfoStatusEnum.TrainingPassed.GetDescription(),
                    EvvetiaInfoStatusEnum.TrainingPassed,
                    evvetiaInfo.Status.GetDescription(),
                    evvetiaInfo.Status);

                evvetiaInfo.Status = EvvetiaInfoStatusEnum.TrainingPassed;
                Events.SaveEvvetiaInfo(evvetiaInfo);
            }
            ToNextStep();
        }

        /// <summary>
        /// Cleanup when the step is left: stops recording and playback and removes the recorder
        /// handlers added in DisplayStep.
        /// </summary>
        void EvvetiaNumberRecorderPresenter_OnToNextStep()
        {

            StopRecorder();
            StopPlay();
            Detachevents();
        }
    }
}
