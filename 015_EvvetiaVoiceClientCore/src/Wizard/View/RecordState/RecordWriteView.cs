/*
 * A WinForms control for recording a test voice message. It shows an instruction text, a single
 * command button that moves through record, stop and play, a progress bar, a time label and
 * optional background melody controls. A button click maps the button's current state to a
 * RecorderState through DoAction, which on the UI thread stores State, resets timers and labels in
 * SetButtonsState, then raises StateChanged. While recording, a PDF panel replaces the
 * instructions and a 50 ms thread-pool timer advances the seconds label. Outside code supplies
 * StartTime, TotalPlayTime, PlayTime and microphone levels. The mute flag _muteBackgorund is
 * shared by InitStep, the checkbox dialog and PlayBackground.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper.Configuration;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.Compress;
using Evvetia.Creator;
using Evvetia.Extension;
using Evvetia.Integrations;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;
using XComponent.SliderBar;
using ButtonState = Evvetia.Voice.Client.Core.Wizard.Controls.ButtonState;

namespace Evvetia.Voice.Client.Core.Wizard.View.RecordState
{
    public class RecordWriteView : WizardViewBase, IRecordWriteView, IAutoRegystry<IRecordWriteView>
    {
        /// <summary>
        /// Used to play test sounds and the background melody, stop playback and set the melody
        /// volume.
        /// </summary>
        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;

        private readonly ILogger _logger;

        /// <summary>
        /// Events start with empty handlers, so they can be raised even when nobody has subscribed.
        /// </summary>
        public event Action OnSettingsOpen = () => { };
        public event Action OnComplete = () => { };
        public event Action OnBackWindow = () => { };

        public event Action OnCancelTestRecord= () => { };
        /// <summary>
        /// Receives the full path the user picked in the save dialog.
        /// </summary>
        public event Action<string> OnSaveTestRecord= s => { };


        /// <summary>
        /// Raised by DoAction after State and the button visuals have been updated.
        /// </summary>
        public event Action<RecorderState> StateChanged = s => { };
        private TimeSpan _playTime;
        private bool _useBackgroundMelody;
        /// <summary>
        /// The divisor for the progress ratio. While it is zero, the progress bar stays at 0.
        /// </summary>
        private TimeSpan _totalPlayTime;
        /// <summary>
        /// Created by StartRecordTimer and disposed by StoprRecordTimer.
        /// </summary>
        private System.Threading.Timer _mainTimer;
        /// <summary>
        /// When true, PlayBackground plays nothing. SetUseBackgroundMelody(false) forces it to
        /// true.
        /// </summary>
        private bool _muteBackgorund;


        /// <summary>
        /// The next whole second the label waits for. It starts at 1 and StoprRecordTimer resets it
        /// to 0.
        /// </summary>
        private int _recordTime = 1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel pn_registrationDataContainer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel17;
        private Evvetia.Voice.Client.Core.Wizard.Controls.MicrophoneLevel microphoneLevel;
        private System.Windows.Forms.Panel panel9;
        private Evvetia.Voice.Client.Core.Wizard.Controls.ProgressBarPanel prgBar;
        private System.Windows.Forms.Timer tmrElapsed;
        private System.Windows.Forms.Panel panel2;
        private Evvetia.Common.Controls.ColoredButton tb_BackWindow;
        private System.Windows.Forms.Panel panelToolBar;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label lbMelody;
        private System.Windows.Forms.Panel panel18;
        private Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel gradientPanel2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panelImgMelody;
        private XComponent.SliderBar.MACTrackBar macTrackBar1;
        private System.Windows.Forms.Panel panelTest;
        private System.Windows.Forms.CheckBox offMelody;
        private System.Windows.Forms.LinkLabel linkSaveTestRecord;
        private System.Windows.Forms.ImageList imageList1;
        private Evvetia.Voice.Client.Core.Wizard.Controls.Blabel lblTime1;
        private System.Windows.Forms.RichTextBox contentRTF;
        private Evvetia.Voice.Client.Core.Wizard.Controls.ButtonCommand cmdButtonPlay;
        private Evvetia.PdfViewer.PdfViewer pdfViewer1;


        /// <summary>
        /// Builds the controls, gives the test panel and the PDF page background the control's own
        /// colour, loads the embedded "TestRecord.pdf" into the viewer, and opens with the
        /// instruction panel showing.
        /// </summary>
        public RecordWriteView(IBackGroundMelodyConfiguration melodyConfiguration, ILogger logger)
        {
            logger.Info($"{nameof(RecordWriteView)}");

            _melodyConfiguration = melodyConfiguration;
            _logger = logger;

            InitializeComponent();
            panelTest.BackColor = pdfViewer1.BackDocumentColor = this.BackColor;
            var file = EmbadedResuorces.Get("TestRecord.pdf", typeof(RecordWriteView).Assembly);
            pdfViewer1.ShowPage(file);
            ShowMainPanel();
            logger.Info($"end {nameof(RecordWriteView)}");
        }

        public void SetupForm(ExamInfo info)
        {
           
        }

        /// <summary>
        /// Returns the mute flag, so it is true when the background melody is switched off.
        /// </summary>
        public bool IsBackgroundMelody => _muteBackgorund;
        /// <summary>
        /// Set by DoAction, which also refreshes the buttons, and directly by SetCommand, which
        /// does not.
        /// </summary>
        public RecorderState State { get; private set; }

        #region Timer

        /// <summary>
        /// Runs on a thread-pool thread every 50 ms and marshals its work to the UI thread through
        /// AppManager. The label changes only when the Seconds component (0–59, not TotalSeconds)
        /// of the elapsed time equals _recordTime. For example, with StartTime at 12:00:00.000, a
        /// tick at 12:00:01.020 gives Seconds 1, which equals 1, so the label shows "00:01" and
        /// _recordTime becomes 2.
        /// </summary>
        private void SetRecordTime(object s)
        {
            AppManager.Instance.Invoke(new Action(() =>
            {
                if ((DateTime.Now - StartTime).Seconds == _recordTime)
                {
                    // Math.Abs(0).ToString("00") yields "00", and the already-formatted seconds
                    // string passes through unchanged. So _recordTime 7 shows as "00:07".
                    lblTime1.Text = string.Format("{0:00}:{1:00}", Math.Abs(0).ToString("00"), Math.Abs(_recordTime).ToString("00"));
                    // Only outside playback: at second 14 a test sound plays on a worker so the UI
                    // thread is not blocked, and at second 15 the PDF viewer moves to page 2.
                    if (State != RecorderState.Play)
                    {
                        switch (_recordTime)
                        {
                            case 14:
                                TaskPool.WorkItem(() => _melodyConfiguration.PlayTest(Resources.Waves.TestRecord2));
                                break;
                            case 15:
                                SwapImageEvvetia(2);
                                break;
                        }
                    }

                    _recordTime++;
                }

                // Fraction of the expected length that has elapsed. For example, 3000 ms into a
                // 12000 ms total gives 0.25.
                prgBar.Value = _totalPlayTime != TimeSpan.Zero
                    ? (float) ((DateTime.Now - StartTime).TotalMilliseconds /  _totalPlayTime.TotalMilliseconds)
                    : 0;
            }));
        }

        /// <summary>
        /// Only acts during Play. It turns the played time into a negative countdown from the
        /// Seconds components alone. For example, a total of 20 s and 5 s played gives -15 s, shown
        /// as "-00:15". A zero or positive result is clamped so the label shows "00:00".
        /// </summary>
        public TimeSpan PlayTime
        {
            set
            {
                var played = value;
                if (State == RecorderState.Play)
                {
                    played = new TimeSpan(0, 0, 0 - (_totalPlayTime.Seconds - played.Seconds));


                    if ((Math.Abs(played.Minutes) == 0 && Math.Abs(played.Seconds) == 0) || played > TimeSpan.Zero)
                    {
                        played = TimeSpan.Zero;
                    }
                    AppManager.Instance.Invoke(new Action(() =>
                    {
                        // A negative TimeSpan has negative Minutes and Seconds, so the sign is
                        // written separately and both parts are printed as absolute values.
                        var timeSpan = new TimeSpan(played.Hours, played.Minutes, played.Seconds);
                        lblTime1.Text =
                            $"{((timeSpan < TimeSpan.Zero) ? "-" : string.Empty)}{Math.Abs(timeSpan.Minutes).ToString("00")}:{Math.Abs(timeSpan.Seconds).ToString("00")}";
                    }));
                }
            }
        }

        /// <summary>
        /// Write-only: read by SetRecordTime, PlayTime and tmrElapsed_Tick.
        /// </summary>
        public TimeSpan TotalPlayTime
        {
            set { _totalPlayTime = value; }
        }

        /// <summary>
        /// Write-only feed of microphone levels, pushed to the meter on the UI thread.
        /// </summary>
        public LevelUpdatedEventArgs LevelUpdated
        {
            set
            {
                AppManager.Instance.Invoke(new Action(() =>
                {
                    microphoneLevel.Value = value.Level;

                }));
            }
        }

        /// <summary>
        /// Reference point for the elapsed time. SetButtonsState resets it when playback starts.
        /// </summary>
        public DateTime StartTime { get; set; }

        #endregion
      
        #region Action

        /// <summary>
        /// A request equal to the current State is ignored. State is assigned inside the queued
        /// delegate, so a second call made before that delegate runs still compares against the old
        /// State. The level meter is visible only while recording.
        /// </summary>
        public void DoAction(RecorderState state)
        {
            if (State == state)
            {
                return;
            }

            this.DoBeginInvoke(() =>
            {
                microphoneLevel.Visible = state == RecorderState.Recording;
                State = state;
                SetButtonsState();
                StateChanged?.Invoke(state);
            });
        }
        #endregion

        #region Buttons State

        /// <summary>
        /// Changes only the button's look. State and the timers are left alone.
        /// </summary>
        public void SwapSate(ButtonState state)
        {
            cmdButtonPlay.SetState(state);
        }

        /// <summary>
        /// Resets the label, progress and optional controls. For a test exam, as reported by
        /// IExamRecorderImpl from Autofac, the button starts at Play and the save link is shown.
        /// Otherwise the button starts at Recording.
        /// </summary>
        public void InitStep()
        {
            lblTime1.Text = "00:00";
            prgBar.Value = 0f;
            VisableMelodyVoice(false);
            VisableLinkSave(false);
            OffCheckControl(false);
            if (AutofacBuilder.Get<IExamRecorderImpl>().IsTestExam())
            {
                    if (_useBackgroundMelody)
                    {
                        _muteBackgorund =  Core.Loggers.Events.GetAuditoriumInfo().MuteMelody;
                        // The handler is detached while the stored mute value is copied into the
                        // checkbox, so the confirmation dialog does not open for a programmatic
                        // change.
                        offMelody.CheckedChanged -= offMelody_CheckedChanged;
                        offMelody.Checked = _muteBackgorund;
                        offMelody.CheckedChanged += offMelody_CheckedChanged;
                    }

                cmdButtonPlay.SetState(ButtonState.Play);
                VisableMelodyVoice(_useBackgroundMelody);
                VisableLinkSave(true);
            }
            else
            {
                cmdButtonPlay.SetState(ButtonState.Recording);
            }
            this.Focus();
        }

        /// <summary>
        /// Switches on the button's current state, not the new RecorderState. Recording paints the
        /// bar red and clears it. Recorded turns the button to Play and stops the record timer.
        /// Play restarts StartTime and the 20 ms UI timer. Stop returns the button to Recording.
        /// </summary>
        private void SetButtonsState()
        {
            switch (cmdButtonPlay.State)
            {
                case ButtonState.Recording:
                    cmdButtonPlay.SetState(ButtonState.Recording);
                    prgBar.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Red;
                    prgBar.Value = 0f;
                    lblTime1.Text = "00:00";

                    break;
                case ButtonState.Recorded:
                    cmdButtonPlay.SetState(ButtonState.Play);

                    prgBar.Value = 0f;
                    // StartRecordTimer must have run before this point, because StoprRecordTimer
                    // disposes _mainTimer.
                    StoprRecordTimer();
                    lblTime1.Text = string.Format("{0}{1:00}:{2:00}", string.Empty, Math.Abs(_playTime.Minutes), Math.Abs(_playTime.Seconds));
                    prgBar.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Blue;
                    break;
                case ButtonState.Play:
                    prgBar.ColorSchema = ProgressBarPanel.ColorSchemaEnum.Blue;
                    prgBar.Value = 0f;
                    lblTime1.Text = string.Format("{0}{1:00}:{2:00}", string.Empty, Math.Abs(_playTime.Minutes), Math.Abs(_playTime.Seconds));
                    StartTime = DateTime.Now;
                    StartTimer();
                    break;
                case ButtonState.Stop:
                    cmdButtonPlay.SetState(ButtonState.Recording);
                    prgBar.Value = 0;
                    StopTimer();
                    break;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Any background melody is stopped first, whatever the button state. Only the Recording,
        /// Stop and Play states lead to an action.
        /// </summary>
        private async void btnCommand_Click(object sender, EventArgs e)
        {
            _melodyConfiguration.StopBackgroundMelody();
            switch (cmdButtonPlay.State)
            {
                case ButtonState.Recording:
                    // The PDF panel replaces the instructions before the state change is queued.
                    ToggleTestRecord(RecordStateButton.Recording);
                    DoAction(RecorderState.Recording);
                    // Starting the melody runs on a worker so the click handler does not block.
                    await PlayBackground();
                    break;
                case ButtonState.Stop:
                    DoAction(RecorderState.Recorded);
                    break;
                case ButtonState.Play:
                    ToolBarVisible(false);
                    DoAction(RecorderState.Play);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Without background melody, the volume controls stay hidden even when the flag is true.
        /// With it, the mute checkbox and volume controls follow the flag.
        /// </summary>
        public void ToolBarVisible(bool flag)
        {
            if (_useBackgroundMelody)
            {
                this.offMelody.Visible = flag;
                this.panelToolBar.Visible = flag;
                VisableMelodyVoice(flag);
                this.cmdButtonPlay.Visible = flag;
                
            }
            else
            {
                this.panelToolBar.Visible = flag;
                VisableMelodyVoice(false);
                this.cmdButtonPlay.Visible = flag;
            }

        }

        /// <summary>
        /// Plays only when the melody is enabled and not muted. The volume is taken from the slider
        /// at that moment. PlayersNotFoundExeption is logged rather than rethrown.
        /// </summary>
        private Task PlayBackground()
        {
            return Task.Run(() =>
            {
                try
                {
                    if (_useBackgroundMelody)
                    {
                        if (!_muteBackgorund)
                        {
                            _melodyConfiguration.SetVolum(Volume);
                            _melodyConfiguration.TestRunBackgroundMelody(Resources.Waves.Melody3);
                        }
                    }
                }
                catch (PlayersNotFoundExeption ex)
                {
                    Logger.LoggerState(ex);
                }
            });
        }


        /// <summary>
        /// Maps the 0–100 slider to 0–1. For example, the designer default of 15 gives 0.15.
        /// </summary>
        protected float Volume
        {
            get { return macTrackBar1.Value / 100.0f; }
        }

        /// <summary>
        /// Stops audio playback and the 20 ms UI timer, and empties the level meter.
        /// </summary>
        private void StopTimer()
        {
            _melodyConfiguration.StopPlay();
            tmrElapsed.Enabled = false;
            microphoneLevel.Value = 0f;
        }

        public void StartTimer()
        {
            prgBar.Value = 0f;
            tmrElapsed.Enabled = true;
        }

        /// <summary>
        /// Таймер для записи
        /// </summary>
        public void StartRecordTimer()
        {
            prgBar.Value = microphoneLevel.Value = 0f;
            // A due time of 0 runs the first SetRecordTime at once, then every 50 ms on the thread
            // pool.
            _mainTimer = new System.Threading.Timer(SetRecordTime, null, 0, 50);
        }

        public void StoprRecordTimer()
        {
           
            // Stops audio before disposing the timer. _recordTime is set to 0 so the next
            // recording waits for second 0.
            _melodyConfiguration.StopPlay();
            _mainTimer.Dispose();
            _recordTime = 0;
        }


        public void SetInfoText(string info)
        {
            this.contentRTF.Text = info;
        }

        /// <summary>
        /// Turning the melody on leaves the current mute choice as it was.
        /// </summary>
        public void SetUseBackgroundMelody(bool useBackgroundMelody)
        {
            this._useBackgroundMelody = useBackgroundMelody;
            if (!_useBackgroundMelody)
            {
                _muteBackgorund = true;
            }
        }

        /// <summary>
        /// Same ratio as in SetRecordTime, but computed on the UI thread every 20 ms during
        /// playback.
        /// </summary>
        private void tmrElapsed_Tick(object sender, EventArgs e)
        {
            prgBar.Value = _totalPlayTime != TimeSpan.Zero
                ? (float) ((DateTime.Now - StartTime).TotalMilliseconds / _totalPlayTime.TotalMilliseconds)
                : 0;
        }

        private void tb_BackWindow_Click(object sender, EventArgs e)
        {
            if (OnBackWindow != null)
            {
                // Playback and the melody are stopped before the caller is told to go back.
                _melodyConfiguration.StopPlay();
                if (_useBackgroundMelody)
                {
                    _melodyConfiguration.StopBackgroundMelody();
                }
                OnBackWindow();
            }
        }

        /// <summary>
        /// Also called with null arguments by CompleteRecord and CreateFormCheckRecord. It ignores
        /// them.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (_useBackgroundMelody)
            {
                _melodyConfiguration.StopBackgroundMelody();
            }
            OnCompleteAction();
        }

        private void OnCompleteAction()
        {
            OnComplete?.Invoke();
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (OnSettingsOpen != null)
            {
                OnSettingsOpen();
            }
        }

        /// <summary>
        /// Applies the volume live. For example, a slider value of 40 gives 0.4.
        /// </summary>
        private void macTrackBar1_ValueChanged(object sender, decimal value)
        {
            _melodyConfiguration.SetVolum((float) (float) value / 100);
        }

        #endregion View Action

        /// <summary>
        /// Runs synchronously on the UI thread: stop first, then InitStep restores the start
        /// layout.
        /// </summary>
        public void StopRecord()
        {
            this.DoInvoke(() =>
            {
                StopTimer();
                InitStep();
            });
        }

        public void ShowWindowError()
        {
            // BeginInvoke shows the box later on the UI thread, so the caller does not wait for it
            // to close.
            this.DoBeginInvoke(() =>
            {
                MessageBox.Show(this, "Отсутствует устройство звукозаписи\nВнимание! Требуется вмешательство технического специалиста", "Ошибка устройство звукозаписи",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }

        /// <summary>
        /// Used when recording starts. Volume controls are shown and then hidden again if muted, so
        /// they remain only when the melody will actually play. The mute checkbox is hidden during
        /// recording. The PDF viewer opens at page 1.
        /// </summary>
        public void HideMainPanel()
        {
            if (_useBackgroundMelody)
            {
                VisableMelodyVoice(true);
                if (IsBackgroundMelody)
                {
                    VisableMelodyVoice(false);
                }

                OffCheckControl(false);
            }
            
            panelMain.Visible = false;
            panelToolBar.Visible = false;
            cmdButtonPlay.Visible = false;
            ShowTestPanel();
            SwapImageEvvetia(1);
        }

        public void ShowMainPanel()
        {
            // The test panel is hidden before the main panel is filled, because both share the
            // same container and are docked Fill when visible.
            HideTestPanel();
            panelMain.Visible = true;
            panelToolBar.Visible = true;
            cmdButtonPlay.Visible = true;
            panelMain.Dock=DockStyle.Fill;
        }

        public void HideTestPanel()
        {
            panelTest.Visible = false;
            panelTest.Dock=DockStyle.None;
        }

        public void ShowTestPanel()
        {
            panelTest.Visible = true;
            panelTest.Dock = DockStyle.Fill;
        }

        public void VisableMelodyVoice(bool flag)
        {
            lbMelody.Visible = flag;
            macTrackBar1.Visible = flag;
            panelImgMelody.Visible = flag;
        }

        /// <summary>
        /// Shows the checkbox only when the melody is enabled and the flag is true.
        /// </summary>
        public void OffCheckControl(bool flag)
        {
            offMelody.Visible = _useBackgroundMelody && flag;
        }

        public void VisableLinkSave(bool flag)
        {
            linkSaveTestRecord.Visible = flag;
        }

        /// <summary>
        /// Recording swaps to the PDF panel. Stopped restores the instructions, hides the volume
        /// controls and shows the save link. Each step runs synchronously on the UI thread.
        /// </summary>
        public void ToggleTestRecord(RecordStateButton state)
        {
            switch (state)
            {
                case RecordStateButton.Recording:
                    this.DoInvoke(HideMainPanel);
                    break;
                    case RecordStateButton.Stopped:
                    this.DoInvoke(ShowMainPanel);
                    this.DoInvoke(() =>
                    {
                        VisableMelodyVoice(false);
                        VisableLinkSave(true);
                    });
                    break;
            }
        }

        private void offMelody_CheckedChanged(object sender, EventArgs e)
        {
            BackgroundMelodyPlayDialog();
        }
        /// <summary>
        /// Checking the box asks for confirmation. OK mutes the melody. Any other result unchecks
        /// the box, which fires CheckedChanged again and ends in the branch that sets the mute flag
        /// to false.
        /// </summary>
        private void BackgroundMelodyPlayDialog()
        {
            if (offMelody.Checked)
            {
                if (new DialogMelody {ShowInTaskbar = false}.ShowDialog() == DialogResult.OK)
                {
                    _muteBackgorund = true;
                }
                else
                {
                    offMelody.Checked = false;
                }
            }
            else
            {
                if (!offMelody.Checked)
                {
                    _muteBackgorund = false;
                }
            }
        }

        /// <summary>
        /// Called with page 1 when recording starts and page 2 at second 15.
        /// </summary>
        private void SwapImageEvvetia(int step)
        {
          pdfViewer1.CurrentPage = step;
          pdfViewer1.Show();
        }

        public void CompleteRecord()
        {
            // Runs the same melody stop and OnComplete path as the next step, on the UI thread.
            this.DoInvoke(() => { btn_Next_Click(null, null); });
        }

        private void linkSaveTestRecord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveTestRecord();
        }

        protected virtual void OnOnSaveTestRecord(string obj)
        {
            OnSaveTestRecord?.Invoke(obj);
        }

        /// <summary>
        /// OnSaveTestRecord is raised synchronously and the file is checked right after. Handlers
        /// must therefore have written the file before they return, or the error message is shown.
        /// </summary>
        private void SaveTestRecord()
        {
            var save = new SaveFileDialog {Filter="Export(*.ogg)|*.ogg" };
            if (save.ShowDialog() == DialogResult.OK)
            {          
                OnOnSaveTestRecord(save.FileName);
                if (File.Exists(save.FileName))
                {
                    MessageBox.Show("Тестовая запись успешно сохранена.", "Сохранение тестовой записи", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("При сохранении файла произошла ошибка. ", "Сохранение тестовой записи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }

        /// <summary>
        /// Only Play has an effect. It sets State to Recorded directly, so no button update and no
        /// StateChanged follow.
        /// </summary>
        public void SetCommand(ButtonCommandPanel.ButtonCommandEnum command)
        {
            if (command == ButtonCommandPanel.ButtonCommandEnum.Play)
            {
                State = RecorderState.Recorded;
            }
        }

        public void CreateFormCheckRecord()
        {
            // Repaints before the modal dialog opens. OK completes the step, and any other result
            // raises OnCancelTestRecord.
            this.Update();
            CheckRecordForm checkRecord=new CheckRecordForm { StartPosition = FormStartPosition.CenterScreen , ShowInTaskbar = false};
            if (checkRecord.ShowDialog(this) == DialogResult.OK)
            {
                btn_Next_Click(null,null);
            }
            else
            {
                OnCancelTestRecord();
            }
           
        }

        /// <summary>
        /// Makes the text box writable only long enough to insert two images keyed "Record" and
        /// "Play". Any failure is logged and not thrown.
        /// </summary>
        public void PasteImage()
        {
            _logger.Info($"{nameof(PasteImage)}");
            try
            {
                var r = new RtfController(contentRTF) { ReadOnly = false };
                r.SetImage(Properties.Resources.record48white, "Record");
                r.SetImage(Properties.Resources.play48white, "Play");
                r.ReadOnly = true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);

            }
            _logger.Info($"end {nameof(PasteImage)}");
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container holds tmrElapsed and imageList1, so disposing it releases
            // both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. panelTest and panelMain share pn_registrationDataContainer,
        /// tmrElapsed ticks every 20 ms, and the volume slider runs 0–100 starting at 15.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordWriteView));
            this.panel13 = new System.Windows.Forms.Panel();
            this.pn_registrationDataContainer = new System.Windows.Forms.Panel();
            this.panelTest = new System.Windows.Forms.Panel();
            this.pdfViewer1 = new Evvetia.PdfViewer.PdfViewer();
            this.panelMain = new System.Windows.Forms.Panel();
            this.contentRTF = new System.Windows.Forms.RichTextBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.offMelody = new System.Windows.Forms.CheckBox();
            this.panelImgMelody = new System.Windows.Forms.Panel();
            this.macTrackBar1 = new XComponent.SliderBar.MACTrackBar();
            this.panel9 = new System.Windows.Forms.Panel();
            this.cmdButtonPlay = new Evvetia.Voice.Client.Core.Wizard.Controls.ButtonCommand();
            this.panel2 = new System.Windows.Forms.Panel();
            this.prgBar = new Evvetia.Voice.Client.Core.Wizard.Controls.ProgressBarPanel();
            this.lblTime1 = new Evvetia.Voice.Client.Core.Wizard.Controls.Blabel();
            this.microphoneLevel = new Evvetia.Voice.Client.Core.Wizard.Controls.MicrophoneLevel();
            this.lbMelody = new System.Windows.Forms.Label();
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.linkSaveTestRecord = new System.Windows.Forms.LinkLabel();
            this.tb_BackWindow = new Evvetia.Common.Controls.ColoredButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.gradientPanel2 = new Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.tmrElapsed = new System.Windows.Forms.Timer(this.components);
            this.pn_registrationDataContainer.SuspendLayout();
            this.panelTest.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelToolBar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel18.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel13
            // 
            this.panel13.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel13.Location = new System.Drawing.Point(8, 579);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(1249, 5);
            this.panel13.TabIndex = 4;
            // 
            // pn_registrationDataContainer
            // 
            this.pn_registrationDataContainer.Controls.Add(this.panelTest);
            this.pn_registrationDataContainer.Controls.Add(this.panelMain);
            this.pn_registrationDataContainer.Controls.Add(this.panel13);
            this.pn_registrationDataContainer.Controls.Add(this.panel17);
            this.pn_registrationDataContainer.Controls.Add(this.panelToolBar);
            this.pn_registrationDataContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_registrationDataContainer.Location = new System.Drawing.Point(0, 58);
            this.pn_registrationDataContainer.Name = "pn_registrationDataContainer";
            this.pn_registrationDataContainer.Padding = new System.Windows.Forms.Padding(8, 4, 8, 8);
            this.pn_registrationDataContainer.Size = new System.Drawing.Size(1265, 761);
            this.pn_registrationDataContainer.TabIndex = 5;
            // 
            // panelTest
            // 
            this.panelTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panelTest.Controls.Add(this.pdfViewer1);
            this.panelTest.Location = new System.Drawing.Point(1181, 4);
            this.panelTest.Name = "panelTest";
            this.panelTest.Size = new System.Drawing.Size(76, 541);
            this.panelTest.TabIndex = 37;
            this.panelTest.Visible = false;
            // 
            // pdfViewer1
            // 
            this.pdfViewer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pdfViewer1.BackDocumentColor = System.Drawing.Color.Gainsboro;
            this.pdfViewer1.CurrentPage = 0;
            this.pdfViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer1.Location = new System.Drawing.Point(0, 0);
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.Size = new System.Drawing.Size(76, 541);
            this.pdfViewer1.TabIndex = 1;
            this.pdfViewer1.FullVersion = false;
            this.pdfViewer1.ShowToolBar = false;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.Transparent;
            this.panelMain.BackgroundImage = global::Evvetia.Voice.Client.Core.Properties.Resources.big_wide_down;
            this.panelMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelMain.Controls.Add(this.contentRTF);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(8, 4);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1249, 575);
            this.panelMain.TabIndex = 36;
            // 
            // contentRTF
            // 
            this.contentRTF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentRTF.BackColor = System.Drawing.SystemColors.Window;
            this.contentRTF.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.contentRTF.BulletIndent = 2;
            this.contentRTF.Font = new System.Drawing.Font("Segoe UI Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contentRTF.HideSelection = false;
            this.contentRTF.Location = new System.Drawing.Point(22, 5);
            this.contentRTF.Name = "contentRTF";
            this.contentRTF.ReadOnly = true;
            this.contentRTF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.contentRTF.Size = new System.Drawing.Size(1212, 527);
            this.contentRTF.TabIndex = 1;
            this.contentRTF.Text = resources.GetString("contentRTF.Text");
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.offMelody);
            this.panel17.Controls.Add(this.panelImgMelody);
            this.panel17.Controls.Add(this.macTrackBar1);
            this.panel17.Controls.Add(this.panel9);
            this.panel17.Controls.Add(this.microphoneLevel);
            this.panel17.Controls.Add(this.lbMelody);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel17.Location = new System.Drawing.Point(8, 584);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(1249, 129);
            this.panel17.TabIndex = 21;
            // 
            // offMelody
            // 
            this.offMelody.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.offMelody.AutoSize = true;
            this.offMelody.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.offMelody.Location = new System.Drawing.Point(726, 18);
            this.offMelody.Name = "offMelody";
            this.offMelody.Size = new System.Drawing.Size(231, 24);
            this.offMelody.TabIndex = 2;
            this.offMelody.Text = "Отключить фоновую мелодию";
            this.offMelody.UseVisualStyleBackColor = true;
            this.offMelody.CheckedChanged += new System.EventHandler(this.offMelody_CheckedChanged);
            // 
            // panelImgMelody
            // 
            this.panelImgMelody.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImgMelody.BackgroundImage = global::Evvetia.Voice.Client.Core.Properties.Resources.Volume_32;
            this.panelImgMelody.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelImgMelody.Location = new System.Drawing.Point(971, 4);
            this.panelImgMelody.Name = "panelImgMelody";
            this.panelImgMelody.Size = new System.Drawing.Size(30, 30);
            this.panelImgMelody.TabIndex = 39;
            // 
            // macTrackBar1
            // 
            this.macTrackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.macTrackBar1.BackColor = System.Drawing.Color.Transparent;
            this.macTrackBar1.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.macTrackBar1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.macTrackBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.macTrackBar1.IndentHeight = 0;
            this.macTrackBar1.IndentWidth = 2;
            this.macTrackBar1.LargeChange = 1;
            this.macTrackBar1.Location = new System.Drawing.Point(971, 35);
            this.macTrackBar1.Maximum = 100;
            this.macTrackBar1.Minimum = 0;
            this.macTrackBar1.Name = "macTrackBar1";
            this.macTrackBar1.Size = new System.Drawing.Size(263, 20);
            this.macTrackBar1.TabIndex = 38;
            this.macTrackBar1.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.macTrackBar1.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.macTrackBar1.TickFrequency = 50;
            this.macTrackBar1.TickHeight = 3;
            this.macTrackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.macTrackBar1.TrackerBackLineColor = System.Drawing.Color.Black;
            this.macTrackBar1.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(163)))), ((int)(((byte)(192)))));
            this.macTrackBar1.TrackerSize = new System.Drawing.Size(3, 20);
            this.macTrackBar1.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(73)))), ((int)(((byte)(77)))));
            this.macTrackBar1.TrackLineHeight = 3;
            this.macTrackBar1.Value = 15;
            this.macTrackBar1.ValueChanged += new XComponent.SliderBar.ValueChangedHandler(this.macTrackBar1_ValueChanged);
            // 
            // panel9
            // 
            this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel9.Controls.Add(this.cmdButtonPlay);
            this.panel9.Controls.Add(this.panel2);
            this.panel9.Controls.Add(this.lblTime1);
            this.panel9.Location = new System.Drawing.Point(22, 48);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1166, 67);
            this.panel9.TabIndex = 15;
            // 
            // cmdButtonPlay
            // 
            this.cmdButtonPlay.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdButtonPlay.Location = new System.Drawing.Point(0, 0);
            this.cmdButtonPlay.Margin = new System.Windows.Forms.Padding(0);
            this.cmdButtonPlay.Name = "cmdButtonPlay";
            this.cmdButtonPlay.Size = new System.Drawing.Size(69, 67);
            this.cmdButtonPlay.TabIndex = 2;
            this.cmdButtonPlay.Click += new System.EventHandler(this.btnCommand_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.prgBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(986, 67);
            this.panel2.TabIndex = 3;
            // 
            // prgBar
            // 
            this.prgBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgBar.BackColor = System.Drawing.Color.DarkGray;
            this.prgBar.ColorSchema = Evvetia.Voice.Client.Core.Wizard.Controls.ProgressBarPanel.ColorSchemaEnum.Green;
            this.prgBar.Location = new System.Drawing.Point(72, 36);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(796, 3);
            this.prgBar.TabIndex = 1;
            this.prgBar.Value = 0F;
            // 
            // lblTime1
            // 
            this.lblTime1.BorderColor = System.Drawing.Color.Empty;
            this.lblTime1.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblTime1.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTime1.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTime1.Location = new System.Drawing.Point(986, 0);
            this.lblTime1.Name = "lblTime1";
            this.lblTime1.Size = new System.Drawing.Size(180, 67);
            this.lblTime1.TabIndex = 18;
            this.lblTime1.Text = "00:00";
            this.lblTime1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // microphoneLevel
            // 
            this.microphoneLevel.Location = new System.Drawing.Point(94, 11);
            this.microphoneLevel.Name = "microphoneLevel";
            this.microphoneLevel.Size = new System.Drawing.Size(211, 23);
            this.microphoneLevel.TabIndex = 0;
            this.microphoneLevel.Value = 0F;
            this.microphoneLevel.Visible = false;
            // 
            // lbMelody
            // 
            this.lbMelody.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMelody.BackColor = System.Drawing.Color.Transparent;
            this.lbMelody.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.lbMelody.Location = new System.Drawing.Point(1020, 3);
            this.lbMelody.Name = "lbMelody";
            this.lbMelody.Size = new System.Drawing.Size(207, 31);
            this.lbMelody.TabIndex = 23;
            this.lbMelody.Text = "Громкость фоновой мелодии";
            this.lbMelody.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.linkSaveTestRecord);
            this.panelToolBar.Controls.Add(this.tb_BackWindow);
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelToolBar.Location = new System.Drawing.Point(8, 713);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(1249, 40);
            this.panelToolBar.TabIndex = 34;
            // 
            // linkSaveTestRecord
            // 
            this.linkSaveTestRecord.AutoSize = true;
            this.linkSaveTestRecord.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkSaveTestRecord.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.linkSaveTestRecord.Location = new System.Drawing.Point(199, 12);
            this.linkSaveTestRecord.Name = "linkSaveTestRecord";
            this.linkSaveTestRecord.Size = new System.Drawing.Size(209, 21);
            this.linkSaveTestRecord.TabIndex = 17;
            this.linkSaveTestRecord.TabStop = true;
            this.linkSaveTestRecord.Text = "Сохранить тестовую запись";
            this.linkSaveTestRecord.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSaveTestRecord_LinkClicked);
            // 
            // tb_BackWindow
            // 
            this.tb_BackWindow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tb_BackWindow.BackgroundImage")));
            this.tb_BackWindow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tb_BackWindow.ColorSchema = Evvetia.Common.Controls.ColoredButton.ButtonColorEnum.Gray;
            this.tb_BackWindow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.tb_BackWindow.Dock = System.Windows.Forms.DockStyle.Left;
            this.tb_BackWindow.FlatAppearance.BorderSize = 0;
            this.tb_BackWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tb_BackWindow.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.tb_BackWindow.ForeColor = System.Drawing.Color.White;
            this.tb_BackWindow.Location = new System.Drawing.Point(0, 0);
            this.tb_BackWindow.Name = "tb_BackWindow";
            this.tb_BackWindow.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.tb_BackWindow.Size = new System.Drawing.Size(171, 40);
            this.tb_BackWindow.TabIndex = 16;
            this.tb_BackWindow.Text = "Назад";
            this.tb_BackWindow.UseVisualStyleBackColor = false;
            this.tb_BackWindow.Click += new System.EventHandler(this.tb_BackWindow_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel18);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(30, 10, 30, 10);
            this.panel1.Size = new System.Drawing.Size(1265, 58);
            this.panel1.TabIndex = 4;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.gradientPanel2);
            this.panel18.Controls.Add(this.label13);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(30, 10);
            this.panel18.Name = "panel18";
            this.panel18.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.panel18.Size = new System.Drawing.Size(1205, 41);
            this.panel18.TabIndex = 27;
            // 
            // gradientPanel2
            // 
            this.gradientPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gradientPanel2.Location = new System.Drawing.Point(40, 38);
            this.gradientPanel2.Name = "gradientPanel2";
            this.gradientPanel2.Size = new System.Drawing.Size(1165, 3);
            this.gradientPanel2.TabIndex = 24;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Segoe UI Light", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.label13.Location = new System.Drawing.Point(30, -13);
            this.label13.Margin = new System.Windows.Forms.Padding(0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(533, 54);
            this.label13.TabIndex = 23;
            this.label13.Text = "Запись тестового сообщения";
            // 
            // tmrElapsed
            // 
            this.tmrElapsed.Interval = 20;
            this.tmrElapsed.Tick += new System.EventHandler(this.tmrElapsed_Tick);
            // 
            // RecordWriteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pn_registrationDataContainer);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "RecordWriteView";
            this.Size = new System.Drawing.Size(1265, 819);
            this.pn_registrationDataContainer.ResumeLayout(false);
            this.panelTest.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelToolBar.ResumeLayout(false);
            this.panelToolBar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
