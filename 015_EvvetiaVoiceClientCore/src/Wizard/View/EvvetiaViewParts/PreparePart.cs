/*
 * Shows a task's PDF page together with a preparation countdown, a progress line and, for chooser
 * tasks, one button per picture variant. Callers set the page, titles and buttons, and then call
 * StartTimer. StartTimer counts down on a pool task. Each second it updates the time label and
 * calls RedrawTimeLine, which animates the progress bar in small steps on a separate work item.
 * When the count reaches zero, a start-answer journal entry is saved and AfterTimer fires, unless
 * Abort was called first. Label updates go through DoInvoke because the timers run off the UI
 * thread.
 */
namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;

    using Evvetia.Common.AutofacImpl;
    using Evvetia.Common.Extensions;
    using Evvetia.Common.Helper;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Common.Infrastructure.Enums;
    using Evvetia.Common.Services;
    using Evvetia.PdfViewer;
    using Evvetia.Voice.Client.Core.Resources;
    using Evvetia.Voice.Client.Core.Wizard.Controls;
    using Evvetia.Voice.Datasource;
    using Evvetia.Voice.Datasource.Loggers;

    public class PreparePart : UserControl
    {
        /// <summary>
        /// Stop flag for the countdown loop. StartTimer and the AfterTimer handler set it; the
        /// running loop clears it once it starts.
        /// </summary>
        private bool _halt = false;
        /// <summary>
        /// Wait handle for the current progress animation. Each RedrawTimeLine signals the old
        /// handle and replaces it, so the previous animation wakes early.
        /// </summary>
        private EventHandleLock _eventLock = new EventHandleLock();
        /// <summary>
        /// Tells the running progress animation to leave its loop.
        /// </summary>
        private bool localStopRedraw;
        private bool _aborted = false;
        /// <summary>
        /// Bumped by Abort. A countdown compares it with the value it captured at start, so any
        /// Abort stops that run even after a later StartTimer resets _aborted.
        /// </summary>
        private volatile int _abortCount;
        private IContainer components;
        private Panel pnlPrepare;
        private PdfViewer pdfViewer1;
        private Panel panel13;
        private Panel panel6;
        private Panel pnlPrepareDetails;
        private Panel panel2;
        private ProgressBarPanel prgPreparation;
        private TransparentLabel lblPreparationAction;
        private TransparentLabel lblPreparationTime;
        private Panel pnlPreparationButtons;
        private CoTableLayoutPanel btContainer;
        private Panel pnlHeader;
        private Label lblTask;
        private Panel panel9;
        private Panel panel10;
        private Label lblPreparation;
        private Label lblAnswer;
        private GradientPanel gradientPanel1;

        public PreparePart()
        {
            this.InitializeComponent();
            // Ends the countdown loop once the timer has finished.
            this.AfterTimer += this.PreparePart_AfterTimer;
        }

        public event Action<int> OnVariantSelected;

        public event Action AfterTimer;
        
        private void PreparePart_AfterTimer()
        {
            this._halt = true;
        }

        public void BindData(byte[] document)
        {
            this.pdfViewer1.ShowPage(document);
        }
        
        public void SetPage(int pageNumber)
        {
            this.pdfViewer1.CurrentPage = pageNumber;
            this.pdfViewer1.Show();
        }

        public void SetTaskNumber(string taskNumber)
        {
            this.DoInvoke(() => { this.lblTask.Text = taskNumber; });
        }

        public void SetPreparationTitle(string preparation, int duration)
        {
            this.DoInvoke(() =>
            {
                // The seconds become a DateTime so they can be formatted as mm:ss. For example 90
                // shows "01:30"; an hour or more wraps because hours are not shown.
                var durationStamp = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
                // The preparation text is a format string whose {0} receives the duration.
                this.lblPreparation.Text = string.Format(preparation, durationStamp.ToString("mm:ss"));
            });
        }

        public void SetAnswerTitle(string answer, int duration)
        {
            this.DoInvoke(() =>
            {
                var durationStamp = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
                this.lblAnswer.Text = string.Format(answer, durationStamp.ToString("mm:ss"));
            });
        }

        public void InitButtons(int variantCount)
        {
            // Removes the controls from the last to the first so each index stays valid, and
            // unhooks each old button so removed buttons no longer raise selections.
            for (int i = this.btContainer.Controls.Count - 1; i >= 0; i--)
            {
                if (this.btContainer.Controls[i] is ChooseButtonControl bt)
                {
                    bt.VariantClick -= this.bt_Click;
                }

                this.btContainer.Controls.RemoveAt(i);
            }

            if (variantCount > 0)
            {
                // Buttons are numbered 1 to variantCount - 1, so one column is needed per button.
                // For 4, three buttons "1" to "3" are made, and each column gets 100/4 = 25
                // percent.
                this.btContainer.ColumnCount = variantCount - 1;
                this.btContainer.ColumnStyles.Clear();
                for (int i = 1; i < variantCount; i++)
                {
                    var bt = new ChooseButtonControl
                    {
                        AutoSize = false,
                        Text = string.Format(Strings.Photo, i),
                        Value = i,
                        Margin = new Padding(15, 0, 15, 10),
                        Height = 46,
                    };
                    bt.VariantClick += this.bt_Click;

                    this.btContainer.Controls.Add(bt, i - 1, 0);
                    this.btContainer.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Percent, Width = 100f / variantCount });
                    bt.Dock = DockStyle.None;
                    bt.Anchor = AnchorStyles.None;
                    bt.Left = (this.btContainer.Width / (variantCount - 1) / 2) - (bt.Width / 2);
                }

                this.btContainer.Visible = true;
                this.pnlPreparationButtons.Visible = true;
                this.pnlPrepareDetails.Visible = true;
            }
            else
            {
                this.btContainer.Visible = false;
                this.pnlPreparationButtons.Visible = false;
                this.pnlPrepareDetails.Visible = true;
            }
        }

        private void bt_Click(int variant)
        {
            AutofacBuilder.Get<global::Evvetia.Common.Infrastructure.ILogger>().Info("Выбран вариант картинки - " + variant);

            // All buttons turn gray before the selection is passed on to OnVariantSelected
            // subscribers.
            this.GrayButtons();
            this.OnVariantSelected?.Invoke(variant);
        }

        private void GrayButtons()
        {
            foreach (var item in this.btContainer.Controls)
            {
                if (item is ChooseButtonControl bt)
                {
                    bt.SetGray();
                }
            }
        }

        public void HideButtons()
        {
            this.pnlPreparationButtons.Visible = false;
        }

        public void SetTaskType(Integrations.Enums.TaskType taskType, int answersCount)
        {
            // Chooser tasks get one button per answer beyond the first. Every other task type
            // clears and hides the buttons.
            this.DoInvoke(() =>
                {
                    if (taskType == Integrations.Enums.TaskType.Chooser)
                    {
                        this.InitButtons(answersCount);
                    }
                    else
                    {
                        this.InitButtons(0);
                    }
                });
        }

        public void StartTimer(int duration)
        {
            // Clears the abort flag for the new run. The snapshot of _abortCount lets this run
            // detect an Abort that arrives later.
            this._aborted = false;
            var abortCount = this._abortCount;
            // Setting halt first stops a countdown that is still running. The new task clears it
            // only after drawing the full-time line.
            this._halt = true;
            TaskPool.RunTask(() =>
                {
                    var preparationTimerCount = duration;
                    this.RedrawTimeLine(duration, preparationTimerCount);

                    this._halt = false;
                    while (!this._halt && preparationTimerCount > 0)
                    {
                        // An aborted run returns here, so it saves no journal entry and does not
                        // fire AfterTimer.
                        if (this._aborted || abortCount != this._abortCount)
                        {
                            return;
                        }

                        // Copies the count so the UI callback shows this second's value and not a
                        // later decrement.
                        var lastPrepeareTimerCount = preparationTimerCount;
                        this.DoInvoke(() => { this.UpdateTimeQuestion(lastPrepeareTimerCount); });
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        preparationTimerCount--;
                        this.RedrawTimeLine(duration, preparationTimerCount);
                    }

                    // The start-answer journal entry is saved on a separate work item so the
                    // countdown task is not held up by it.
                    TaskPool.WorkItem(() =>
                        {
                            AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(ActionEnum.StartAnswer.Set());
                        });

                    this.AfterTimer?.Invoke();
                });
        }

        private void UpdateTimeQuestion(int preparationTimerCount)
        {
            // A literal minus sign is added while time remains. For example 75 seconds shows
            // "-01:15", and zero shows "00:00".
            var minutes = (preparationTimerCount / 60).ToString(preparationTimerCount > 0 ? "-00" : "00");
            var seconds = (preparationTimerCount % 60).ToString("00");

            this.lblPreparationTime.Text = $"{minutes}:{seconds}";
        }

        private void RedrawTimeLine(int duration, int currentvalue)
        {
            if (this._eventLock != null)
            {
                // Stops and wakes the previous animation before a new handle replaces it.
                this.localStopRedraw = true;
                this._eventLock.Set();
            }

            this._eventLock = new EventHandleLock();

            // The fraction of time elapsed. With duration 60 and currentvalue 60 it is 0; the
            // target below is 1/60 for the next second.
            float current = 1 - ((float)currentvalue / (float)duration);
            
            TaskPool.WorkItem(() =>
            {
                // 1 s divided by 30 ms, using integer ticks, gives 33 steps per second.
                var chunck = TimeSpan.FromSeconds(1).Ticks / TimeSpan.FromMilliseconds(30).Ticks;
            
                try
                {
                    var _currentMax = 1 - ((float)(currentvalue - 1) / (float)duration);
            
                    if (chunck > 0)
                    {
                        // Each step moves the bar one 33rd of a second's share. Every step waits
                        // up to 30 ms, or less if signalled, until the bar reaches the next
                        // second's mark.
                        var part = (_currentMax - current) / chunck;
                        this.localStopRedraw = false;
                        while (!this.localStopRedraw && chunck > 0 && current < _currentMax)
                        {
                            this.DoInvoke(() => { this.prgPreparation.Value = current; });
                            current += part;
                            chunck++;
                            this._eventLock.WaitEvent(TimeSpan.FromMilliseconds(30));
                        }
                    }
                }
                catch (Exception ex)
                {
                    AutofacBuilder.Get<global::Evvetia.Common.Infrastructure.ILogger>().Error(ex);
                }
            });
        }

        public void SetPreparationLabel(string preparationLabel)
        {
            this.DoInvoke(() => { this.lblPreparationAction.Text = preparationLabel; });
        }

        public void Abort()
        {
            this._aborted = true;
            // Makes any running countdown return at its next check without finishing normally.
            this._abortCount++;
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
            this.pnlPrepare = new Panel();
            this.pdfViewer1 = new PdfViewer();
            this.panel13 = new Panel();
            this.panel6 = new Panel();
            this.pnlPrepareDetails = new Panel();
            this.panel2 = new Panel();
            this.prgPreparation = new ProgressBarPanel();
            this.lblPreparationAction = new TransparentLabel();
            this.lblPreparationTime = new TransparentLabel();
            this.pnlPreparationButtons = new Panel();
            this.btContainer = new CoTableLayoutPanel();
            this.pnlHeader = new Panel();
            this.lblTask = new Label();
            this.panel9 = new Panel();
            this.panel10 = new Panel();
            this.lblPreparation = new Label();
            this.lblAnswer = new Label();
            this.gradientPanel1 = new GradientPanel();
            this.pnlPrepare.SuspendLayout();
            this.panel6.SuspendLayout();
            this.pnlPrepareDetails.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlPreparationButtons.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrepare
            // 
            this.pnlPrepare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pnlPrepare.Controls.Add(this.pdfViewer1);
            this.pnlPrepare.Controls.Add(this.panel13);
            this.pnlPrepare.Controls.Add(this.panel6);
            this.pnlPrepare.Dock = DockStyle.Fill;
            this.pnlPrepare.Location = new System.Drawing.Point(0, 64);
            this.pnlPrepare.Name = "pnlPrepare";
            this.pnlPrepare.Padding = new Padding(10);
            this.pnlPrepare.Size = new System.Drawing.Size(1016, 404);
            this.pnlPrepare.TabIndex = 6;
            // 
            // pdfViewer1
            // 
            this.pdfViewer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pdfViewer1.BackDocumentColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pdfViewer1.CurrentPage = 0;
            this.pdfViewer1.Dock = DockStyle.Fill;
            this.pdfViewer1.FullVersion = false;
            this.pdfViewer1.Location = new System.Drawing.Point(10, 10);
            this.pdfViewer1.Margin = new Padding(0);
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.PdfEnable = false;
            this.pdfViewer1.ResizeAfterShow = true;
            this.pdfViewer1.ShowScroll = false;
            this.pdfViewer1.ShowToolBar = false;
            this.pdfViewer1.Size = new System.Drawing.Size(996, 263);
            this.pdfViewer1.TabIndex = 0;
            // 
            // panel13
            // 
            this.panel13.Dock = DockStyle.Bottom;
            this.panel13.Location = new System.Drawing.Point(10, 273);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(996, 10);
            this.panel13.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.AutoSize = true;
            this.panel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel6.Controls.Add(this.pnlPrepareDetails);
            this.panel6.Controls.Add(this.pnlPreparationButtons);
            this.panel6.Dock = DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(10, 283);
            this.panel6.Margin = new Padding(6);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new Padding(6);
            this.panel6.Size = new System.Drawing.Size(996, 111);
            this.panel6.TabIndex = 2;
            // 
            // pnlPrepareDetails
            // 
            this.pnlPrepareDetails.Controls.Add(this.panel2);
            this.pnlPrepareDetails.Controls.Add(this.lblPreparationAction);
            this.pnlPrepareDetails.Controls.Add(this.lblPreparationTime);
            this.pnlPrepareDetails.Dock = DockStyle.Top;
            this.pnlPrepareDetails.Location = new System.Drawing.Point(6, 52);
            this.pnlPrepareDetails.Name = "pnlPrepareDetails";
            this.pnlPrepareDetails.Size = new System.Drawing.Size(984, 53);
            this.pnlPrepareDetails.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.prgPreparation);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(306, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(10, 30, 10, 0);
            this.panel2.Size = new System.Drawing.Size(529, 53);
            this.panel2.TabIndex = 19;
            // 
            // prgPreparation
            // 
            this.prgPreparation.BackColor = System.Drawing.Color.DarkGray;
            this.prgPreparation.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Green;
            this.prgPreparation.Dock = DockStyle.Top;
            this.prgPreparation.Location = new System.Drawing.Point(10, 30);
            this.prgPreparation.Name = "prgPreparation";
            this.prgPreparation.Size = new System.Drawing.Size(509, 3);
            this.prgPreparation.TabIndex = 16;
            this.prgPreparation.Value = ((float)(0.4D));
            // 
            // lblPreparationAction
            // 
            this.lblPreparationAction.Dock = DockStyle.Left;
            this.lblPreparationAction.Font = new System.Drawing.Font("Segoe UI Light", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPreparationAction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblPreparationAction.Location = new System.Drawing.Point(0, 0);
            this.lblPreparationAction.Margin = new Padding(0);
            this.lblPreparationAction.Name = "lblPreparationAction";
            this.lblPreparationAction.Size = new System.Drawing.Size(306, 53);
            this.lblPreparationAction.TabIndex = 18;
            this.lblPreparationAction.TabStop = false;
            this.lblPreparationAction.Text = "Preparation";
            // 
            // lblPreparationTime
            // 
            this.lblPreparationTime.Dock = DockStyle.Right;
            this.lblPreparationTime.Font = new System.Drawing.Font("Segoe UI Light", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPreparationTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblPreparationTime.Location = new System.Drawing.Point(835, 0);
            this.lblPreparationTime.Margin = new Padding(0);
            this.lblPreparationTime.Name = "lblPreparationTime";
            this.lblPreparationTime.Size = new System.Drawing.Size(149, 53);
            this.lblPreparationTime.TabIndex = 17;
            this.lblPreparationTime.TabStop = false;
            this.lblPreparationTime.Text = "00:00";
            // 
            // pnlPreparationButtons
            // 
            this.pnlPreparationButtons.Controls.Add(this.btContainer);
            this.pnlPreparationButtons.Dock = DockStyle.Top;
            this.pnlPreparationButtons.Location = new System.Drawing.Point(6, 6);
            this.pnlPreparationButtons.Name = "pnlPreparationButtons";
            this.pnlPreparationButtons.Size = new System.Drawing.Size(984, 46);
            this.pnlPreparationButtons.TabIndex = 1;
            // 
            // btContainer
            // 
            this.btContainer.AutoSize = true;
            this.btContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btContainer.ColumnCount = 2;
            this.btContainer.ColumnStyles.Add(new ColumnStyle());
            this.btContainer.ColumnStyles.Add(new ColumnStyle());
            this.btContainer.Dock = DockStyle.Fill;
            this.btContainer.Location = new System.Drawing.Point(0, 0);
            this.btContainer.Name = "btContainer";
            this.btContainer.RowCount = 1;
            this.btContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.btContainer.Size = new System.Drawing.Size(984, 46);
            this.btContainer.TabIndex = 33;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pnlHeader.Controls.Add(this.lblTask);
            this.pnlHeader.Controls.Add(this.panel9);
            this.pnlHeader.Controls.Add(this.panel10);
            this.pnlHeader.Controls.Add(this.gradientPanel1);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new Padding(40, 0, 0, 0);
            this.pnlHeader.Size = new System.Drawing.Size(1016, 64);
            this.pnlHeader.TabIndex = 8;
            // 
            // lblTask
            // 
            this.lblTask.Dock = DockStyle.Left;
            this.lblTask.Font = new System.Drawing.Font("Segoe UI Light", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTask.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.lblTask.ImeMode = ImeMode.NoControl;
            this.lblTask.Location = new System.Drawing.Point(40, 0);
            this.lblTask.Margin = new Padding(0);
            this.lblTask.Name = "lblTask";
            this.lblTask.Size = new System.Drawing.Size(282, 61);
            this.lblTask.TabIndex = 23;
            this.lblTask.Text = "Task";
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = Properties.Resources.clock;
            this.panel9.BackgroundImageLayout = ImageLayout.Center;
            this.panel9.Dock = DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(715, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(67, 61);
            this.panel9.TabIndex = 25;
            // 
            // panel10
            // 
            this.panel10.AutoScroll = true;
            this.panel10.AutoSize = true;
            this.panel10.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel10.Controls.Add(this.lblPreparation);
            this.panel10.Controls.Add(this.lblAnswer);
            this.panel10.Dock = DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(782, 0);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new Padding(0, 2, 10, 3);
            this.panel10.Size = new System.Drawing.Size(234, 61);
            this.panel10.TabIndex = 27;
            // 
            // lblPreparation
            // 
            this.lblPreparation.AutoEllipsis = true;
            this.lblPreparation.AutoSize = true;
            this.lblPreparation.Dock = DockStyle.Fill;
            this.lblPreparation.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPreparation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblPreparation.ImeMode = ImeMode.NoControl;
            this.lblPreparation.Location = new System.Drawing.Point(0, 2);
            this.lblPreparation.Name = "lblPreparation";
            this.lblPreparation.Size = new System.Drawing.Size(224, 28);
            this.lblPreparation.TabIndex = 0;
            this.lblPreparation.Text = "Vorbereitungszeit: 00:00";
            // 
            // lblAnswer
            // 
            this.lblAnswer.AutoSize = true;
            this.lblAnswer.Dock = DockStyle.Bottom;
            this.lblAnswer.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblAnswer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblAnswer.ImeMode = ImeMode.NoControl;
            this.lblAnswer.Location = new System.Drawing.Point(0, 30);
            this.lblAnswer.Name = "lblAnswer";
            this.lblAnswer.Size = new System.Drawing.Size(132, 28);
            this.lblAnswer.TabIndex = 26;
            this.lblAnswer.Text = "Answer: 00:00";
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = DockStyle.Bottom;
            this.gradientPanel1.Location = new System.Drawing.Point(40, 61);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Size = new System.Drawing.Size(976, 3);
            this.gradientPanel1.TabIndex = 24;
            // 
            // PreparePart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPrepare);
            this.Controls.Add(this.pnlHeader);
            this.Name = "PreparePart";
            this.Size = new System.Drawing.Size(1016, 468);
            this.pnlPrepare.ResumeLayout(false);
            this.pnlPrepare.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.pnlPrepareDetails.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlPreparationButtons.ResumeLayout(false);
            this.pnlPreparationButtons.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
