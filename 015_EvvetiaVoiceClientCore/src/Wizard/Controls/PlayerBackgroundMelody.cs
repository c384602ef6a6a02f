/*
 * A row control that previews one background melody, with a title, an optional selection icon, a
 * play/stop button, a progress bar and a countdown timer. Playback is handed to an
 * IBackGroundMelodyConfiguration service taken from the service locator. This row passes its
 * ControlId with each Play and Select call, and ignores OnNextSecond events that carry another id.
 * Button presses and selection raise OnStart or OnStop, so a container can stop the other rows
 * through Pause or Melody_OnStopPlay. Service callbacks are marshalled to the UI through
 * AppManager.Instance.Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonServiceLocator;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP.Wizard;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public class PlayerBackgroundMelody : UserControl,IPlayerMelody
    {
        public event Action<Guid> OnSelected = (a) => { };
        /// <summary>
        /// These are raised before the service call they announce, and their empty default handlers
        /// let them be raised without a null check.
        /// </summary>
        public event Action<PlayerBackgroundMelody> OnStart = (a) => { };
        public event Action<PlayerBackgroundMelody> OnStop = (a) => { };
        /// <summary>
        /// A unique id per instance, compared with the ids that come with service callbacks to
        /// decide whether an event concerns this row.
        /// </summary>
        public readonly Guid ControlId = Guid.NewGuid();
        byte[] _melody;

        IBackGroundMelodyConfiguration _backGroundMelody;

        private IContainer components = null;
        private Panel pnImage;
        private Panel panel3;
        private Label lbTitle;
        private Panel panel9;
        private Panel panel5;
        private Panel panel6;
        private ProgressBarPanel prgBar;
        private Label lblTime;
        private ButtonCommandPanel btnCommand;

        /// <summary>
        /// Set when a melody is assigned; it is the total for both the countdown and the progress
        /// fraction.
        /// </summary>
        private TimeSpan Duration { get; set; }
        public bool SelectMelody { get; private set; }

        public PlayerBackgroundMelody()
        {
            InitializeComponent();
            SelectMelody = false;

            // Showing or hiding the row resets the timer text and clears the selection and
            // progress state.
            this.VisibleChanged += (s, e) => {
                ResetTime();
            };

            // In the designer no service is resolved, so _backGroundMelody stays null.
            if (DesignTimeHelper.IsInDesignMode) return;
            _backGroundMelody = ServiceLocator.Current.GetInstance<IBackGroundMelodyConfiguration>();
        }

        /// <summary>
        /// Фабричный конструктор
        /// </summary>
        public PlayerBackgroundMelody(bool full) : this()
        {
            // Passing false hides the selection icon; IsFull reports this choice.
            pnImage.Visible = full;
        }
        public byte[] Melody
        {
            set
            {
                // Unsubscribing first keeps repeated assignments from stacking duplicate handlers;
                // a null melody leaves the row unsubscribed.
                _backGroundMelody.OnCompletePlay -= Melody_OnCompletePlay;
                _backGroundMelody.OnNextSecond -= Melody_OnNextSecond;

                if (value == null)
                {
                    // A null melody turns the row into a placeholder: the caption is replaced, the
                    // player panel is hidden and IsEmpty becomes true.
                    Caption = "Без мелодии";
                    panel9.Visible = false;
                    _melody = null;
                    IsEmpty = true;
                    return;
                }

                _melody = value;
                panel9.Visible = true;
                IsEmpty = false;
                Duration = _backGroundMelody.GetDuration(_melody);
                Initialization();

                _backGroundMelody.OnCompletePlay += Melody_OnCompletePlay;
                _backGroundMelody.OnNextSecond += Melody_OnNextSecond;
            }
        }

        /// <summary>
        /// Задает состояние плеера как начальное, прогрессбар и таймер обнуляет
        /// </summary>
        private void Initialization()
        {
            prgBar.Value = 0;
            // Only the minute and second parts are shown, so 95 s gives "01:35", while a 1 h 5 min
            // 7 s melody shows "05:07".
            lblTime.Text = Duration.Minutes.ToString("00") + ":" + Duration.Seconds.ToString("00");
        }

        /// <summary>
        /// Обновить значение прогрессбара
        /// </summary>
        public void PaintProgressBar()
        {
                // Puts the progress bar back at zero and repaints it at once.
                prgBar.Value = 0f;
                prgBar.Update();
        }

        /// <summary>
        /// Сбросить значение таймера
        /// </summary>
        public void ResetTime()
        {
            if (_melody != null)
            {
                // The duration is queried from the service again instead of being read from
                // Duration.
                var duration = _backGroundMelody.GetDuration(_melody);
                lblTime.Text = duration.Minutes.ToString("00") + ":" + duration.Seconds.ToString("00");

                Clear();
                // Pumps pending window messages so the reset label and controls appear at once.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public void Melody_OnStopPlay(Guid controlId)
        {
            // A stop for this row's id resets its timer and progress; a stop for any other id
            // deselects this row.
            if (ControlId == controlId)
            {
                AppManager.Instance.Invoke(Initialization);
            }
            else
            {
                this.DoInvoke(() => { this.Deselect(this); });
            }
        }

        private void Melody_OnCompletePlay()
        {
            // Completion carries no id, so every subscribed row resets its button and timer when
            // any playback completes.
            AppManager.Instance.Invoke(() =>
            {
                btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
                Initialization();
            });
        }

        private void Melody_OnNextSecond(TimeSpan progress, Guid controlId)
        {
            if (ControlId != controlId) return;

            // Both values are floored to whole seconds. Duration 95.6 s with progress 30.4 s gives
            // 95 − 30 = 65 s, shown as "01:05", and a bar fraction of 30.4/95.6 ≈ 0.318.
            var total = Math.Floor(Duration.TotalSeconds);
            var cur = Math.Floor(progress.TotalSeconds);
            var time = TimeSpan.FromSeconds(total - cur);

            var stime = time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
            var value = (float)progress.Ticks / (float)Duration.Ticks;

            // The text and fraction are computed on the event's thread; only the label and bar
            // updates run on the UI thread.
            AppManager.Instance.Invoke(() =>
            {
                TimeIncrement(stime, value);
            });
        }
        private void TimeIncrement(string time, float value)
        {
            lblTime.Text = time;
            prgBar.Value = value;
        }

        #region Dialog

        #region IPlayerMelody

        public string Caption
        {
            set { lbTitle.Text = value; }
        }
        #endregion

        private void btnCommand_Click(object sender, EventArgs e)
        {
            this.CommandState(btnCommand.ButtonCommand);
        }

        /// <summary>
        /// Обработка событий кнопок
        /// </summary>
        private void CommandState(ButtonCommandPanel.ButtonCommandEnum command)
        {
            // The button switches to the opposite command before listeners are notified and the
            // service is called. Enum values other than Play and Stop are ignored.
            switch (command)
            {
                case ButtonCommandPanel.ButtonCommandEnum.Play:
                    btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Stop;
                    OnStart(this);
                    StartPlay(); break;
                case ButtonCommandPanel.ButtonCommandEnum.Stop:
                    btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
                    OnStop(this);
                    StopPlay(); break;
            }
        }

        /// <summary>
        /// Проиграть мелодию
        /// </summary>
        private void StartPlay()
        {
            // Marks the row as selected before playback starts.
            Select();
            _backGroundMelody.Play(_melody, ControlId);
        }

        /// <summary>
        /// Остановить мелодию
        /// </summary>
        private void StopPlay()
        {
            _backGroundMelody.StopPlay();
        }

        /// <summary>
        /// Если играет другая мелодия то останавливает текущую
        /// </summary>
        public void Pause(Guid controlId)
        {
            // Its own id is ignored so that starting this row does not stop it; any other id stops
            // the service's playback.
            if (ControlId == controlId)
            {
                return;
            }

            StopPlay();
        }

        #region MouseEvents 
        #region MouseHover
        private void panel2_MouseHover(object sender, EventArgs e)
        {
            // A selected row keeps its selected icon; the hover and leave swaps apply only to
            // unselected rows.
            if (SelectMelody)
            {
                return;
            }
            pnImage.BackgroundImage = Properties.Resources.OK2_24;
        }
        #endregion

        #region MouseLeave
        private void panel2_MouseLeave(object sender, EventArgs e)
        {
            if (SelectMelody)
            {
                return;
            }
            pnImage.BackgroundImage = Properties.Resources.ok1_24;
        }
        #endregion 

        private void panel2_Click(object sender, EventArgs e)
        {
            SelectPlayer();
        }
        private void SelectPlayer()
        {
            OnStart(this);
            _backGroundMelody.Select(_melody, ControlId);
            // this.Select() resolves to the private parameterless Select below, which hides
            // Control.Select, so the row is marked selected and its icon changed rather than focus
            // being moved.
            this.Select();
        }

        #endregion
        #endregion

        #region Select

        public void Deselect(object sender)
        {
            // Marshalled to the UI thread because it can be called from service callbacks.
            AppManager.Instance.Invoke(() =>
            {
                SelectMelody = false;
                pnImage.BackgroundImage = Properties.Resources.ok1_24;
                btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
            });
        }

        private void Select()
        {
            SelectMelody = true;

            // The icon is swapped only when one is already set.
            if (pnImage.BackgroundImage != null && pnImage.BackgroundImage != Properties.Resources.OK2_32)
            { 
                pnImage.BackgroundImage = Properties.Resources.OK2_32;
            }
        }
        #endregion
        public void Clear()
        {
            // Resets the selection, progress, icon and button, but leaves the timer text as it is.
            SelectMelody = false;
            prgBar.Value = 0;
            pnImage.BackgroundImage = Properties.Resources.ok1_24;
            btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
        }

        public bool IsEquals(Guid guid)
        {
            return this.ControlId == guid;
        }

        public string Title
        {
            get { return lbTitle.Text; }
            set { lbTitle.Text = value; }
        }

        public bool IsFull { get { return pnImage.Visible; } }
        public void Stop()
        {
            // Resets the UI to its initial state first, then stops the service's playback.
            Initialization();
            btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
            StopPlay();
        }
        public bool IsEmpty { get; private set; }

        protected override void Dispose(bool disposing)
        {
            // The service is null in the designer, so the unsubscription is guarded.
            if (disposing && _backGroundMelody != null)
            {
                _backGroundMelody.OnCompletePlay -= Melody_OnCompletePlay;
                _backGroundMelody.OnNextSecond -= Melody_OnNextSecond;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PlayerBackgroundMelody));
            pnImage = new Panel();
            panel3 = new Panel();
            lbTitle = new Label();
            panel9 = new Panel();
            panel5 = new Panel();
            panel6 = new Panel();
            lblTime = new Label();
            prgBar = new ProgressBarPanel();
            btnCommand = new ButtonCommandPanel();
            panel3.SuspendLayout();
            panel9.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            SuspendLayout();
            // 
            // pnImage
            // 
            pnImage.BackColor = Color.Transparent;
            pnImage.BackgroundImage = Properties.Resources.ok1_24;
            pnImage.BackgroundImageLayout = ImageLayout.Center;
            pnImage.Dock = DockStyle.Left;
            pnImage.Location = new Point(0, 0);
            pnImage.Margin = new Padding(3, 3, 27, 3);
            pnImage.Name = "pnImage";
            pnImage.Padding = new Padding(0, 0, 27, 0);
            pnImage.Size = new Size(42, 53);
            pnImage.TabIndex = 17;
            pnImage.Click += panel2_Click;
            pnImage.MouseLeave += panel2_MouseLeave;
            pnImage.MouseHover += panel2_MouseHover;
            // 
            // panel3
            // 
            panel3.Controls.Add(lbTitle);
            panel3.Dock = DockStyle.Left;
            panel3.Location = new Point(42, 0);
            panel3.MinimumSize = new Size(20, 10);
            panel3.Name = "panel3";
            panel3.Size = new Size(183, 53);
            panel3.TabIndex = 0;
            // 
            // lbTitle
            // 
            lbTitle.Dock = DockStyle.Fill;
            lbTitle.Font = new Font("Segoe UI", 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            lbTitle.ForeColor = Color.FromArgb(102, 102, 102);
            lbTitle.Location = new Point(0, 0);
            lbTitle.Name = "lbTitle";
            lbTitle.Padding = new Padding(0, 11, 10, 0);
            lbTitle.Size = new Size(183, 53);
            lbTitle.TabIndex = 4;
            lbTitle.Text = "Тестовая запись";
            // 
            // panel9
            // 
            panel9.Controls.Add(panel5);
            panel9.Dock = DockStyle.Fill;
            panel9.Location = new Point(225, 0);
            panel9.Name = "panel9";
            panel9.Size = new Size(691, 53);
            panel9.TabIndex = 18;
            // 
            // panel5
            // 
            panel5.Controls.Add(panel6);
            panel5.Controls.Add(lblTime);
            panel5.Controls.Add(btnCommand);
            panel5.Dock = DockStyle.Top;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(691, 52);
            panel5.TabIndex = 16;
            // 
            // panel6
            // 
            panel6.Controls.Add(prgBar);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(52, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(475, 52);
            panel6.TabIndex = 4;
            // 
            // lblTime
            // 
            lblTime.Dock = DockStyle.Right;
            lblTime.Font = new Font("Segoe UI Light", 40F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            lblTime.ForeColor = Color.FromArgb(102, 102, 102);
            lblTime.Location = new Point(527, 0);
            lblTime.Margin = new Padding(0);
            lblTime.Name = "lblTime";
            lblTime.Size = new Size(164, 52);
            lblTime.TabIndex = 2;
            lblTime.Text = "-01:00";
            lblTime.TextAlign = ContentAlignment.TopCenter;
            // 
            // prgBar
            // 
            prgBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            prgBar.BackColor = Color.DarkGray;
            prgBar.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Blue;
            prgBar.Location = new Point(9, 26);
            prgBar.Margin = new Padding(3, 0, 3, 3);
            prgBar.Name = "prgBar";
            prgBar.Size = new Size(455, 3);
            prgBar.TabIndex = 1;
            prgBar.Value = 0F;
            // 
            // btnCommand
            // 
            btnCommand.BackgroundImage = (Image)resources.GetObject("btnCommand.BackgroundImage");
            btnCommand.BackgroundImageLayout = ImageLayout.Stretch;
            btnCommand.ButtonCommand = ButtonCommandPanel.ButtonCommandEnum.Play;
            btnCommand.Dock = DockStyle.Left;
            btnCommand.Location = new Point(0, 0);
            btnCommand.Margin = new Padding(0);
            btnCommand.Name = "btnCommand";
            btnCommand.Size = new Size(52, 52);
            btnCommand.TabIndex = 0;
            btnCommand.Click += btnCommand_Click;
            // 
            // PlayerBackgroundMelody
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel9);
            Controls.Add(panel3);
            Controls.Add(pnImage);
            Name = "PlayerBackgroundMelody";
            Padding = new Padding(0, 0, 0, 5);
            Size = new Size(916, 58);
            panel3.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel6.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
