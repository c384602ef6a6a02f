/*
 * Shows a title screen with a five-to-zero countdown, plus header labels for task number,
 * preparation time and answer time. StartTimer runs the countdown on a pool thread and marshals
 * each label update to the UI thread. Abort cancels any running countdown through a flag and a
 * counter, so a countdown started before the Abort still stops after a new StartTimer has reset
 * the flag. The setters only update labels or header visibility.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Services;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    public partial class TitlePart : UserControl
    {
        bool _aborted;

        /// <summary>
        /// Each countdown keeps the value it saw at start. Example: countdown A starts at 0, Abort
        /// makes it 1, countdown B starts at 1 and clears _aborted; A sees 0 != 1 and exits while B
        /// keeps running.
        /// </summary>
        volatile int _abortCount;

        public event Action BeforeTimer;

        public event Action AfterTimer;

        public TitlePart()
        {
            InitializeComponent();
        }

        public void StartTimer(Action onTimerStop = null)
        {
            _aborted = false;
            var abortCount = _abortCount;
            TaskPool.WorkItem(a =>
            {
                if (BeforeTimer != null)
                    BeforeTimer();
                var _titleTimerCount = 5;
                
                // Shows 05 down to 00, which is six updates about a second apart.
                while (_titleTimerCount >= 0)
                {
                    // An aborted countdown returns without running the callback or AfterTimer,
                    // though BeforeTimer has already fired.
                    if (_aborted || abortCount != _abortCount)
                        return;
                    this.DoInvoke(() =>
                    {
                        lblTitleCount.Text = string.Format("{0:00}", _titleTimerCount);
                    });
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                    _titleTimerCount--;
                }
                // The callback travels as the work item's state and is cast back to Action here.
                if (a != null)
                    (a as System.Action)();
                if (AfterTimer != null)
                    AfterTimer();
            }, onTimerStop);
        }

        public void SetTitleText(string title, string bottom)
        {
            this.DoInvoke(() =>
            {
                // Resets the count label to 05, matching the value the countdown starts from.
                lblTitleCount.Text = string.Format("{0:00}", 5);
                lblTitleTop.Text = title;
                lblTitleBottom.Text = bottom;
            });
        }

        public void SetTaskNumber(string title)
        {
            this.DoInvoke(() =>
            {
                lblTask.Text = title;
            });
        }

        public void SetPreparationTitle(string preparation, int duration)
        {
            this.DoInvoke(() =>
            {
                // Seconds are turned into a DateTime so they can be formatted as mm:ss, and the
                // result fills the {0} slot of preparation. For example, 90 gives 01:30. Hours are
                // dropped, so 3700 gives 01:40.
                var time = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
                lblPreparation.Text = string.Format(preparation, time.ToString("mm:ss"));
                lblPreparation.Refresh();
            });
        }

        public void SetAnswerTitle(string answer, int duration)
        {
            this.DoInvoke(() =>
            {
                var time = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
                lblAnswer.Text = string.Format(answer, time.ToString("mm:ss"));
                lblAnswer.Refresh();
            });
        }

        public void HideLabels()
        {
            this.DoInvoke(() =>
            {
                pnlHeader.Visible = false;
            });
        }

        public void ShowLabels()
        {
            this.DoInvoke(() =>
            {
                pnlHeader.Visible = true;
            });
        }

        public void Abort()
        {
            _aborted = true;
            _abortCount++;
        }
    }
}
