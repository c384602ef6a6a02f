/*
 * Counts down a given time span on a background thread, raising OnProcess with the remaining time
 * and OnProcessProcent with the elapsed fraction about once a second. OnTimeStop follows when the
 * countdown ends or Stop is called. Start bumps a run counter that each countdown checks, so
 * starting again silences the earlier one.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic
{
    public class VoiceTimer
    {
        public VoiceTimer()
        {
            // Application exit clears the flag so any running countdown loop ends.
            Application.ApplicationExit += (s, e) => { IsStart = false; };
        }
        public void Start(TimeSpan time)
        {
            // A zero span is logged and rejected with an exception.
            if (time == TimeSpan.Zero)
            {
                AutofacBuilder.Get<ILogger>().Error("Таймер не прионициализарован", true);
                throw new Exception("Таймер не прионициализарован");
            }
            // Clearing the flag stops a running countdown before the new one starts. Each countdown
            // runs only while its number is the latest, so an earlier one ends without reporting.
            IsStart = false;
            var run = ++_run;
            ThreadPool.QueueUserWorkItem(s => TimerWork(s, run), time);
        }
        /// <summary>
        /// Marked volatile so each countdown thread reads the latest run number written by Start.
        /// </summary>
        private volatile int _run;
        public bool IsStart { get; private set; }
        private void TimerWork(object time, int run)
        {
            var thread = new Thread(() =>
            {
                var fullTime = (TimeSpan)time;
                var tick = (TimeSpan)time;
                IsStart = true;
                // The loop includes zero, so a 60-second span reports 61 ticks, from 60 down to 0.
                while (IsStart && run == _run && tick >= TimeSpan.Zero)
                {
                    OnProcess?.Invoke(tick);
                    // Elapsed fraction: with 60 s total and 45 s left, 1 - 0.75 gives 0.25.
                    var temp = 1 - tick.TotalSeconds * 100 / fullTime.TotalSeconds / 100;
                    OnProcessProcent?.Invoke((float)temp);
                    Thread.Sleep(1000);
                    tick = TimeSpan.FromSeconds(tick.TotalSeconds - 1);
                }
                // A superseded countdown returns silently; a finished or stopped current one
                // reports OnTimeStop.
                if (run != _run)
                    return;
                IsStart = false;
                OnTimeStop?.Invoke();
            });
            thread.Start();
        }
        public void Stop()
        {
            IsStart = false;
        }
        public event Action<TimeSpan> OnProcess;
        public event Action<float> OnProcessProcent;
        public event Action OnTimeStop;
    }
}
