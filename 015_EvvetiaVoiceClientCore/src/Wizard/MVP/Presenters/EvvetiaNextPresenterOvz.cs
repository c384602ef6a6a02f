/*
 * Runs the exam step on the OVZ view. DisplayStep starts the background melody, builds an
 * EvvetiaViewCommand from the selected variant's tasks, loads the variant document, starts the
 * view timer and renders the command. It re-renders after every step change of the command. View
 * events and the Ctrl+N keyboard hook drive the command. StartRecord hands a recording to
 * IExamRecorderImpl through TaskPool, using the variant's OVZ duration. When a recording
 * completes, the presenter journals the stop, detaches its per-record handlers and, for a zero
 * duration, stops the timer and the melody. Next stops melody, recorder and timer before going
 * back to the EVVETIA info step.
 */
using System;
using System.Windows.Forms;

using Evvetia.Common.Extensions;

using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using VoiceApi;

using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Integrations.Enums;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class EvvetiaNextPresenterOvz : WizardPresenterBase<IEvvetiaViewOvz>
    {
        private readonly IEvvetiaDataService _evvetiaDataService;
        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;
        private readonly IConfigurator _configurator;
        private readonly IExamRecorderImpl _examRecorder;
        private readonly ILogger _logger;
        private int numberQuestion;
        /// <summary>
        /// Null until DisplayStep runs; only View_Abort checks for null, so the other handlers
        /// expect DisplayStep to have run first.
        /// </summary>
        private EvvetiaViewCommand command;


        public EvvetiaNextPresenterOvz(IVoiceDatasourceService datasource,IEvvetiaDataService evvetiaDataService, IBackGroundMelodyConfiguration melodyConfiguration, IConfigurator configurator, IApp app,
            IExamRecorderImpl examRecorder, ILogger logger, IEvvetiaViewOvz form) : base(datasource, logger, form, WizardType.Organizator)
        {
            _evvetiaDataService = evvetiaDataService;
            _melodyConfiguration = melodyConfiguration;
            _configurator = configurator;
            _examRecorder = examRecorder;
            _logger = logger;
            View.NextTask += View_NextTask;
            View.Next += View_Next;
            View.ChooseVariant += View_ChooseVariant;
            View.StartRecord += StartRecord;
            View.Abort += View_Abort;
            // Each timer step stops the background melody playback.
            View.OnTimerStep += () => _melodyConfiguration.StopPlay();

            // Input level changes from the recorder are passed straight to the view.
            examRecorder.LevelUpdated += ExamManager_LevelUpdated;
            // Exiting the application stops any recording in progress.
            app.OnExit += StopAllRecorder;
        }

        private void View_ChooseVariant(int variant)
        {
            command.ChooseVariant(variant);
        }

        public override string StepName
        {
            get { return "Экзамен"; }
        }

        public override bool FinishPrintIsVisible
        {
            get { return false; }
        }

        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }

        public override bool WizardHeaderIsVisible
        {
            get { return false; }
        }

        public override bool WizardBreadcumbIsVisible
        {
            get { return false; }
        }

        public override bool ShowInFullScreenMode
        {
            get { return true; }
        }

        public override void DisplayStep()
        {
            _melodyConfiguration.BackgroundMelodyPlay();
            base.DisplayStep();

            // A new command is built on every display, replacing the previous one.
            command = new EvvetiaViewCommand(_evvetiaDataService.Container.SelectedVariant.Tasks(), _logger);
            // With this subscription, any step change inside the command is pushed to the view
            // without a call from the presenter.
            command.OnStepChange += () => View.ExecuteCommand(command);
            // The global keyboard hook routes key presses to OnKeyDown while this step is in use.
            CoreConfigurator.KeyboardHook.KeyPressed += OnKeyDown;
            View.LoadDocument(_evvetiaDataService.Container.SelectedVariant.GetDocument());
            View.ExecuteCommand(command);
            View.AttachTimer();
        }

        private void View_Abort()
        {
            // Guards against a call before DisplayStep and against aborting a command that is
            // already in the Abort step.
            if (command != null && command.EvvetiaStep != EvvetiaStep.Abort)
            {
                command.Abort();
                View.ExecuteCommand(command);
            }
        }

        /// <summary>
        /// Stops music, recording and timer before returning to the EVVETIA info step on the UI thread.
        /// </summary>
        private void View_Next()
        {
            // Music, recorder and timer are stopped before the step change, which is then run
            // through the view's DoInvoke.
            _melodyConfiguration.Stop();
            StopRecorder();
            View.StopTimer();
            CurrentView.DoInvoke(() => ToStep(WizardPresenterStepEnum.EvvetiaInfo));
        }

        private void View_NextTask()
        {
            // Leaving the last question stops the recording before the command advances.
            if (command.EvvetiaStep == EvvetiaStep.Question && command.LastQuestion)
            {
                StopRecorder();
            }
            command.NextStep();
        }

        private void StopRecorder()
        {
            // The journal entry is written asynchronously, while StopRecord is called on the
            // current thread.
            EnvironmentService.AsyncRun(() => { Datasource.SaveJournal(ActionEnum.StopRecordFile.Set()); });
            _examRecorder.StopRecord();
        }

        public override void OnKeyDown(object sender, KeyPressedEventArgs e)
        {
            if (e.Modifier == ModifierKeys.Control && e.Key == Keys.N)
            {
                // During a question, Ctrl+N asks the view to end the question instead of advancing
                // the command directly.
                if (command.EvvetiaStep == EvvetiaStep.Question)
                {
                    View.EndQuestionRequest();
                    return;
                }
                command.NextStep();
            }
        }

        private void StartRecord()
        {
            // For a writing task only the first question starts a recording; any later question of
            // that task returns here without recording. Reading tasks start a recording for every
            // question.
            if (command.EvvetiaStep == EvvetiaStep.Question && !command.FirstQuestion && command.TaskType == TaskType.QuestionWriting)
            {
                return;
            }

            EnvironmentService.AsyncRun(() => { Datasource.SaveJournal(ActionEnum.ExamUpdateRecordFile.Set()); });

            // These handlers are attached for each recording and detached in
            // OnSoundRecorderOnRecordComplete.
            _examRecorder.SoundRecorderOnRecordComplete += OnSoundRecorderOnRecordComplete;
            _examRecorder.NextSecond += OnNextSecond;
            TaskPool.WorkItem(() =>
            {
                try
                {
                    // The duration is read as minutes, so a value of 15 becomes a 15-minute
                    // recording limit.
                    var duration = _evvetiaDataService.Container.SelectedVariant.GetOvzDuration();
                    // The question number is passed only for reading tasks; every other task type
                    // passes -1.
                    _examRecorder.Record(
                        Core.Loggers.Events.GetCurrentEvvetiaInfo().EvvetiaNumber,
                        command.TaskNumber,
                        Core.Loggers.Events.GetCurrentEvvetiaInfo().VariantCode.ToString(),
                        TimeSpan.FromMinutes(duration),
                        command.TaskType == TaskType.QuestionReading ? command.QuestionNumber : -1);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not rethrown, so a failed start does not propagate
                    // out of the TaskPool work item.
                    Logger.LoggerState(ex);
                }
            });
        }

        private void OnNextSecond(object sender, NextEventArgs e) { }

        private void OnSoundRecorderOnRecordComplete(TimeSpan recordDuration)
        {
            TaskPool.WorkItem(() => { Datasource.SaveJournal(ActionEnum.StopRecordFile.Set()); });
            _examRecorder.SoundRecorderOnRecordComplete -= OnSoundRecorderOnRecordComplete;
            _examRecorder.NextSecond -= OnNextSecond;
            // A zero-length completion also stops the view timer and the melody; other durations
            // leave both running.
            if (recordDuration == TimeSpan.Zero)
            {
                View.StopTimer();
                _melodyConfiguration.StopPlay();
            }
        }

        private void ExamManager_LevelUpdated(object sender, LevelUpdatedEventArgs e)
        {
            View.LevelUpdated = e;
        }

        private void StopAllRecorder()
        {
            _examRecorder.StopRecord();
        }
    }
}
