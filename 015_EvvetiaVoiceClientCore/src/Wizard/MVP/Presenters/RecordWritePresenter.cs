/*
 * Drives the audio-equipment check step. The user records a test clip, plays it back and confirms
 * that the device works. The view's StateChanged event selects the recorder action for each state.
 * Recorder callbacks for level, elapsed seconds, record completion and playback stop are
 * subscribed only while recording or playing, and are removed on Recorded, Stopped or a step
 * switch. On completion or going back, the melody choice is copied into the shared auditorium info
 * and the recorder is re-initialized with that info.
 */
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Helper;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.FactoryThread;
using Evvetia.Voice.Client.Core.Resources;
using Evvetia.Common.Services;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class RecordWritePresenter : WizardPresenterBase<IRecordWriteView>
    {
        /// <summary>
        /// Set by the start-timer callback and by the record-complete callback.
        /// </summary>
        private readonly EventHandleLock _locked = new EventHandleLock();
        private readonly IApplicationText _appText;
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;
        private readonly IExamRecorderImpl _examRecorderImpl;


        #region Properties
        public override String StepName => "Проверка качества записи";

        public override String Description => "Проверка аудиооборудования";


        public override bool WizardButtonsIsVisible => false;

        public override bool SettingsIsVisible => false;


        public override bool AudioSettingsIsVisible => false;

        public IDictionary<String, String> GetSettings { get; set; }

        #endregion



        /// <summary>
        /// View events and the recorder's OnException are wired once for the presenter's lifetime.
        /// The per-recording callbacks are added later by Attachevents.
        /// </summary>
        public RecordWritePresenter(IVoiceDatasourceService datasource, IApplicationText appText, IVersionConfiguration versionConfiguration, IBackGroundMelodyConfiguration melodyConfiguration, ILogger logger, IExamRecorderImpl examRecorderImpl, IRecordWriteView form)
        : base(datasource, logger, form, WizardType.RecordState)
        {
            logger.Info("RecordWritePresenter");
            _appText = appText;
            _versionConfiguration = versionConfiguration;
            _melodyConfiguration = melodyConfiguration;
            _examRecorderImpl = examRecorderImpl;

            View.OnComplete += View_OnComplete;
            View.OnBackWindow += View_OnBackWindow;
            View.OnSettingsOpen += View_OnSettingsOpen;

            View.OnSaveTestRecord += View_OnSaveTestRecord;

            OnSwitchToStep += RecordWritePresenter_OnSwitchToStep;
            View.StateChanged += View_StateChanged;
            View.OnCancelTestRecord += View_OnCancelTestRecord;
            // The background-melody option and the info text come from the version configuration
            // and application text before the first display. DisplayStep applies the melody option
            // again on each display.
            View.SetUseBackgroundMelody(_versionConfiguration.UseBackgroundMelody);
            View.SetInfoText(appText.RecordWriteViewInfo);
            View.PasteImage();
            _examRecorderImpl.OnException += RecordWritePresenter_OnException;
            logger.Info("end RecordWritePresenter");
        }

        /// <summary>
        /// Read-modify-save on the shared auditorium info: only HasTestRecord is cleared, and every
        /// other field is written back as read.
        /// </summary>
        private void View_OnCancelTestRecord()
        {
            var i = Events.GetAuditoriumInfo();
            i.HasTestRecord = false;
            Events.SaveAuditoriumInfo(i);
        }

        private void View_OnSaveTestRecord(string arg1)
        {
            _examRecorderImpl.SaveTestExamRecord(arg1);
        }

        /// <summary>
        /// After playback ends, the buttons and toolbar return to the stopped state and the
        /// melody/voice control is hidden. The check form opens only when the seconds component of
        /// the played span is above zero; for example, 0.4 s gives 0 and no form.
        /// </summary>
        private void RecordWritePresenter_SoundPlayerOnPlaybackStopped(TimeSpan played)
        {
            AppManager.Instance.Invoke(() =>
            {
                View.SwapSate(ButtonState.Stop);

                View.DoAction(RecorderState.Stopped);
                View.ToolBarVisible(true);
                View.VisableMelodyVoice(false);
                if (played.Seconds > 0)
                    View.CreateFormCheckRecord();
            });
        }

        private void RecordWritePresenter_NextSecond(object sender, NextEventArgs e)
        {
            View.PlayTime = e.Time;
        }

        /// <summary>
        /// The level meter is reset to 0, and both the elapsed and total times are set to the
        /// recorded length, so the progress display reads as full (for example 30 s of 30 s).
        /// </summary>
        private void RecordWritePresenter_SoundRecorderOnRecordComplete(TimeSpan recordDuration)
        {
            _locked.Set();
            AppManager.Instance.Invoke(() =>
            {
                View.LevelUpdated = new LevelUpdatedEventArgs(0);
                View.PlayTime = recordDuration;
                View.TotalPlayTime = recordDuration;
                View.ToggleTestRecord(RecordStateButton.Stopped);
                View.SwapSate(ButtonState.Recorded);

                View.DoAction(RecorderState.Recorded);
            });
        }

        private void RecordWritePresenter_LevelUpdated(object sender, LevelUpdatedEventArgs e)
        {
            AppManager.Instance.Invoke(() => { View.LevelUpdated = e; });
        }

        private void View_OnSettingsOpen()
        {
        }

        /// <summary>
        /// Navigation comes first. A failure while disposing the test record is logged and not
        /// rethrown, so saving the melody choice and re-initializing the recorder still happen.
        /// </summary>
        private void View_OnBackWindow()
        {
            ToStep(WizardPresenterStepEnum.RecordTest);
            try
            {
                _examRecorderImpl.TestRecordDispose();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
            SaveExamInfo();
            _examRecorderImpl.Initialize(Events.GetAuditoriumInfo());
        }

        /// <summary>
        /// Copies the view's IsBackgroundMelody flag into MuteMelody and stores the auditorium info
        /// again.
        /// </summary>
        private void SaveExamInfo()
        {
            var examInfo = Events.GetAuditoriumInfo();
            examInfo.MuteMelody = View.IsBackgroundMelody;
            Events.SaveAuditoriumInfo(examInfo);
        }

        /// <summary>
        /// Completion is recorded only if the auditorium's configured recording device is still in
        /// the recorder's device list. Otherwise the wizard returns to RecordTest without marking
        /// the test done, journaling or re-initializing. The T_RW_5 journal write runs on the task
        /// pool.
        /// </summary>
        private void View_OnComplete()
        {
            if (_examRecorderImpl.GetDevices().Exists(r => r == Events.GetAuditoriumInfo().AudioDeviceRecorder))
            {
                Events.TestRecordComplete(true);
                TaskPool.WorkItem(() => Datasource.SaveJournal(ActionEnum.T_RW_5.Set(1)));
                SaveExamInfo();
                _examRecorderImpl.Initialize(Events.GetAuditoriumInfo());
            }
            ToStep(WizardPresenterStepEnum.RecordTest);
        }

        /// <summary>
        /// Every time the step is shown, the form is rebuilt from the current auditorium info
        /// before the base display logic runs.
        /// </summary>
        public override void DisplayStep()
        {
            View.SetupForm(Events.GetAuditoriumInfo());
            View.SetUseBackgroundMelody(_versionConfiguration.UseBackgroundMelody);
            View.InitStep();
            base.DisplayStep();
        }

        /// <summary>
        /// Each state starts by stopping the recorder so a previous session cannot overlap.
        /// Recording and Play call Attachevents and Recorded and Stopped call Detachevents; each
        /// Attachevents call adds a further subscription to every callback.
        /// </summary>
        private async void View_StateChanged(RecorderState state)
        {
            switch (state)
            {
                case RecorderState.Recording:
                    StopRecorder();
                    Attachevents();
                    // Join blocks until the first prompt has finished playing, so the prompt is
                    // not recorded. The recording timer starts only if TestExamManager reports
                    // success for the test exam name, with a fixed 30 second total.
                    FactoryThread.ThreadRun(() => { _melodyConfiguration.PlayTest(Waves.TestRecord1); }).Join();
                    if (_examRecorderImpl.TestExamManager(Events.GetAuditoriumInfo().GetNameTestExam()))
                    {
                        View.TotalPlayTime = TimeSpan.FromSeconds(30);
                        View.StartTime = DateTime.Now;
                        View.StartRecordTimer();
                    }
                    break;
                case RecorderState.Recorded:
                    // Callbacks are removed before the recorder is stopped, and the background
                    // melody is stopped before the closing prompt. That prompt's thread is not
                    // joined, so the handler returns while it plays.
                    Detachevents();
                    StopRecorder();
                    /*останавливаем фоновою мелодию*/
                    _melodyConfiguration.StopBackgroundMelody();
                    FactoryThread.ThreadRun(() => { _melodyConfiguration.PlayTest(Waves.TestRecord3); });
                    break;
                case RecorderState.Play:
                    StopRecorder();
                    Attachevents();
                    // When a test exam is active, its recording is loaded before the duration is
                    // read, so TotalPlayTime reflects the loaded clip.
                    if (_examRecorderImpl.IsTestExam())
                    {
                        _examRecorderImpl.LoadTestExam(Events.GetAuditoriumInfo().GetNameTestExam());
                    }
                    View.TotalPlayTime = _examRecorderImpl.RecordDuration;
                    // StartTime is set only after Play's task completes.
                    await _examRecorderImpl.Play();
                    View.StartTime = DateTime.Now;
                    break;
                case RecorderState.Stopped:
                    StopRecorder();
                    StopPlay();
                    Detachevents();
                    break;
            }
        }

        private void RecordWritePresenter_StartTimer()
        {
            _locked.Set();
        }

        /// <summary>
        /// Adds the five recorder callbacks that Detachevents removes; the two lists must stay in
        /// step.
        /// </summary>
        private void Attachevents()
        {
            _examRecorderImpl.StartTimer += RecordWritePresenter_StartTimer;
            _examRecorderImpl.LevelUpdated += RecordWritePresenter_LevelUpdated;
            _examRecorderImpl.SoundRecorderOnRecordComplete += RecordWritePresenter_SoundRecorderOnRecordComplete;
            _examRecorderImpl.NextSecond += RecordWritePresenter_NextSecond;
            _examRecorderImpl.SoundPlayerOnPlaybackStopped += RecordWritePresenter_SoundPlayerOnPlaybackStopped;
        }

        /// <summary>
        /// On a recorder exception the view stops its recording state and shows the error window.
        /// </summary>
        private void RecordWritePresenter_OnException()
        {
            View.StopRecord();
            View.ShowWindowError();
        }

        private void Detachevents()
        {
            _examRecorderImpl.StartTimer -= RecordWritePresenter_StartTimer;
            _examRecorderImpl.LevelUpdated -= RecordWritePresenter_LevelUpdated;
            _examRecorderImpl.SoundRecorderOnRecordComplete -= RecordWritePresenter_SoundRecorderOnRecordComplete;
            _examRecorderImpl.NextSecond -= RecordWritePresenter_NextSecond;
            _examRecorderImpl.SoundPlayerOnPlaybackStopped -= RecordWritePresenter_SoundPlayerOnPlaybackStopped;
        }


        private void StopRecorder()
        {
            _examRecorderImpl.StopRecorder();
        }

        private void StopPlay()
        {
            _examRecorderImpl.StopPlay();
        }

        #region Event

        /// <summary>
        /// Leaving this step removes the per-recording callbacks, so recorder events no longer
        /// update this view.
        /// </summary>
        private void RecordWritePresenter_OnSwitchToStep(IWizardStep step)
        {
            Detachevents();
        }
        #endregion

    }
}
