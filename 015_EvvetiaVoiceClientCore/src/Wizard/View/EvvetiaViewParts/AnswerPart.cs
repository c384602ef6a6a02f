/*
 * Drives the answer screen of a question wizard: it shows a PDF page, counts down the answer time
 * on a label and progress bar, and shows microphone levels. A command is passed to SetPage and a
 * recorder to AttachRecorder, which must come first because SetPage uses the recorder. On the
 * first question SetPage starts recording and the recorder's StartTimer event starts the
 * countdown; on later questions SetPage starts it directly. The countdown runs on a background
 * task, adjusts each tick's length against the recording time the recorder reports, and raises
 * AfterTimer when it runs out. The user can cut it short through the confirmation dialog opened by
 * the end button.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Services;
using Evvetia.Creator;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    public partial class AnswerPart : UserControl
    {
        private EndAnswerForm _endAnswerForm;
        private IRecordAnswer _recorder;
        private IEvvetiaViewCommand _command;
        private int titleTimerCount;
        private bool _aborted;
        private int _timerRun;

        /// <summary>
        /// Время записи, полученное из api
        /// </summary>
        private TimeSpan timeFromApi = TimeSpan.Zero;

        public AnswerPart()
        {


            InitializeComponent();
            // The control handles its own AfterTimer event, so reaching the end of the countdown
            // always stops the progress bar, notifies the recorder and closes the end dialog.
            AfterTimer += AnswerPart_AfterTimer;
        }

        public event Action AfterTimer;
        public void AttachRecorder(IRecordAnswer recorder)
        {
            _recorder = recorder;
            _recorder.LevelUpdated += _recorder_LevelUpdated;
            _recorder.NextSecond += _recorder_NextSecond;
            _recorder.StartTimer += _recorder_StartTimer;
            _recorder.OnRecordComplete += _recorder_OnRecordComplete;
        }

        private void _recorder_OnRecordComplete()
        {
            titleTimerCount = 0;
        }

        private void _recorder_StartTimer()
        {
            StartTime();
        }

        /// <summary>
        /// Запустить таймер
        /// </summary>
        private void StartTime()
        {
            _aborted = false;
            // Each call gets a new generation number. An older loop still running sees that the
            // number has changed and returns, so only one countdown drives the label and progress
            // bar.
            var run = Interlocked.Increment(ref _timerRun);
            titleTimerCount = 0;
            // The progress bar is set up on the UI thread with the full duration before the
            // background loop starts changing its value.
            this.DoInvoke(() => progressBarAnswer1.Init(_command.CurrentAnswer.Duration));
            TaskPool.RunTask(
                () =>
                {
                    // The loop runs from Duration down to 0 inclusive, so a 30-second answer gives
                    // 31 ticks before AfterTimer is raised.
                    titleTimerCount = _command.CurrentAnswer.Duration;
                    while (titleTimerCount >= 0)
                    {
                        //Если таймер прерван, выходим
                        if (_aborted || run != Volatile.Read(ref _timerRun))
                        {
                            return;
                        }

                        // Copies the current count because titleTimerCount changes before the
                        // queued label update runs.
                        var count = titleTimerCount;
                        TaskPool.RunTask(() =>
                        {
                            this.DoInvoke(() => { UpdateTimeQuestion(count); });
                            
                        });
                        
                        progressBarAnswer1.SetValue(titleTimerCount);
                        Thread.Sleep(GetSleepTime(titleTimerCount));
                        // A newer countdown has started; this one leaves without touching its count.
                        if (run != Volatile.Read(ref _timerRun))
                        {
                            return;
                        }
                        titleTimerCount--;
                    }
                    
                    // Raised on the background thread and only when the count goes below zero.
                    // Abort and a newer countdown both return earlier, so they never raise it.
                    AfterTimer?.Invoke();

                });

        }


        /// <summary>
        /// Получает время из api, записывает в переменную timeFromApi она дальше будет использоваться при таймауте, для
        /// Вычисления количества миллисекунд до точного соответствия таймера с длительностью записи которую мы получили из api 
        /// </summary>
        /// <param name="timerecord"> Параметры которые получили из api </param>
        private void _recorder_NextSecond(NextEventArgs timerecord)
        {
            // Stored for GetSleepTime, which compares the countdown's elapsed time with this
            // value.
            timeFromApi =timerecord.Time;
        }


        private void _recorder_LevelUpdated(LevelUpdatedEventArgs value)
        {

            // Level updates can come often, so they are queued without blocking the recorder's
            // thread.
            this.DoBeginInvoke(() =>
            {
                micIndicator.Value = value;

            });
        }
        

        private void AnswerPart_AfterTimer()
        {
            progressBarAnswer1.Stop();
            // The dialog is closed through DoBeginInvoke because this handler runs on the
            // countdown's background thread.
            _recorder.StopIfLastQuestion();
            this.DoBeginInvoke(CloseEndAnswerForm);     
            
        }

        public void BindData(byte[] document)
        {
            pdfViewer1.ShowPage(document);
        }

        public void SetPage(IEvvetiaViewCommand command)
        {
            _command = command;
      
            pdfViewer1.CurrentPage = command.CurrentPageNumber;
            pdfViewer1.Show();
            titleTimerCount = _command.CurrentAnswer.Duration;
            
            if (command.FirstQuestion)
            {                
                // The countdown is not started here. It starts when the recorder raises
                // StartTimer.
                _recorder.StartRecord(command);
            }
            else
            {
                StartTime();
            }
        }
        
       
        /// <summary>
        /// Вычисление времени ожидания до следующего шага таймера.
        /// Суммарная длительность вопросов до текущего включительно за вычетом оставшегося времени
        /// сравнивается со временем записи, полученным из api:
        /// если таймер отстаёт, ждём меньше (400 или 900 мс), если опережает - больше (1200 или 1100 мс),
        /// иначе ровно одну секунду
        /// </summary>
        /// <param name="duration">Оставшееся время таймера в секундах</param>
        /// <returns>Возвращает время ожидания</returns>
        private TimeSpan GetSleepTime(int duration)
        {
            // Elapsed recording time is the total duration of all answers up to and including the
            // current one, minus the seconds left. Example: durations 30 and 60, current answer 2,
            // 45 left gives 90 - 45 = 45 s. An API time of 46.7 s is more than 500 ms ahead of
            // that, so the sleep is 400 ms.
            var timeOfSleep = TimeSpan.FromSeconds(_command.CurrentPreparation.Answers //Значения в секундах
                 .Where(x => x.Number <= _command.CurrentAnswer.Number)
                 .Sum(x => x.Duration) - duration);


            //Если время таймера раньше чем время которое мы получили из API
            if (timeOfSleep < timeFromApi)
            {
                // Если разница больше чем 500 миллисекунд 
                if (timeFromApi - timeOfSleep > TimeSpan.FromMilliseconds(500))
                {
                    return TimeSpan.FromMilliseconds(400);
                }
                return TimeSpan.FromMilliseconds(900);
            }
            
            //Если время таймера после, того времени которое мы получили из API
            if (timeOfSleep > timeFromApi)
            {
               
                if (timeOfSleep - timeFromApi> TimeSpan.FromMilliseconds(500))
                {
                    return TimeSpan.FromMilliseconds(1200);
                }
                return TimeSpan.FromMilliseconds(1100);

            }
            
            // Also reached while no time has come from the API and the elapsed time is zero.
            return TimeSpan.FromSeconds(1);
            
        }
        
        /// <summary>
        /// Подготовка текста оставшегося времени
        /// </summary>
        /// <param name="timerCount">Количество оставшихся секунд</param>
        private void UpdateTimeQuestion(int timerCount)
        {
            string leftPart;
            string rightPart;

            var minutes = timerCount / 60;
            // The literal minus appears only while time remains. For example, 75 gives "-01:15"
            // and 0 gives "00:00".
            leftPart = minutes.ToString(timerCount > 0 ? "-00" : "00");
            var seconds = timerCount % 60;
            rightPart = seconds.ToString("00");

            lb_newTimer.Text = $@"{leftPart}:{rightPart}";
        }



        public void SetRecordTitle(string recordTitle)
        {
            this.DoInvoke(() => { lblRecordingAction.Text = recordTitle; });
        }

        public void SetButtonTitle(string buttonTitle, bool lastQuestion)
        {
            this.DoInvoke(() =>
            {
                // The button is shown only for the last question and hidden otherwise.
                bt_endAnswer.Visible = lastQuestion;
                if (lastQuestion)
                {
                    bt_endAnswer.Text = buttonTitle;
                }
            });
        }

        private void bt_endAnswer_Click(object sender, EventArgs e)
        {
            EndQuestionRequest();
        }

        public void EndQuestionRequest()
        {
            if (AfterTimer != null)
            {
                // One dialog is reused until CloseEndAnswerForm disposes it and clears the field.
                _endAnswerForm = _endAnswerForm ?? new EndAnswerForm();
                _endAnswerForm.DialogResult = DialogResult.None;
                // If the dialog is already open, it is not shown again. The parent window is still
                // brought back to the front.
                if (!_endAnswerForm.Visible)
                {
                    var dr = _endAnswerForm.ShowDialog(_command.CurrentAnswer.IsLast);
                    if (dr == DialogResult.Yes)
                    {
                        // Setting the count to zero makes the running countdown show 00:00, sleep
                        // once more, and then raise AfterTimer.
                        titleTimerCount = 0;
                    }
                }
                if (ParentForm != null)
                {
                    ParentForm.Activate();
                    Parent.Focus();
                }
            }
        }

        private void CloseEndAnswerForm()
        {
            if (_endAnswerForm != null)
            {
                _endAnswerForm.Hide();
                _endAnswerForm.Dispose();
                _endAnswerForm = null;
            }
        }

      
        public void Abort()
        {
            // The countdown loop stops only at its next check, so one last label update may still
            // appear. AfterTimer is not raised.
            _aborted = true;
            
        }
    }
}
