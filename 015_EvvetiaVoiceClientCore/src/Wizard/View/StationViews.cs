/*
 * Builds the participant-station screens on one frame that docks a text, document or list above a
 * right-to-left row of buttons. Each view raises events or callbacks on button clicks and takes
 * its data through setters and Init methods, so presenters drive the flow. The melody screens
 * share a base that keeps at most one selected player and pushes slider changes into the melody
 * configuration. The KIM-number recorder never changes its own state: it asks through
 * StateChanging and redraws when StateChanged is called back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    /// <summary>
    /// The frame of the participant's screens: a text or document above, a row of buttons below
    /// </summary>
    public class StationViewBase : WizardViewBase
    {
        /// <summary>
        /// RightToLeft puts the first added button at the far right, so each later AddButton call
        /// lands to the left of the ones before it.
        /// </summary>
        protected readonly FlowLayoutPanel ButtonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(10) };

        public StationViewBase()
        {
            BackColor = Color.FromArgb(242, 242, 242);
            Font = new Font("Tahoma", 12F);
            // The button row is added first; content added later through AddText or AddDocument is
            // brought to the front, so it docks last and fills what the row leaves.
            Controls.Add(ButtonsPanel);
        }

        protected Button AddButton(string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(180, 44), BackColor = Color.FromArgb(192, 255, 192) };
            button.Click += (s, e) => click();
            ButtonsPanel.Controls.Add(button);
            return button;
        }

        protected Label AddText(string text)
        {
            var label = new Label { Dock = DockStyle.Fill, Text = text, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 16F) };
            Controls.Add(label);
            label.BringToFront();
            return label;
        }

        protected PdfViewer.PdfViewer AddDocument()
        {
            var viewer = new PdfViewer.PdfViewer { Dock = DockStyle.Fill };
            Controls.Add(viewer);
            viewer.BringToFront();
            return viewer;
        }
    }

    /// <summary>
    /// Экзамен завершен: следующий участник или сохранение ответов
    /// </summary>
    public class FinishView : StationViewBase, IFinishView, IAutoRegystry<IFinishView>
    {
        public FinishView()
        {
            AddText("Экзамен завершен. Спасибо!");
            // Added first, so it sits rightmost, with Следующий участник to its left.
            AddButton("Сохранить ответы", () => ToExportResult?.Invoke());
            AddButton("Следующий участник", () => ToNextRegistrationNumber?.Invoke());
        }

        public event Action ToNextRegistrationNumber;
        public event Action ToExportResult;
    }

    /// <summary>
    /// Инструкция участника
    /// </summary>
    public class EvvetiaInstructionsView : StationViewBase, IEvvetiaInstructionsView, IAutoRegystry<IEvvetiaInstructionsView>
    {
        private readonly PdfViewer.PdfViewer _viewer;

        public EvvetiaInstructionsView()
        {
            _viewer = AddDocument();
            AddButton("Далее", () => Next?.Invoke());
        }

        public event Action Next;

        public bool IsOvz { get; set; }

        public void ShowPage(byte[] document) => _viewer.ShowPage(document);
    }

    /// <summary>
    /// Тестовый КИМ на экране
    /// </summary>
    public class DemoEvvetiaShowView : StationViewBase, IDemoEvvetiaShowView, IAutoRegystry<IDemoEvvetiaShowView>
    {
        private readonly PdfViewer.PdfViewer _viewer;
        private readonly Label _pages = new Label { AutoSize = true, Padding = new Padding(10) };

        public DemoEvvetiaShowView()
        {
            _viewer = AddDocument();
            _viewer.PdfEnable = true;
            // The preparation step offers "Выполнено" once the KIM was read to its last page
            _viewer.OnEndDocument += () => Core.Loggers.Events.TestEvvetiaShowAllPages(true);
            AddButton("Назад", () => OnPreviosWindow?.Invoke());
            // Added after the Назад button, so the page counter sits to its left in the
            // right-to-left row.
            ButtonsPanel.Controls.Add(_pages);
        }

        /// <summary>
        /// A settable Action rather than an event, so assigning it replaces any earlier handler
        /// instead of adding one.
        /// </summary>
        public Action OnPreviosWindow { get; set; }

        public void ShowPage(byte[] pdfDocument) => _viewer.ShowPage(pdfDocument);

        public void SetPagesTitle(int pageNum, int pageCount) => _pages.Text = $"Страница {pageNum} из {pageCount}";

        public void Clear()
        {
            _viewer.Clear();
            _pages.Text = string.Empty;
        }
    }

    /// <summary>
    /// Прослушивание записанных ответов участника
    /// </summary>
    public class EvvetiaResultPlayerView : StationViewBase, IEvvetiaResultPlayerView, IAutoRegystry<IEvvetiaResultPlayerView>
    {
        private readonly ListBox _records = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };
        /// <summary>
        /// The one player started by Прослушать, kept so that Stop can dispose it before another
        /// starts or the step is left.
        /// </summary>
        private ISoundPlayer _player;

        public EvvetiaResultPlayerView()
        {
            Controls.Add(_records);
            _records.BringToFront();
            _records.Format += (s, e) =>
            {
                // Items are the KeyValuePair entries from InitStep; the key is the answer number
                // and the duration is written as minutes and seconds, so key 2 with 95 seconds
                // shows as Ответ 2: 01:35.
                var item = (KeyValuePair<int, IRecord>)e.ListItem;
                e.Value = $"Ответ {item.Key}: {item.Value.Duration:mm\\:ss}";
            };
            AddButton("Далее", () =>
            {
                Stop();
                Next?.Invoke();
            });
            AddButton("Стоп", Stop);
            AddButton("Прослушать", () =>
            {
                // Stops any current playback first, so at most one answer plays; with nothing
                // selected, the click only stops.
                Stop();
                if (_records.SelectedItem is KeyValuePair<int, IRecord> item)
                    _player = item.Value.Play();
            });
        }

        public event Action Next;

        public void InitStep(List<KeyValuePair<int, IRecord>> toList)
        {
            _records.Items.Clear();
            // The list replaces all earlier items; the first entry is preselected so Прослушать
            // works at once, and an empty list leaves no selection.
            _records.Items.AddRange(toList.Cast<object>().ToArray());
            if (_records.Items.Count > 0)
                _records.SelectedIndex = 0;
        }

        private void Stop()
        {
            _player?.Dispose();
            _player = null;
        }
    }

    /// <summary>
    /// Начало экзамена участника
    /// </summary>
    public class ActivationExam : StationViewBase, IActivationExam
    {
        private readonly Label _text;

        public ActivationExam()
        {
            _text = AddText(string.Empty);
            AddButton("Начать экзамен", () => OnStart?.Invoke());
            AddButton("Назад", () => OnPrev?.Invoke());
        }

        public event Action OnStart;
        public event Action OnPrev;

        /// <summary>
        /// A missing EvvetiaRegistration puts an empty number in the text rather than throwing.
        /// </summary>
        public void InitData(EvvetiaDataSelected info) =>
            _text.Text = $"Номер КИМ: {info.EvvetiaRegistration?.EvvetiaNumber}{Environment.NewLine}Нажмите «Начать экзамен»";
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    using Evvetia.Voice.Client.Core.Wizard.Configuration;
    using Evvetia.Voice.Client.Core.Wizard.Controls;
    using XComponent.SliderBar;

    /// <summary>
    /// A list of melodies to listen to and choose from, with a volume slider
    /// </summary>
    public class MelodyViewBase : StationViewBase
    {
        /// <summary>
        /// Holds only PlayerBackgroundMelody controls; Players, SelectedIndex and the titles are
        /// all derived from its child list.
        /// </summary>
        private readonly FlowLayoutPanel _melodies = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(20) };
        /// <summary>
        /// The slider runs from 0 to 100 and is read through Volume as a fraction: the start value
        /// 70 gives 0.7.
        /// </summary>
        private readonly MACTrackBar _volume = new MACTrackBar { Dock = DockStyle.Bottom, Height = 40, Minimum = 0, Maximum = 100, Value = 70 };

        public MelodyViewBase(string caption)
        {
            Controls.Add(_melodies);
            Controls.Add(_volume);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, Text = caption, TextAlign = ContentAlignment.MiddleCenter });
            // Brought to the front so the list docks last and fills the space between the caption
            // at the top and the slider at the bottom.
            _melodies.BringToFront();
            _volume.ValueChanged += (s, v) =>
            {
                // The configuration is resolved from the container on every change; the volume is
                // applied there before OnVolume listeners hear of it.
                ApplyVolume(AutofacBuilder.Get<IBackGroundMelodyConfiguration>(), Volume);
                OnVolume?.Invoke(Volume);
            };
        }

        public event Action<float> OnVolume;

        protected float Volume => _volume.Value / 100f;

        /// <summary>
        /// Virtual so a screen can route the level elsewhere; VolumeLevelMusicView sends it through
        /// SetEvvetiaVolume instead of SetVolum.
        /// </summary>
        protected virtual void ApplyVolume(IBackGroundMelodyConfiguration melody, float volume) => melody.SetVolum(volume);

        /// <summary>
        /// Gives -1 when no player reports SelectMelody, and BackGroundMusicView passes that value
        /// on unchanged.
        /// </summary>
        protected int SelectedIndex => Players.FindIndex(x => x.SelectMelody);

        private List<PlayerBackgroundMelody> Players => _melodies.Controls.OfType<PlayerBackgroundMelody>().ToList();

        public void ClearMelody()
        {
            // Each player is stopped before removal, so nothing plays on from a control that has
            // left the panel; emptying the panel also restarts title numbering at 1.
            Players.ForEach(x => x.Stop());
            _melodies.Controls.Clear();
        }

        public void AddMelody(byte[] melody)
        {
            // Numbered from the current child count: with two players present, the new one is
            // titled Мелодия 3.
            var player = new PlayerBackgroundMelody(true) { Melody = melody, Title = $"Мелодия {_melodies.Controls.Count + 1}" };
            // Selecting a player deselects every player that does not match its id through
            // IsEquals, keeping at most one chosen.
            player.OnSelected += id => Players.Where(x => !x.IsEquals(id)).ToList().ForEach(x => x.Deselect(this));
            _melodies.Controls.Add(player);
        }

        public void ClearSelection() => Players.ForEach(x => x.Clear());

        protected void StopAll() => Players.ForEach(x => x.Stop());
    }

    /// <summary>
    /// Уровень громкости голоса экзаменатора
    /// </summary>
    public class VolumeLevelMusicView : MelodyViewBase, IVolumeLeveMusicView
    {
        public VolumeLevelMusicView() : base("Прослушайте запись и установите удобный уровень громкости")
        {
            AddButton("Далее", () =>
            {
                StopAll();
                // Playback ends before the chosen level is reported; a slider at 45 reports 0.45.
                OnComplete?.Invoke(Volume);
            });
        }

        public event Action<float> OnComplete;

        protected override void ApplyVolume(IBackGroundMelodyConfiguration melody, float volume) => melody.SetEvvetiaVolume(volume);
    }

    /// <summary>
    /// Выбор фоновой мелодии
    /// </summary>
    public class BackGroundMusicView : MelodyViewBase, IBackGroundMusicView
    {
        public BackGroundMusicView() : base("Выберите фоновую мелодию и ее громкость")
        {
            AddButton("Далее", () =>
            {
                StopAll();
                // Reports the chosen melody's index, -1 if none was picked, together with the
                // volume fraction.
                OnComplete?.Invoke(SelectedIndex, Volume);
            });
        }

        public event Action<int, float> OnComplete;
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    using Evvetia.Common.Extensions;
    using Evvetia.Voice.Client.Core.Wizard.View.RecordState;

    /// <summary>
    /// Запись номера КИМ: участник произносит номер, слушает запись и переходит дальше
    /// </summary>
    public class EvvetiaNumberRecorderView : StationViewBase, IEvvetiaNumberRecorderView, IAutoRegystry<IEvvetiaNumberRecorderView>
    {
        private readonly Label _text;
        private readonly ProgressBar _level = new ProgressBar { Dock = DockStyle.Top, Height = 14, Maximum = 100 };
        private readonly Label _time = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Button _record;
        private readonly Button _play;
        private readonly Button _next;
        private TimeSpan _playTime;
        /// <summary>
        /// The recording's length; besides the time label, it makes Далее available in the Stopped
        /// state once it is above zero.
        /// </summary>
        private TimeSpan _totalPlayTime;

        public EvvetiaNumberRecorderView()
        {
            _text = AddText(string.Empty);
            Controls.Add(_time);
            Controls.Add(_level);
            _next = AddButton("Далее", () => Next?.Invoke());
            // Toggles: while playing it asks for Stopped, otherwise for Play; the button is
            // disabled during recording.
            _play = AddButton("Прослушать", () => DoAction(State == RecorderState.Play ? RecorderState.Stopped : RecorderState.Play));
            _record = AddButton("Записать", () => DoAction(State == RecorderState.Recording ? RecorderState.Recorded : RecorderState.Recording));
            var settings = new LinkLabel { Text = "Настройки микрофона", AutoSize = true, Padding = new Padding(10) };
            settings.LinkClicked += (s, e) => OnShowSettings?.Invoke();
            ButtonsPanel.Controls.Add(settings);
        }

        public event Action<RecorderState> StateChanging;
        public event Action Next;
        public event Action OnShowSettings;

        /// <summary>
        /// Changed only by StateChanged and InitStep; DoAction leaves it as it is.
        /// </summary>
        public RecorderState State { get; private set; }

        public TimeSpan PlayTime
        {
            set
            {
                _playTime = value;
                ShowTime();
            }
        }

        public TimeSpan TotalPlayTime
        {
            set
            {
                _totalPlayTime = value;
                ShowTime();
            }
        }

        public LevelUpdatedEventArgs LevelUpdated
        {
            // Level is scaled to percent and clamped to the bar's 0 to 100 range: 0.42 gives 42,
            // 1.3 gives 100 and a negative value gives 0.
            set => this.DoBeginInvoke(() => _level.Value = (int)Math.Max(0, Math.Min(100, value.Level * 100)));
        }

        public void BindData(EvvetiaDataSelected info) =>
            _text.Text = $"Нажмите «Записать» и четко произнесите номер КИМ: {info.EvvetiaRegistration?.EvvetiaNumber}";

        /// <summary>
        /// Only requests a state; nothing changes on screen until the listener answers with
        /// StateChanged.
        /// </summary>
        public void DoAction(RecorderState newState) => StateChanging?.Invoke(newState);

        public void StateChanged(RecorderState state)
        {
            this.DoBeginInvoke(() =>
            {
                State = state;
                _record.Text = state == RecorderState.Recording ? "Остановить запись" : "Записать";
                _play.Text = state == RecorderState.Play ? "Остановить" : "Прослушать";
                _play.Enabled = state != RecorderState.Recording;
                // && binds before ||: Далее is on when Recorded, or when Stopped after a recording
                // of non-zero length, so Stopped with a total of 00:05 enables it but the fresh
                // Stopped from InitStep does not.
                _next.Enabled = state == RecorderState.Recorded || state == RecorderState.Stopped && _totalPlayTime > TimeSpan.Zero;
            });
        }

        public void InitStep()
        {
            // Resets times and state directly, without raising StateChanging, and disables Далее
            // and Прослушать until a recording exists; the label then shows 00:00 / 00:00.
            _totalPlayTime = _playTime = TimeSpan.Zero;
            State = RecorderState.Stopped;
            _next.Enabled = false;
            _play.Enabled = false;
            ShowTime();
        }

        private void ShowTime() => this.DoBeginInvoke(() => _time.Text = $"{_playTime:mm\\:ss} / {_totalPlayTime:mm\\:ss}");
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    using System.IO;
    using Evvetia.Common.Extensions;
    using Evvetia.Voice.Client.Core.Wizard.Dialogs;
    using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;

    /// <summary>
    /// Сохранение ответов: записанные участники, выбор диска и переход к экспорту
    /// </summary>
    public class SaveResultView : WizardViewBase, ISaveResultView, IAutoRegystry<ISaveResultView>
    {
        private readonly Label _info = new Label { Dock = DockStyle.Top, Height = 80, Padding = new Padding(10) };
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AutoGenerateColumns = false
        };
        private readonly CheckBox _decode = new CheckBox { Text = "Сохранить расшифрованные записи", AutoSize = true, Visible = false };
        private readonly Button _export = new Button { Text = "Перейти к экспорту", AutoSize = true, MinimumSize = new Size(180, 36) };
        /// <summary>
        /// The list last passed to InitData; Save hands this same instance to OnSaveToDrive and
        /// rebinds it afterwards.
        /// </summary>
        private List<EvvetiaExportItem> _data = new List<EvvetiaExportItem>();

        public SaveResultView()
        {
            BackColor = Color.FromArgb(242, 242, 242);
            Font = new Font("Tahoma", 10F);
            // Columns bind by DataPropertyName to EvvetiaExportItem properties;
            // AutoGenerateColumns is off, so only these six appear.
            foreach (var column in new[] { ("EvvetiaNumber", "Номер КИМ"), ("RegistrationNumber", "Номер бланка"), ("RecordCount", "Записей"), ("StartTime", "Начало"), ("TotalTimeFormatted", "Длительность"), ("IsSaved", "Сохранено") })
                _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = column.Item1, HeaderText = column.Item2 });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var save = new Button { Text = "Сохранить ответы", AutoSize = true, MinimumSize = new Size(180, 36), BackColor = Color.FromArgb(192, 255, 192) };
            save.Click += (s, e) => Save();
            _export.Click += (s, e) => OnExport?.Invoke();
            // Right to left: Сохранить ответы sits rightmost, then the export button, then the
            // decode check box, which starts hidden.
            buttons.Controls.AddRange(new Control[] { save, _export, _decode });
            Controls.Add(_grid);
            Controls.Add(buttons);
            // The grid is added first and the info label last, so the info strip and button row
            // dock at the top and bottom before the grid fills the rest.
            Controls.Add(_info);
        }

        public event Action<DriveInfo, List<EvvetiaExportItem>, bool> OnSaveToDrive;
        public event Action OnExport;

        public void DecodeRecords(bool isDecode) => _decode.Checked = isDecode;

        public void InitData(List<EvvetiaExportItem> data)
        {
            _data = data;
            // Clearing DataSource first forces a rebind even when the same list comes back, so
            // changed values such as IsSaved are shown.
            _grid.DataSource = null;
            _grid.DataSource = data;
        }

        public void SetUseCsp(bool isUse) => _export.Visible = isUse;

        public void SetInfoText(string text) => _info.Text = text;

        private void Save()
        {
            var dialog = new SelectDriveDialog();
            // A cancelled dialog or an empty drive choice ends the save without raising anything.
            if (dialog.ShowDialog(ParentForm) != DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedDrive))
                return;
            OnSaveToDrive?.Invoke(new DriveInfo(dialog.SelectedDrive), _data, _decode.Checked);
            this.DoInvoke(() => InitData(_data));
        }
    }
}
