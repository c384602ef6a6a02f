/*
 * Animates a red progress bar across an answer period and keeps it in step with a countdown that
 * the caller reports through SetValue. Init stops any running animation, computes how many 40 ms
 * steps fit in the duration, and queues a drawing loop. Only the loop from the latest Init draws,
 * one at a time. Each step's pause comes from GetPause, which shortens or lengthens the wait
 * depending on whether the bar is behind or ahead of the reported elapsed time. Stop ends the loop
 * and empties the bar.
 */
namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Evvetia.Common.AutofacImpl;
    using Evvetia.Common.Extensions;
    using Evvetia.Common.Helper;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Common.Services;
    using Evvetia.Voice.Client.Core.Wizard.Controls;

    public class ProgressBarAnswer : UserControl
    {
        private EventHandleLock _eventLock;

        private bool localStopRedraw;
        /// <summary>
        /// Seconds remaining, as reported by the caller. GetPause uses it to compute the elapsed
        /// time.
        /// </summary>
        private int _titleTimerCount;

        private readonly object _drawLock = new object();
        /// <summary>
        /// Raised by each Init. A queued loop draws only if its captured value is still the latest.
        /// </summary>
        private volatile int _drawGeneration;

        /// <summary>
        /// _chunkCount is the number of 40 ms steps in the duration. For example 60 s gives 1500.
        /// </summary>
        private float _duration , _chunkCount;
        private TimeSpan chunck = TimeSpan.FromMilliseconds(40);

        private IContainer components;
        private ProgressBarPanel prgAnswer;

        public ProgressBarAnswer()
        {
            this.InitializeComponent();
        }

        public void SetValue(int titleTimerCount)
        {
            this._titleTimerCount = titleTimerCount;
        }
        
        private void DrawTimeLine()
        {
            try
            {
                float _current = 0;
                // The flag is cleared here, after Init set it to make the previous loop exit and
                // release _drawLock.
                this.localStopRedraw = false;
                while (_current <= this._chunkCount)
                {
                    if (this.localStopRedraw)
                    {
                        return;
                    }

                    this.DoInvoke(() => { this.prgAnswer.Value = _current / this._chunkCount; });
                    _current++;
                    // The wait can end early when Init or Stop signals the handle.
                    this._eventLock.WaitEvent(this.GetPause());
                }
            }
            catch (Exception ex)
            {
                AutofacBuilder.Get<ILogger>().Error(ex);
            }
        }

        private TimeSpan GetPause()
        {
            float drawValue = 0;
            this.DoInvoke(() =>
                {
                    // Converts the drawn fraction back to milliseconds. For example 0.1 × 1500 ×
                    // 40 = 6000 ms.
                    drawValue = this.prgAnswer.Value * this._chunkCount * 40f;
                }
            );
            // The elapsed milliseconds. For example duration 60 with 50 s left gives 10000, so the
            // bar is 4000 ms behind and the pause becomes 30 ms.
            float current = (this._duration - this._titleTimerCount) * 1000;
            // During the first drawn second the plain 40 ms step is used.
            if (drawValue < 1000)
            {
                return this.chunck;
            }
            else if (current - drawValue > 2000)
            {
                return TimeSpan.FromMilliseconds(30);
                
            }
            else if (current - drawValue > 1000)
            {
                return TimeSpan.FromMilliseconds(40d);
            }
            else if (current > drawValue)
            {
                return TimeSpan.FromMilliseconds(40d);
            }
            else if (drawValue - current > 2000)
            {
                return TimeSpan.FromMilliseconds(70);
            }
            else if (drawValue - current > 1000)
            {
                return TimeSpan.FromMilliseconds(60d);
            }
            else if (drawValue > current)
            {
                return TimeSpan.FromMilliseconds(40d);
            }
            return this.chunck;
        }

        public void Init(int duration)
        {
            this.localStopRedraw = true;
            if (_eventLock != null)
            {
                this._eventLock.Set();
            }
            else
            {
                this._eventLock = new EventHandleLock();
            }

            this._duration = duration; 
            this.prgAnswer.Value = 0;
            // TimeSpan ticks divide as integers, so any leftover part of a step is dropped.
            this._chunkCount = TimeSpan.FromSeconds(duration).Ticks / this.chunck.Ticks;
            int generation = ++this._drawGeneration;
            TaskPool.WorkItem(() =>
                {
                    // Only one loop draws at a time, and only the one from the latest Init.
                    lock (this._drawLock)
                    {
                        if (generation == this._drawGeneration)
                        {
                            this.DrawTimeLine();
                        }
                    }
                });
        }

        public void Stop()
        {
            // Signalling the handle after setting the flag wakes the loop at once, so it sees the
            // flag and exits.
            this.localStopRedraw = true;
            if (_eventLock != null)
            {
                this._eventLock.Set();
            }
            else
            {
                this._eventLock = new EventHandleLock();
            }

            this.DoInvoke(() =>
                {
                    this.prgAnswer.Value = 0;
                }
            );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.prgAnswer = new ProgressBarPanel();
            this.SuspendLayout();
            // 
            // prgAnswer
            // 
            this.prgAnswer.BackColor = System.Drawing.Color.DarkGray;
            this.prgAnswer.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Red;
            this.prgAnswer.Dock = DockStyle.Fill;
            this.prgAnswer.Location = new System.Drawing.Point(0, 0);
            this.prgAnswer.Margin = new Padding(3, 20, 3, 3);
            this.prgAnswer.Name = "prgAnswer";
            this.prgAnswer.Padding = new Padding(0, 20, 0, 0);
            this.prgAnswer.Size = new System.Drawing.Size(481, 67);
            this.prgAnswer.TabIndex = 8;
            this.prgAnswer.Value = ((float)(1));
            // 
            // ProgressBarAnswer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.prgAnswer);
            this.Name = "ProgressBarAnswer";
            this.Size = new System.Drawing.Size(481, 67);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
