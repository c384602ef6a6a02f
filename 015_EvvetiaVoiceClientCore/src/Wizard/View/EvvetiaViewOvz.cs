/*
 * Runs a timed spoken exam as a WinForms wizard page. The presenter feeds ExecuteCommand one step
 * command at a time. Each step swaps the visible child panels through SetupView, starts or stops
 * prompts and task audio through the melody configuration, and advances with command.NextStep,
 * either at once or after a short countdown. A main VoiceTimer, started on the first preparation,
 * pushes elapsed time and percentage to the answer and prepare panels, and its expiry raises Next.
 * User actions leave through the public events, and UI work from timer and task-pool callbacks is
 * marshalled through DoInvoke or DoBeginInvoke.
 */
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.Integrations.Enums;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Resources;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    /// <summary>
    /// The four child panels are created once in the constructor and only re-added to Controls per
    /// step, so what they hold (loaded document, page numbers, handlers) persists across steps.
    /// </summary>
    public class EvvetiaViewOvz : WizardViewBase, IEvvetiaViewOvz, IAutoRegystry<IEvvetiaViewOvz>
    {
        #region .ctor

        /// <summary>
        /// Used for the looping background melody and for spoken prompts alike; ExecuteCommand
        /// stops playback at the start of every step before deciding what to play next.
        /// </summary>
        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;
        /// <summary>
        /// Exam-wide timer; its tick and expiry handlers are connected only by AttachTimer, and
        /// StopTimer removes the expiry handler again.
        /// </summary>
        private VoiceTimer mainVoiceTimer;
        private ViewAnswerOvz _evvetiaViewAnswer;
        private ViewHeaderOvz _evvetiaViewHeader;
        private ViewPrepareOvz _evvetiaViewPrepare;
        private ViewTitleOvz _evvetiaViewTitle;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Countdown length in seconds shared by LocalTimer and by SetupView, which shows it as the
        /// starting value, e.g. 5 displays as "05".
        /// </summary>
        private int _titleTimerCount = 5;

        public EvvetiaViewOvz(IApplicationConfiguration applicationConfiguration, IBackGroundMelodyConfiguration melodyConfiguration)
        {
            _melodyConfiguration = melodyConfiguration;
            InitializeComponent();
            // Paint buffering reduces flicker when whole panels are removed and added on each
            // step.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Load += (s, e) => DoubleBuffered = true;
            mainVoiceTimer = new VoiceTimer();
            // An external interruption is turned into this view's Abort event, so it reaches the
            // same subscribers as an abort raised from elsewhere.
            applicationConfiguration.InterruptExam += () => { Abort(); };

            _evvetiaViewAnswer = new ViewAnswerOvz { Dock = DockStyle.Fill };
            _evvetiaViewHeader = new ViewHeaderOvz { Dock = DockStyle.Top };
            _evvetiaViewPrepare = new ViewPrepareOvz { Dock = DockStyle.Fill };
            _evvetiaViewTitle = new ViewTitleOvz { Dock = DockStyle.Fill };

            // The selected variant index is passed straight on to ChooseVariant subscribers.
            _evvetiaViewPrepare.OnVariantSelected += variant =>
            {
                ChooseVariant?.Invoke(variant);
            };

            // Both panels report to the single NextTask event, so the presenter sees one signal
            // whichever panel is shown.
            _evvetiaViewPrepare.NextTask += () => NextTask();
            _evvetiaViewAnswer.NextTask += () => NextTask();
        }

        #endregion .ctor

        #region .events

        /// <summary>
        /// Each event starts with an empty handler, which lets the code raise them, e.g. Next(),
        /// without a null check.
        /// </summary>
        public event Action Next = () => { };

        public event Action Abort = () => { };

        public event Action StartRecord = () => { };

        public event Action<int> ChooseVariant = a => { };

        public event Action OnStartRecording = () => { };

        public event Action OnTimerStep = () => { };

        public event Action NextTask = () => { };

        #endregion .events

        #region .interface

        /// <summary>
        /// Each call adds another subscription, so it is meant to be made once; ticks reach the UI
        /// only after this call.
        /// </summary>
        public void AttachTimer()
        {
            mainVoiceTimer.OnProcess += mainVoiceTimer_OnProsecc;
            mainVoiceTimer.OnProcessProcent += mainVoiceTimer_OnProcessProcent;
            mainVoiceTimer.OnTimeStop += mainVoiceTimer_OnTimeStop;
        }

        /// <summary>
        /// The same PDF bytes go to both panels, since either the prepare or the answer panel may
        /// be showing the current page.
        /// </summary>
        public void LoadDocument(byte[] pdfDocument)
        {
            _evvetiaViewAnswer.LoadDocument(pdfDocument);
            _evvetiaViewPrepare.LoadDocument(pdfDocument);
        }

        #endregion

        #region .private

        /// <summary>
        /// Shows the expiry notice on the UI thread, then raises Next so the presenter can leave
        /// the exam flow.
        /// </summary>
        private void mainVoiceTimer_OnTimeStop()
        {
            DoInvoke(() => MessageBox.Show(this, "Время экзамена истекло", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information));
            Next();
        }

        /// <summary>
        /// Both panels get the same percentage so the progress bar stays in step whichever panel is
        /// visible.
        /// </summary>
        private void mainVoiceTimer_OnProcessProcent(float procentValue)
        {
            DoInvoke(() => _evvetiaViewAnswer.TimeLine = _evvetiaViewPrepare.TimeLine = procentValue);
        }

        /// <summary>
        /// The text is built on the timer callback; setting the labels is queued to the task pool
        /// and then marshalled to the UI thread.
        /// </summary>
        private void mainVoiceTimer_OnProsecc(TimeSpan operationTime)
        {
            // Hours are folded into the minutes shown. For example, 1 h 05 min 30 s
            // displays as "65:30".
            var timeTitle = $"{((int)operationTime.TotalMinutes).ToString("00")}:{operationTime.Seconds.ToString("00")}";
            TaskPool.WorkItem(() =>
            {
                DoInvoke(() => _evvetiaViewAnswer.TimeDigit = _evvetiaViewPrepare.TimeDigit = timeTitle);
            });
        }

        #endregion .private

        /// <summary>
        /// Passed on to the answer panel, which owns the question controls.
        /// </summary>
        public void EndQuestionRequest()
        {
            _evvetiaViewAnswer.EndQuestionRequest();
        }

        /// <summary>
        /// Looks up the named wave stream in the resources for the configured culture and plays it.
        /// Any exception is only logged, so a missing or broken sound never stops the step that
        /// asked for it.
        /// </summary>
        private void PlaySound(string soundName)
        {
            try
            {
                var stream = Resources.Waves.ResourceManager.GetStream(soundName, AutofacBuilder.Get<IApplicationConfiguration>().Culture);
                _melodyConfiguration.Play(stream, true);
            }
            catch (ArgumentNullException ex)
            {
                AutofacBuilder.Get<ILogger>().LoggerState(ex);
            }
            catch (Exception ex)
            {
                AutofacBuilder.Get<ILogger>().LoggerState(ex);
            }
        }

        /// <summary>
        /// Write-only. It uses DoBeginInvoke so the audio level source is not held up while the
        /// meter is redrawn.
        /// </summary>
        public VoiceApi.LevelUpdatedEventArgs LevelUpdated
        {
            set
            {
                DoBeginInvoke(() => _evvetiaViewAnswer.MicIndicator = value);
            }
        }

        /// <summary>
        /// Stops current playback, rebuilds the layout for the step, then runs the step's own
        /// logic. Start, TitlePreparator and TitleQuestion advance by calling command.NextStep
        /// themselves. Stop and Abort return early, skipping the message pump and focus at the end.
        /// </summary>
        public void ExecuteCommand(IEvvetiaViewCommand command)
        {
            _melodyConfiguration.StopPlay();
            DoInvoke(() => SetupView(command));

            switch (command.EvvetiaStep)
            {
                #region Старт Экзамена -1

                // The header task text is cleared and the step advances immediately; the start
                // prompt plays after NextStep has been called.
                case EvvetiaStep.Start:
                    {
                        _evvetiaViewHeader.Task = string.Empty;
                        command.NextStep();
                        PlaySound("start");
                    }
                    break;

                #endregion Старт Экзамена -1

                #region Подготовка к заданию -1

                // After the countdown the task prompt is played, e.g. "Task_N3" for task 3, and
                // only then does the command advance.
                case EvvetiaStep.TitlePreparator:
                    {
                        OnTimerStep();
                        DoInvoke(() => _evvetiaViewHeader.Task = string.Format(Strings.Task, command.TaskNumber));

                        LocalTimer(() =>
                          {
                              PlaySound($"Task_N{command.TaskNumber}");
                              command.NextStep();
                          });
                        StopPlayBackgroundMelody(command);
                        break;
                    }

                #endregion Подготовка к заданию -1

                #region Этап подготовки к вопросу

                case EvvetiaStep.Preparator:
                    {
                        _evvetiaViewPrepare.SetTaskType(command.TaskType, command.PreparationNumber);
                        _evvetiaViewPrepare.CurrentPageNumber = command.CurrentPageNumber;
                        _evvetiaViewPrepare.ShowTask(command);
                        StopPlayBackgroundMelody(command);

                        // The exam timer starts only on the first preparation. For example, if
                        // GetOvzDuration returns 0 and the subject's ExamTime is 90, the timer
                        // runs for 90 minutes.
                        if (command.FirstPreparation)
                        {
                            var tiemCount = -1;

                            if (VersionConfiguration.IsOvz)
                            {
                                tiemCount = AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.GetOvzDuration();
                                if (tiemCount == 0)
                                {
                                    tiemCount = Core.Loggers.Events.GetAuditoriumInfo().SubjectCode.ExamTime;
                                }
                            }

                            mainVoiceTimer.Start(TimeSpan.FromMinutes(tiemCount));
                        }

                        // Variant buttons are built only for choice tasks with PreparationNumber
                        // set, one set for PreparationCount variants.
                        if (command.TaskType == TaskType.Choice && command.PreparationNumber)
                        {
                            DoInvoke(() => _evvetiaViewPrepare.InitButtons(command.PreparationCount));
                        }

                        // For reading tasks, the preparation's wave is looked up by name in the
                        // selected variant and played off the UI thread; if no wave has that name,
                        // nothing plays.
                        if (command.TaskType == TaskType.Read && command.CurrentPreparation != null && !string.IsNullOrEmpty(command.CurrentPreparation.WavName))
                        {
                            var wav = AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.EvvetiaWav.FirstOrDefault(s => s.Name == command.CurrentPreparation.WavName);
                            if (wav != null)
                            {
                                TaskPool.WorkItem(() =>
                                {
                                    _melodyConfiguration.Play(wav.Data, true, _melodyConfiguration.EvvetiaVolume);
                                });
                            }
                        }

                        break;
                    }

                #endregion Этап подготовки к вопросу

                #region Этап подготовки к вопросу c выборомм варианта -1

                // Only the prepare panel's type, page and header are updated here; SetTaskType
                // gets false, unlike the Preparator case, which passes command.PreparationNumber.
                case EvvetiaStep.ChooseVariantPreparator:
                    {
                        DoInvoke(() =>
                        {
                            _evvetiaViewPrepare.SetTaskType(command.TaskType, false);
                            _evvetiaViewPrepare.CurrentPageNumber = command.CurrentPageNumber;
                            _evvetiaViewHeader.Task = string.Format(Strings.Task, command.TaskNumber);
                        });
                        StopPlayBackgroundMelody(command);
                        break;
                    }

                #endregion Этап подготовки к вопросу c выборомм варианта -1

                #region Начало вопроса -1

                // After the countdown, the generic "start speaking" prompt plays unless the task
                // is a reading task where at least one preparation names a wave; the step then
                // advances.
                case EvvetiaStep.TitleQuestion:
                    {
                        OnTimerStep();
                        DoInvoke(() => _evvetiaViewHeader.Task = String.Format(Strings.Task, command.TaskNumber));
                        StopPlayBackgroundMelody(command);
                        LocalTimer(
                            () =>
                            {
                                if (command.CurrentTask.Type != TaskType.Read || command.CurrentTask.Preparations.All(p => String.IsNullOrEmpty(p.WavName)))
                                {
                                    PlaySound("Start_speaking_please");
                                }
                                command.NextStep();
                            });
                        break;
                    }

                #endregion Начало вопроса -1

                #region Вопрос -1

                // Recording is requested before the answer panel is configured for this question.
                case EvvetiaStep.Question:
                    {
                        if (StartRecord != null)
                            StartRecord();

                        _evvetiaViewAnswer.CurrentPageNumber = command.CurrentPageNumber;
                        _evvetiaViewAnswer.IsLastTask = command.CurrentTaskIsLast;
                        _evvetiaViewAnswer.SetButtonText(command.TaskType, command.LastQuestion);
                        StopPlayBackgroundMelody(command);

                        //section audio files
                        if (command.TaskType == TaskType.Read)
                        {
                            // A reading answer without its own wave gets the numbered generic
                            // prompt, e.g. "Question_2" for question 2.
                            if (command.TaskType == TaskType.Read && String.IsNullOrEmpty(command.CurrentAnswer.WavName))
                            {
                                TaskPool.RunTask(() => PlaySound($"Question_{command.QuestionNumber}"));
                            }

                            // Otherwise the answer's own wave from the selected variant is played
                            // on a task, and nothing plays when no wave has that name.
                            if (command.CurrentPreparation != null && !String.IsNullOrEmpty(command.CurrentAnswer.WavName))
                            {
                                var wav = AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant.EvvetiaWav.FirstOrDefault(s => s.Name == command.CurrentAnswer.WavName);
                                if (wav != null)
                                {
                                    TaskPool.RunTask(() =>
                                    { _melodyConfiguration.Play(wav.Data, true, _melodyConfiguration.EvvetiaVolume); });
                                }
                            }
                        }

                        break;
                    }

                #endregion Вопрос -1

                #region Конец задания

                // The thread culture is set from the configuration, the closing prompt is queued,
                // playback is stopped and Next is raised at once.
                case EvvetiaStep.Stop:
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = AutofacBuilder.Get<IApplicationConfiguration>().Culture;
                        TaskPool.WorkItem(() => PlaySound("Test_is_over"));
                        _melodyConfiguration.Stop();
                        Next();
                        return;
                    }

                #endregion Конец задания

                #region Стоп

                // The exam timer is stopped as well, so no expiry notice follows the abort; Next
                // is raised through DoInvoke.
                case EvvetiaStep.Abort:
                    {
                        _melodyConfiguration.Stop();
                        StopTimer();
                        DoInvoke(Next);
                        return;
                    }

                    #endregion Стоп
            }

            // Pending window messages, such as repaints of the new layout, are processed before
            // focus is put back on the view.
            Application.DoEvents();
            DoInvoke(() => Focus());
        }

        /// <summary>
        /// Decides between silence and background music. A reading task with any preparation wave
        /// stops playback; every other case starts the background melody.
        /// </summary>
        private void StopPlayBackgroundMelody(IEvvetiaViewCommand command)
        {
            if (command.TaskType == TaskType.Read)
            {
                if (command.CurrentTask.Preparations.Any(p => !String.IsNullOrEmpty(p.WavName)))
                {
                    _melodyConfiguration.Stop();
                }
                else
                {
                    _melodyConfiguration.BackgroundMelodyPlay();
                }
            }
            else
            {
                _melodyConfiguration.BackgroundMelodyPlay();
            }
        }

        /// <summary>
        /// Creates a fresh VoiceTimer on each call for _titleTimerCount seconds. Each tick writes
        /// TotalSeconds in two-digit form to the title panel, e.g. 3.4 shows "03", and onresult
        /// runs when the timer stops.
        /// </summary>
        private void LocalTimer(Action onresult)
        {
            var timer = new VoiceTimer();
            timer.OnProcess += t =>
            {
                DoInvoke(() => _evvetiaViewTitle.Time = String.Format("{0:00}", t.TotalSeconds));
            };
            timer.OnTimeStop += onresult;
            timer.Start(TimeSpan.FromSeconds(_titleTimerCount));
        }

        /// <summary>
        /// The expiry handler is detached before stopping, so this timer no longer raises the
        /// timeout notice or Next. The microphone meter is then reset to level 0.
        /// </summary>
        public void StopTimer()
        {
            mainVoiceTimer.OnTimeStop -= mainVoiceTimer_OnTimeStop;
            mainVoiceTimer.Stop();
            _evvetiaViewAnswer.MicIndicator = new LevelUpdatedEventArgs(0);
        }

        public void OnRecordComplete()
        {
            DoInvoke(() => MessageBox.Show(this, "Время экзамена истекло."));
        }

        /// <summary>
        /// Runs on the UI thread from ExecuteCommand. Every step except Question empties Controls
        /// and resets the prepare buttons to zero, so each case below adds only what that step
        /// shows.
        /// </summary>
        private void SetupView(IEvvetiaViewCommand kimcommand)
        {
            SuspendLayout();
            try
            {
                if (kimcommand.EvvetiaStep != EvvetiaStep.Question)
                {
                    Controls.Clear();
                    _evvetiaViewPrepare.InitButtons(0);
                }

                switch (kimcommand.EvvetiaStep)
                {
                    case EvvetiaStep.Start:
                    case EvvetiaStep.TitlePreparator:
                        _evvetiaViewTitle.Time = String.Format("{0:00}", _titleTimerCount);
                        _evvetiaViewTitle.BottomText = Strings.Seconds;
                        // The first task shows the plain ready text; later tasks use the "next"
                        // text with the task name, e.g. TaskNumber 2 picks BeReadyNext.
                        _evvetiaViewTitle.TopText = kimcommand.TaskNumber <= 1
                            ? Strings.BeReady
                            : String.Format(Strings.BeReadyNext, Strings.TaskName);
                        Controls.Add(_evvetiaViewHeader);
                        Controls.Add(_evvetiaViewTitle);

                        break;

                    case EvvetiaStep.TitleQuestion:
                        _evvetiaViewTitle.Time = String.Format("{0:00}", _titleTimerCount);
                        _evvetiaViewTitle.BottomText = Strings.Seconds;
                        _evvetiaViewTitle.TopText = String.Format(Strings.BeReadyNext, Strings.AnswerName);
                        Controls.Add(_evvetiaViewHeader);
                        Controls.Add(_evvetiaViewTitle);
                        break;

                    case EvvetiaStep.Question:
                        // For Question the earlier clear is skipped, so an answer panel already on
                        // screen stays in place across consecutive questions; otherwise it
                        // replaces whatever is shown.
                        if (QuestionControlLoaded()) break;
                        Controls.Clear();
                        Controls.Add(_evvetiaViewAnswer);
                        break;

                    case EvvetiaStep.Preparator:
                    case EvvetiaStep.ChooseVariantPreparator:
                        Controls.Add(_evvetiaViewPrepare);
                        Controls.Add(_evvetiaViewHeader);
                        break;

                    // Steps without their own layout, such as Stop and Abort, show only the
                    // header.
                    default:
                        Controls.Add(_evvetiaViewHeader);
                        break;
                }
            }
            finally
            {
                // Layout resumes in finally, so a failure while building a step's layout does not
                // leave layout suspended.
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// Returns true as soon as any direct child is an answer panel, regardless of how many
        /// other controls are present.
        /// </summary>
        private bool QuestionControlLoaded()
        {
            foreach (var control in Controls)
            {
                if (control is ViewAnswerOvz)
                    return true;
            }
            return false;
        }

        #region .dispode

        /// <summary>
        /// Disposes the designer container if one was created, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // EvvetiaViewOvz
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.Name = "EvvetiaViewOvz";
            this.Size = new System.Drawing.Size(1061, 314);
            this.ResumeLayout(false);
        }

        #endregion .dispode

        /// <summary>
        /// The wizard interface's Visible is mapped to the control's own Visible property.
        /// </summary>
        bool IWizardView.Visible
        {
            get => Visible;
            set => Visible = value;
        }
    }
}
