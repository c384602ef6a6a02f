/*
 * Switches one view between three full-size panels (title, preparation and answer) according to
 * the step of each command it receives, fills the visible panel with localized text and plays
 * localized voice prompts or task audio through the melody configuration. ExecuteCommand first
 * shows the right panel through SetPage, then configures it, starts its timer and chooses the
 * sound. The panels' timers all end in NextTask, so the presenter drives the sequence. A chosen
 * variant is passed on as ChooseVariant, and Stop or Abort steps raise Next. Control updates are
 * marshalled with DoInvoke, and sounds are started on TaskPool work.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts;
using GlobalResources = Evvetia.Voice.Client.Core.Resources.Strings;
using ResourceSounds = Evvetia.Voice.Client.Core.Resources.Waves;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    public partial class EvvetiaView : WizardViewBase, IEvvetiaView, IAutoRegystry<IEvvetiaView>
    {
        private readonly IApplicationConfiguration _applicationConfiguration;
        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;

        /// <summary>
        /// Raised when the timer of any of the three panels runs out. The empty delegate lets the
        /// view invoke it without a null check.
        /// </summary>
        public event Action NextTask = delegate { };

        public event Action Next = delegate { };

        public event Action Abort = delegate { };

        /// <summary>
        /// Carries the variant number picked on the preparation panel on to subscribers.
        /// </summary>
        public event Action<int> ChooseVariant = delegate { };

        /// <summary>
        /// Guards PlaySound so that prompts started from several background tasks open their stream
        /// and start playback one at a time.
        /// </summary>
        private object playlocker = new object();

        public EvvetiaView(IApplicationConfiguration applicationConfiguration,
                       IBackGroundMelodyConfiguration melodyConfiguration,
                       IRecordAnswer recordAnswer)
        {
            _applicationConfiguration = applicationConfiguration;
            _melodyConfiguration = melodyConfiguration;

            InitializeComponent();

            // Double buffering together with all painting in WM_PAINT cuts flicker when panels are
            // shown and hidden.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Load += (s, e) => DoubleBuffered = true;

            // An interrupt raised by the configuration is forwarded to subscribers as the Abort
            // event.
            _applicationConfiguration.InterruptExam += () => Abort();
            // All panels fill the whole view, so SetPage must keep only one of them visible.
            titlePart1.Dock = preparePart1.Dock = answerPart1.Dock = DockStyle.Fill;
            // All three panels share one timer handler, so the expiry of whichever timer is
            // running advances the sequence.
            titlePart1.AfterTimer += titlePart1_AfterTimer;
            preparePart1.AfterTimer += titlePart1_AfterTimer;
            preparePart1.OnVariantSelected += preparePart1_OnVariantSelected;
            answerPart1.AfterTimer += titlePart1_AfterTimer;
            // The answer panel receives the recorder and uses it to capture the spoken answer.
            answerPart1.AttachRecorder(recordAnswer);
        }

        private void preparePart1_OnVariantSelected(int variant)
        {
            if (ChooseVariant != null)
                ChooseVariant(variant);
        }

        private void titlePart1_AfterTimer()
        {
            NextTask();
        }

        /// <summary>
        /// Hides every panel until the first command shows one, and hands the same document to the
        /// preparation and answer panels.
        /// </summary>
        public void BindData(byte[] document)
        {
            titlePart1.Visible = preparePart1.Visible = answerPart1.Visible = false;
            preparePart1.BindData(document);
            answerPart1.BindData(document);
        }

        /// <summary>
        /// Sets the culture on both resource classes before any text or sound is read, so later
        /// lookups use the configured language. ChooseVariantPreparator, Stop and Abort have no
        /// case here and leave visibility as it was.
        /// </summary>
        private void SetPage(IEvvetiaViewCommand command)
        {
            var culture = _applicationConfiguration.Culture;
            GlobalResources.Culture = culture;
            ResourceSounds.Culture = culture;
            switch (command.EvvetiaStep)
            {
                case EvvetiaStep.Start:
                case EvvetiaStep.TitlePreparator:
                case EvvetiaStep.TitleQuestion:
                    preparePart1.Visible = answerPart1.Visible = false;
                    titlePart1.Visible = true;
                    break;
                case EvvetiaStep.Preparator:
                    titlePart1.Visible = answerPart1.Visible = false;
                    preparePart1.Visible = true;
                    break;
                case EvvetiaStep.Question:
                    titlePart1.Visible = preparePart1.Visible = false;
                    answerPart1.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Reads the named sound stream for the configured culture and plays it. Every exception is
        /// logged and swallowed, so a missing sound does not stop the exam sequence.
        /// </summary>
        private void PlaySound(string soundName)
        {
            try
            {
                lock (playlocker)
                {
                    var stream = ResourceSounds.ResourceManager.GetStream(soundName, _applicationConfiguration.Culture);
                    _melodyConfiguration.Play(stream, true);
                }
            }
            catch (ArgumentNullException ex) { Logger.LoggerState(ex); }
            catch (Exception ex) { Logger.LoggerState(ex); }
        }

        /// <summary>
        /// метод для OVZ
        /// </summary>
        public void ClearParts()
        {
            this.DoInvoke(() =>
            {
                titlePart1.Visible = false;
                answerPart1.Visible = false;
                preparePart1.Visible = false;
            });
        }

        /// <summary>
        /// Shows the panel for the step first and then sets up its texts, timer and audio. Start,
        /// TitlePreparator, Preparator, ChooseVariantPreparator, TitleQuestion and Question all end
        /// by pumping messages and focusing the view.
        /// </summary>
        public void ExecuteCommand(IEvvetiaViewCommand command)
        {
            this.DoInvoke(() => SetPage(command));
            switch (command.EvvetiaStep)
            {
                case EvvetiaStep.Start:
                    titlePart1.HideLabels();
                    titlePart1.SetTitleText(GlobalResources.BeReady, GlobalResources.Seconds);
                    // The start prompt plays in the background while NextStep advances at once
                    // without waiting for it.
                    TaskPool.RunTask(() => PlaySound("start"));
                    command.NextStep();
                    break;
                case EvvetiaStep.TitlePreparator:
                    StopPlayBackgroundMelody(command);
                    titlePart1.SetTitleText(String.Format(GlobalResources.BeReadyNext, GlobalResources.TaskName), GlobalResources.Seconds);
                    titlePart1.SetTaskNumber((String.Format(GlobalResources.Task, command.TaskNumber)));
                    titlePart1.SetPreparationTitle(GlobalResources.Preparation, command.PreparationDuration);
                    titlePart1.SetAnswerTitle(GlobalResources.Answer, command.AnswerDuration);
                    titlePart1.ShowLabels();
                    // The sound is played as the timer's callback: for task 3 the resource name is
                    // "Task_N3".
                    titlePart1.StartTimer(() => PlaySound($"Task_N{command.TaskNumber}"));
                    break;
                case EvvetiaStep.Preparator:
                    this.DoInvoke(() =>
                    {
                        // The page count is passed only when PreparationNumber is set, otherwise
                        // 0.
                        preparePart1.SetTaskType(command.TaskType, command.PreparationNumber ? command.PreparationCount : 0);
                        preparePart1.SetPage(command.CurrentPageNumber);
                        preparePart1.SetTaskNumber(String.Format(GlobalResources.Task, command.TaskNumber));
                        preparePart1.SetPreparationTitle(GlobalResources.Preparation, command.PreparationDuration);
                        preparePart1.SetPreparationLabel(GlobalResources.PreparationLabel);
                        preparePart1.SetAnswerTitle(GlobalResources.Answer, command.AnswerDuration);
                    });
                    StopPlayBackgroundMelody(command);
                    // The timer length comes from the current preparation, not from the command's
                    // overall preparation duration.
                    if (command.CurrentPreparation != null)
                        preparePart1.StartTimer(command.CurrentPreparation.Duration);
                    if (command.CurrentPreparation != null && !String.IsNullOrEmpty(command.CurrentPreparation.WavName))
                    {
                        // Finds the preparation's own audio by name in the selected variant. If no
                        // entry has that name, nothing is played.
                        var wav = AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.EvvetiaWav.FirstOrDefault(s => s.Name == command.CurrentPreparation.WavName);
                        if (wav != null)
                            TaskPool.WorkItem(() => _melodyConfiguration.Play(wav.Data, true, _melodyConfiguration.EvvetiaVolume));
                    }
                    break;
                // Same panel setup as Preparator but without the preparation label, and no timer
                // or audio is started here.
                case EvvetiaStep.ChooseVariantPreparator:
                    this.DoInvoke(() =>
                    {
                        preparePart1.SetTaskType(command.TaskType, command.PreparationNumber ? command.PreparationCount : 0);
                        preparePart1.SetPage(command.CurrentPageNumber);
                        preparePart1.SetTaskNumber(String.Format(GlobalResources.Task, command.TaskNumber));
                        preparePart1.SetPreparationTitle(GlobalResources.Preparation, command.PreparationDuration);
                        preparePart1.SetAnswerTitle(GlobalResources.Answer, command.AnswerDuration);
                    });
                    StopPlayBackgroundMelody(command);
                    break;
                case EvvetiaStep.TitleQuestion:
                    titlePart1.ShowLabels();
                    titlePart1.SetTitleText(String.Format(GlobalResources.BeReadyNext, GlobalResources.AnswerName), GlobalResources.Seconds);
                    titlePart1.SetTaskNumber((String.Format(GlobalResources.Task, command.TaskNumber)));
                    titlePart1.SetPreparationTitle(GlobalResources.Preparation, command.PreparationDuration);
                    titlePart1.SetAnswerTitle(GlobalResources.Answer, command.AnswerDuration);
                    StopPlayBackgroundMelody(command);
                    // The spoken start prompt is used only when the current preparation has no
                    // audio of its own; otherwise the timer ends with an empty action.
                    Action onafter = () =>
                    {
                        PlaySound("Start_speaking_please");
                    };
                    Action onafter2 = () =>
                    {
                    };
                    titlePart1.StartTimer(String.IsNullOrEmpty(command.CurrentPreparation.WavName) ? onafter : onafter2);
                    break;
                case EvvetiaStep.Question:
                    answerPart1.SetRecordTitle(GlobalResources.Record);
                    answerPart1.SetButtonTitle(GlobalResources.EndAnswer, command.LastQuestion);
                    StopPlayBackgroundMelody(command);
                    // For an audio task whose answer has no own audio, a numbered prompt such as
                    // "Question_2" for question 2 is played instead.
                    if (command.TaskType == Integrations.Enums.TaskType.Audio && String.IsNullOrEmpty(command.CurrentAnswer.WavName))
                        TaskPool.RunTask(() =>
                        {
                            PlaySound($"Question_{command.QuestionNumber}");
                        });
                    // When the answer has its own audio, that recording is played in place of the
                    // numbered prompt.
                    if (command.CurrentPreparation != null && !String.IsNullOrEmpty(command.CurrentAnswer.WavName))
                    {
                        var wav = AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.EvvetiaWav.FirstOrDefault(s => s.Name == command.CurrentAnswer.WavName);
                        if (wav != null)
                            TaskPool.WorkItem(() => _melodyConfiguration.Play(wav.Data, true, _melodyConfiguration.EvvetiaVolume));
                    }
                    answerPart1.SetPage(command);
                    titlePart1.HideLabels();
                    break;
                // Returns early, so neither DoEvents nor Focus runs after the Next event.
                case EvvetiaStep.Stop:
                    TaskPool.WorkItem(() => PlaySound("Test_is_over"));
                    _melodyConfiguration.Stop();
                    titlePart1.HideLabels();
                    this.DoInvoke(Next);
                    return;
                case EvvetiaStep.Abort:
                    _melodyConfiguration.Stop();
                    // Stops all panel timers so that none of them raises NextTask after the abort.
                    AllTimerStop();
                    titlePart1.HideLabels();
                    this.DoInvoke(Next);
                    return;
            }
            // Processes pending messages so the visibility and text changes are handled before the
            // view takes focus.
            Application.DoEvents();
            this.DoInvoke(() => Focus());
        }

        /// <summary>
        /// Despite the name, this either stops or starts the background melody. For an audio task
        /// in which any preparation has its own audio, the melody is stopped so it does not mix
        /// with that audio. Every other case starts the background melody.
        /// </summary>
        private void StopPlayBackgroundMelody(IEvvetiaViewCommand command)
        {
            if (command.TaskType == Integrations.Enums.TaskType.Audio)
                if (command.CurrentTask.Preparations.Any(p => !String.IsNullOrEmpty(p.WavName)))
                {
                    _melodyConfiguration.Stop();
                    return;
                }
            _melodyConfiguration.BackgroundMelodyPlay();
        }

        /// <summary>
        /// Calls Abort on each panel so that none of their timers keeps running.
        /// </summary>
        private void AllTimerStop()
        {
            titlePart1.Abort();
            preparePart1.Abort();
            answerPart1.Abort();
        }
    }
}
