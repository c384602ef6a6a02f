/*
 * Defines the station's small WinForms dialogs on one base, DialogBase, which supplies a filled
 * message label, a bottom right-to-left button row and AddButton, which binds OK/Yes buttons to
 * Enter and Cancel/No buttons to Esc. Each dialog sets its caption and message, adds its own
 * controls and buttons, and its caller reads the outcome from DialogResult or from a property that
 * yields a value only after OK. Several dialogs read current station data through
 * Core.Loggers.Events or the service locator at construction or click time. Long work runs on the
 * thread pool while a form shows progress. The MVP namespace relays password-entry events, and
 * DialogService wraps any control in a fixed dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonServiceLocator;
using Evvetia.Common.Dialog;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.FileManager;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    /// <summary>
    /// The look shared by the station's small dialogs: a message and a row of buttons
    /// </summary>
    public class DialogBase : Form
    {
        protected readonly Label MessageLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(10) };
        /// <summary>
        /// With right-to-left flow, the first button added sits at the right edge, and each later
        /// AddButton lands to the left of the previous one.
        /// </summary>
        protected readonly FlowLayoutPanel Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };

        public DialogBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            Font = new Font("Tahoma", 9F);
            ClientSize = new Size(480, 180);
            // Docked controls are laid out starting from the last one added, so the button row
            // takes the bottom strip and the label fills what remains. Subclasses that add a Fill
            // control call BringToFront on it so that it is laid out last in the same way.
            Controls.Add(MessageLabel);
            Controls.Add(Buttons);
        }

        /// <summary>
        /// A question answered by a negative (Cancel) and a positive (OK) button
        /// </summary>
        protected DialogBase(string title, string question, string no, string yes) : this()
        {
            Text = title;
            MessageLabel.Text = question;
            // The negative button is added first and so sits at the right edge, with the positive
            // one to its left; Enter answers OK and Esc answers Cancel.
            AddButton(no, DialogResult.Cancel);
            AddButton(yes, DialogResult.OK);
        }

        /// <summary>
        /// Setting the button's DialogResult makes a click close a modal form with that result. OK
        /// and Yes become the AcceptButton and Cancel and No the CancelButton. When several
        /// qualify, the last one added wins, and results such as Abort or Retry are bound to
        /// neither key.
        /// </summary>
        protected Button AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(90, 28), DialogResult = result };
            Buttons.Controls.Add(button);
            if (result == DialogResult.OK || result == DialogResult.Yes)
                AcceptButton = button;
            if (result == DialogResult.Cancel || result == DialogResult.No)
                CancelButton = button;
            return button;
        }

        /// <summary>
        /// A modal dialog hidden by its caller ends as a dialog ends: under Mono a hidden modal form
        /// leaves its owner disabled
        /// </summary>
        public new void Hide()
        {
            // Because Hide is declared with new, this version runs only through a reference typed
            // as DialogBase or a subclass; a call through a Form or Control reference still runs
            // the base Hide.
            if (Modal)
                Close();
            else
                base.Hide();
        }
    }

    /// <summary>
    /// Окно ожидания длительной операции
    /// </summary>
    public class WaitingForm : DialogBase, global::Evvetia.Common.MVP.IWaitingForm
    {
        private readonly Button _close;

        public WaitingForm(bool closable)
        {
            // Without a control box, the window closes only through the optional Close button or
            // from code.
            ControlBox = false;
            ClientSize = new Size(420, 110);
            _close = AddButton("Закрыть", DialogResult.Cancel);
            // The Close button always exists; closable only sets the visibility of the row that
            // holds it.
            Buttons.Visible = closable;
            // Added last, the progress bar is laid out first and takes the very bottom, below the
            // button row.
            Controls.Add(new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 16 });
        }

        public void Run(IWin32Window owner, string message, bool showDialog = false)
        {
            MessageLabel.Text = message;
            // With no owner there is nothing to centre on, so the form is centred on the screen.
            StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            // With showDialog the call blocks until the form closes; otherwise Show returns at
            // once and the form stays up until something closes it.
            if (showDialog)
                ShowDialog(owner);
            else
                Show(owner);
        }

        public void Run(IWin32Window owner, string message, string closeButtonText, bool showDialog = false)
        {
            _close.Text = closeButtonText;
            // A null or empty caption hides the button row, overriding the closable flag given to
            // the constructor.
            Buttons.Visible = !string.IsNullOrEmpty(closeButtonText);
            Run(owner, message, showDialog);
        }
    }

    /// <summary>
    /// Выбор устройства записи (микрофона)
    /// </summary>
    public class DeviceForm : DialogBase, IDeviceForm
    {
        private readonly ListBox _devices = new ListBox { Dock = DockStyle.Fill };

        public DeviceForm(IEnumerable<string> devices)
        {
            Text = "Выбор микрофона";
            MessageLabel.Visible = false;
            Controls.Add(_devices);
            // The list is added after the button row, so without BringToFront it would be laid out
            // first and fill the whole client area underneath the buttons.
            _devices.BringToFront();
            AddButton("Отмена", DialogResult.Cancel);
            AddButton("Выбрать", DialogResult.OK);
            Source(devices);
            // OnClose fires on every close, whatever the result, cancel included.
            FormClosed += (s, e) => OnClose?.Invoke();
        }

        public event Action OnClose;

        /// <summary>
        /// Can be called again to replace the list; earlier items and the earlier selection are
        /// discarded.
        /// </summary>
        public void Source(IEnumerable<string> devices)
        {
            _devices.Items.Clear();
            _devices.Items.AddRange(devices.Cast<object>().ToArray());
            // Preselects the recorder stored in the auditorium info when it is in the list,
            // otherwise the first device. An empty list leaves no selection, and a missing stored
            // device is looked up as an empty string.
            var current = Core.Loggers.Events.GetAuditoriumInfo()?.AudioDeviceRecorder;
            _devices.SelectedItem = _devices.Items.Contains(current ?? string.Empty) ? current : _devices.Items.Cast<object>().FirstOrDefault();
        }

        /// <summary>
        /// The chosen device, or null when the choice was cancelled
        /// </summary>
        public string GetDevice() => DialogResult == DialogResult.OK ? _devices.SelectedItem as string : null;
    }

    /// <summary>
    /// Выбор диска (флеш-накопителя)
    /// </summary>
    public class SelectDriveDialog : DialogBase
    {
        private readonly ListBox _drives = new ListBox { Dock = DockStyle.Fill };
        private readonly Label _error = new Label { Dock = DockStyle.Bottom, ForeColor = Color.DarkRed, Height = 36 };
        private readonly Button _ok;

        public SelectDriveDialog()
        {
            Text = "Выбор диска";
            ClientSize = new Size(480, 260);
            // The message moves to a fixed top strip so the drive list can fill the space between
            // it and the error label.
            MessageLabel.Dock = DockStyle.Top;
            MessageLabel.Height = 40;
            HeaderText = "Выберите флеш-накопитель";
            ErrorInfo = "вставьте флеш-накопитель";
            Controls.Add(_drives);
            Controls.Add(_error);
            // Same reason as in DeviceForm: the list must be laid out after the label, error strip
            // and buttons.
            _drives.BringToFront();
            AddButton("Отмена", DialogResult.Cancel);
            _ok = AddButton("Выбрать", DialogResult.OK);
            // Refresh has no DialogResult, so it reloads the list without closing. It is added
            // after OK and so sits to OK's left.
            var refresh = new Button { Text = "Обновить", AutoSize = true };
            refresh.Click += (s, e) => LoadDrives();
            Buttons.Controls.Add(refresh);
            // OK is enabled only while a drive is selected.
            _drives.SelectedIndexChanged += (s, e) => _ok.Enabled = _drives.SelectedItem != null;
            // The list is first filled when the form loads, not in the constructor.
            Load += (s, e) => LoadDrives();
        }

        public string HeaderText
        {
            get => MessageLabel.Text;
            set => MessageLabel.Text = value;
        }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// Null unless the dialog ended with OK; otherwise the root path of the chosen drive.
        /// </summary>
        public string SelectedDrive => DialogResult == DialogResult.OK ? _drives.SelectedItem as string : null;

        private void LoadDrives()
        {
            _drives.Items.Clear();
            // Only drives reporting IsReady are listed.
            var drives = DriveInfo.GetDrives().Where(d => d.IsReady).ToList();
            // Removable drives first; a station without them may still save to another disk
            foreach (var drive in drives.Where(d => d.IsRemovable()).Concat(drives.Where(d => !d.IsRemovable())))
                _drives.Items.Add(drive.RootDirectory.FullName);
            // With an empty list the error label shows the not-found text followed by ErrorInfo;
            // otherwise it is cleared.
            _error.Text = _drives.Items.Count == 0 ? "Диск не найден: " + ErrorInfo : string.Empty;
            if (_drives.Items.Count > 0)
                _drives.SelectedIndex = 0;
            // With no drive there is nothing to choose; a refresh that finds one enables it again
            _ok.Enabled = _drives.SelectedItem != null;
        }
    }

    /// <summary>
    /// Подтверждение экспорта найденных работ
    /// </summary>
    public class ExportConfirmationDlg : DialogBase
    {
        private readonly CheckBox _toZip = new CheckBox { Dock = DockStyle.Bottom, Text = "Сохранить ответы в архив", Height = 28, Padding = new Padding(10, 0, 0, 0) };

        public ExportConfirmationDlg(DateTime examDate, List<Dto.Station> works, bool hasOldPackagesOrBlanks, bool isOmega)
        {
            Text = "Экспорт пакета";
            ClientSize = new Size(520, 260);
            // Region is padded to two digits and Ppe to four, so region 7 with Ppe 12 shows as
            // 07-0012 followed by the file name, one line per work.
            MessageLabel.Text = $"Дата экзамена: {examDate:dd.MM.yyyy}{Environment.NewLine}" +
                                $"Найдено станций с ответами: {works.Count}{Environment.NewLine}" +
                                string.Join(Environment.NewLine, works.Select(w => $"{w.Region:00}-{w.Ppe:0000} {w.FileName}")) +
                                (hasOldPackagesOrBlanks ? Environment.NewLine + "На диске есть пакеты и бланки прошлых экспортов, они будут удалены." : string.Empty) +
                                Environment.NewLine + "Выполнить экспорт?";
            // The archive choice is offered only for isOmega.
            _toZip.Visible = isOmega;
            Controls.Add(_toZip);
            // These are Yes and No results, so AddButton makes Yes the Enter button and No the Esc
            // button.
            AddButton("Нет", DialogResult.No);
            AddButton("Да", DialogResult.Yes);
        }

        /// <summary>
        /// False whenever the box is hidden, even if it was checked.
        /// </summary>
        public bool ToZip => _toZip.Visible && _toZip.Checked;
    }

    /// <summary>
    /// Ход копирования ответов
    /// </summary>
    public class ExportProgressForm : DialogBase
    {
        /// <summary>
        /// A maximum of 1000 lets the bar move in tenths of a percent.
        /// </summary>
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 20, Maximum = 1000 };

        public ExportProgressForm()
        {
            Text = "Сохранение ответов";
            ControlBox = false;
            ClientSize = new Size(420, 100);
            MessageLabel.Text = "Выполняется сохранение ответов, подождите...";
            // With no control box and a hidden button row, the form has no close path of its own.
            Buttons.Visible = false;
            Controls.Add(_progress);
        }

        /// <summary>
        /// Shows the form and runs the work off the UI thread
        /// </summary>
        public void Show(IWin32Window owner, Func<Task> work)
        {
            Show(owner);
            // Show has already returned, and the work then starts on the thread pool. The returned
            // task is not awaited, so nothing here closes the form when the work ends.
            Task.Run(work);
        }

        public void Progress(ExportProgressEventArgs e)
        {
            // Scales bytes to 0..1000. For example, 512 of 2048 bytes gives 512 * 1000 / 2048 =
            // 250. A zero total gives 0, and a current count above the total is capped at 1000.
            _progress.Value = e.TotalBytes == 0 ? 0 : (int)Math.Min(1000, e.CurrentBytes * 1000 / e.TotalBytes);
        }
    }

    /// <summary>
    /// Причина, по которой ЭМ не использованы
    /// </summary>
    public class PrepareNotUsedEvvetia : DialogBase
    {
        private readonly ComboBox _reasons = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public PrepareNotUsedEvvetia()
        {
            Text = "Ответы не записаны";
            MessageLabel.Text = "На станции нет записанных ответов. Укажите причину:";
            // The item order must match the enum array in Reason: index 0 is Reserve, 1 is
            // AbsenceExaminee and 2 is Defect.
            _reasons.Items.AddRange(new object[] { "Резервная станция", "Неявка участников", "Неисправность станции" });
            Controls.Add(_reasons);
            AddButton("Отмена", DialogResult.Cancel);
            AddButton("Сохранить", DialogResult.OK);
        }

        /// <summary>
        /// None when nothing is chosen; Save is never disabled, so that case can reach the caller.
        /// </summary>
        public EndExamReason Reason =>
            _reasons.SelectedIndex < 0 ? EndExamReason.None : new[] { EndExamReason.Reserve, EndExamReason.AbsenceExaminee, EndExamReason.Defect }[_reasons.SelectedIndex];
    }

    /// <summary>
    /// Досрочное завершение ответа
    /// </summary>
    public class EndAnswerForm : DialogBase
    {
        public EndAnswerForm()
        {
            Text = "Завершение ответа";
            AddButton("Нет", DialogResult.No);
            AddButton("Да", DialogResult.Yes);
        }

        /// <summary>
        /// Sets the wording for the last task or a middle one, then shows the form modally with no
        /// owner. The result is Yes or No.
        /// </summary>
        public DialogResult ShowDialog(bool isLast)
        {
            MessageLabel.Text = isLast
                ? "Вы действительно хотите завершить ответ на последнее задание и экзамен?"
                : "Вы действительно хотите завершить ответ и перейти к следующему заданию?";
            return ShowDialog();
        }
    }

    /// <summary>
    /// Подробности ошибки чтения ЭМ
    /// </summary>
    public class MessageErrorForm : DialogBase
    {
        public MessageErrorForm(DataError dataError)
        {
            Text = dataError.Title;
            ClientSize = new Size(560, 320);
            MessageLabel.TextAlign = ContentAlignment.TopLeft;
            MessageLabel.Text = dataError.Header + Environment.NewLine + Environment.NewLine + dataError.Text;
            // Added after the message label and button row, this label is laid out first and takes
            // the top strip, leaving the message to fill the space between it and the buttons.
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, ForeColor = Color.DarkRed, Padding = new Padding(10), Text = dataError.RedText });
            AddButton("Закрыть", DialogResult.OK);
        }
    }

    /// <summary>
    /// Сбой аудиооборудования: выход из приложения или повтор
    /// </summary>
    public class MessageWindow : DialogBase, IMessageError
    {
        private readonly Button _next;

        public MessageWindow() : this(true)
        {
        }

        public MessageWindow(bool enable)
        {
            Text = "Ошибка устройства звукозаписи";
            // Without a control box, the dialog ends only through Exit (Abort) or Retry. Neither
            // result is an accept or cancel result, so Enter and Esc are not bound.
            ControlBox = false;
            var exit = AddButton("Выход", DialogResult.Abort);
            _next = AddButton("Повторить", DialogResult.Retry);
            // When enable is false, Retry is hidden, leaving Exit as the only way out.
            _next.Visible = enable;
            // The events fire on click. Because the buttons carry DialogResult values, a modal
            // window then also closes with Abort or Retry.
            exit.Click += (s, e) => OnExit?.Invoke();
            _next.Click += (s, e) => OnNext?.Invoke();
            StartPosition = FormStartPosition.CenterScreen;
        }

        public event Action OnExit;
        public event Action OnNext;

        public ErrorStateVoice ErrorState { get; set; }

        public Exception TypeException { get; set; }

        public bool IsShow => Visible;

        public void Error(string message, Exception exe)
        {
            TypeException = exe;
            // Stores the exception and shows its Message under the text; a null exception leaves
            // just the message.
            Error(message, exe?.Message);
        }

        public void Error(string message, string error)
        {
            // The message and the error go on separate lines; an empty error shows the message
            // alone.
            MessageLabel.Text = string.IsNullOrEmpty(error) ? message : message + Environment.NewLine + error;
        }

        public void Open()
        {
            // ShowDialog throws on a form that is already visible, so a second Open while the
            // window is up does nothing.
            if (!Visible)
                ShowDialog(AppManagerOwner);
        }

        public bool IsExist() => !IsDisposed;

        private static IWin32Window AppManagerOwner => Services.AppManager.Instance.Owner;
    }

    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public class ErrorDialog : DialogBase, IErrorDialog
    {
        public ErrorDialog(string message)
        {
            Text = "Ошибка";
            Message(message);
            AddButton("Закрыть", DialogResult.OK);
        }

        /// <summary>
        /// Can replace the text after construction, including while the dialog is shown.
        /// </summary>
        public void Message(string text) => MessageLabel.Text = text;
    }

    /// <summary>
    /// Проверка записанных ответов на диске
    /// </summary>
    public class VerificationForm : DialogBase, IVerificationForm
    {
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 20 };
        /// <summary>
        /// This is a WinForms timer, so Tick runs on the UI thread once a second while started.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 1000 };
        /// <summary>
        /// The total shown as "N of total", set by CountObject.
        /// </summary>
        private int _count;
        private int _seconds;

        public VerificationForm()
        {
            Text = "Проверка записанных ответов";
            ControlBox = false;
            Controls.Add(_progress);
            Buttons.Visible = false;
            // Each tick adds a second and redraws the text, using the bar's current value as the
            // checked count.
            _timer.Tick += (s, e) => { _seconds++; ShowState(_progress.Value); };
        }

        public void Reset()
        {
            // Returns the bar to Minimum and the clock to zero; the total stays.
            _progress.Value = _progress.Minimum;
            _seconds = 0;
        }

        /// <summary>
        /// Clamped to the current range. With Minimum 0 and Maximum 50, a value of 70 sets 50 and
        /// -3 sets 0.
        /// </summary>
        public void SetProgress(int value) => _progress.Value = Math.Max(_progress.Minimum, Math.Min(_progress.Maximum, value));

        public void StopTimer() => _timer.Stop();

        public void Max(int value) => _progress.Maximum = value;

        public void Min(int value) => _progress.Minimum = value;

        public void CountObject(int value) => _count = value;

        /// <summary>
        /// Updates the text only; the bar moves through SetProgress.
        /// </summary>
        public void VerificationObject(int value) => ShowState(value);

        public void OnCompleted()
        {
            StopTimer();
            // Ends the modal loop with OK, which makes the ShowDialog in StartProcess return.
            DialogResult = DialogResult.OK;
            Close();
        }

        public void OnFaildetComplete(string error)
        {
            StopTimer();
            MessageLabel.Text = error;
            Buttons.Visible = true;
            // No button is added in the constructor, so the Close button is created on the first
            // failure and reused afterwards. Its Cancel result closes the dialog, and Esc triggers
            // it.
            if (Buttons.Controls.Count == 0)
                AddButton("Закрыть", DialogResult.Cancel);
        }

        public void StartProcess(Action action, IWin32Window owner)
        {
            Reset();
            ShowState(0);
            // The work starts from Shown, after the window is displayed, so the handle that
            // BeginInvoke needs already exists.
            Shown += (s, e) =>
            {
                _timer.Start();
                // A faulted task marshals its innermost exception message to the UI thread. A
                // successful task does nothing here, so success has to be reported through
                // OnCompleted.
                Task.Run(action).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        BeginInvoke(new Action(() => OnFaildetComplete(t.Exception.GetBaseException().Message)));
                });
            };
            // Blocks until the form closes.
            ShowDialog(owner);
        }

        private void ShowState(int value)
        {
            // Elapsed time is shown as mm:ss, so 75 seconds reads 01:15.
            MessageLabel.Text = $"Проверено папок: {value} из {_count}{Environment.NewLine}Прошло времени: {TimeSpan.FromSeconds(_seconds):mm\\:ss}";
        }
    }

    /// <summary>
    /// Технические требования и характеристики компьютера
    /// </summary>
    public class TechComputerInfo : DialogBase, ITechComputerInfo
    {
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells
        };

        public TechComputerInfo()
        {
            Text = "Технические требования";
            ClientSize = new Size(640, 320);
            MessageLabel.Visible = false;
            _grid.Columns.Add("name", "Параметр");
            _grid.Columns.Add("min", "Минимальные требования");
            _grid.Columns.Add("value", "Компьютер");
            _grid.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // The row order fixed here is the order SetColumn fills by index: OS, processor,
            // memory, screen, free space.
            foreach (var name in new[] { "Операционная система", "Процессор", "Оперативная память", "Экран", "Свободное место на диске" })
                _grid.Rows.Add(name);
            Controls.Add(_grid);
            _grid.BringToFront();
            AddButton("Закрыть", DialogResult.OK);
        }

        /// <summary>
        /// Column 1 holds the minimum requirements and column 2 holds the computer's values; a null
        /// hdFreeSpace leaves that cell empty.
        /// </summary>
        public void SetMinValue(string os, string processor, string memory, string screen, string hdFreeSpace = null) =>
            SetColumn(1, os, processor, memory, screen, hdFreeSpace);

        public void SetValue(string os, string processor, string memory, string screen, string hdFreeSpace = null) =>
            SetColumn(2, os, processor, memory, screen, hdFreeSpace);

        /// <summary>
        /// Modal, owned by the owner window the application manager holds.
        /// </summary>
        public void Dialog() => ShowDialog(Services.AppManager.Instance.Owner);

        private void SetColumn(int column, params string[] values)
        {
            // Writes values[i] into row i of the given column; the five values match the five
            // rows.
            for (var row = 0; row < values.Length; row++)
                _grid.Rows[row].Cells[column].Value = values[row];
        }
    }

    /// <summary>
    /// Где на бланке регистрации находится его номер
    /// </summary>
    public class RegistrationNumberInfoForm : DialogBase
    {
        public RegistrationNumberInfoForm() : this(null)
        {
        }

        public RegistrationNumberInfoForm(IVersionConfiguration versionConfiguration)
        {
            Text = "Расположение номера бланка регистрации";
            ClientSize = new Size(720, 560);
            MessageLabel.Visible = false;
            // Without a configuration, the EGE blank is shown.
            var isEge = versionConfiguration?.IsEge() ?? true;
            Controls.Add(new PictureBox
            {
                Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom,
                Image = isEge ? Properties.Resources.blank_ege : Properties.Resources.blank_oge
            });
            AddButton("Закрыть", DialogResult.OK);
        }
    }

    /// <summary>
    /// Пакет сертификатов РЦОИ региона станции: просмотр и загрузка
    /// </summary>
    public class CertPackageDlg : DialogBase
    {
        public CertPackageDlg()
        {
            Text = "Пакет сертификатов РЦОИ";
            var load = new Button { Text = "Загрузить пакет...", AutoSize = true };
            load.Click += (s, e) => LoadPackage();
            AddButton("Закрыть", DialogResult.OK);
            // Load is added after Close, so it sits to Close's left. It has no DialogResult and
            // leaves the dialog open.
            Buttons.Controls.Add(load);
            ShowPackage();
        }

        /// <summary>
        /// Evaluated on each access: the auditorium info's region code, else the master's, else 0.
        /// </summary>
        private static int Region => Core.Loggers.Events.GetAuditoriumInfo()?.AuditoriumInfo?.RegionCode ?? Core.Loggers.Events.GetMaster()?.RegionCode ?? 0;

        /// <summary>
        /// Resolved from the service locator on each access.
        /// </summary>
        private static ICertificatePackageService Service => ServiceLocator.Current.GetInstance<ICertificatePackageService>();

        private void ShowPackage()
        {
            var package = Service.GetCertPackage(Region);
            // Codes are padded to two digits, so region 5 shows as 05.
            MessageLabel.Text = package == null
                ? $"Пакет сертификатов для региона {Region:00} не загружен"
                : $"Регион {package.RegionCode:00}{Environment.NewLine}Файл: {package.FileName}{Environment.NewLine}MD5: {package.Md5}";
        }

        private void LoadPackage()
        {
            using (var dialog = new OpenFileDialog { Title = "Пакет сертификатов РЦОИ", Filter = "Все файлы (*.*)|*.*" })
            {
                // Cancelling the file choice returns without loading or refreshing.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    Service.Load(dialog.FileName, Region);
                }
                catch (Exception ex)
                {
                    // A load failure is reported in a message box, and the dialog stays open.
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The text is refreshed after success and failure alike.
                ShowPackage();
            }
        }
    }

    /// <summary>
    /// Ожидание сохранения паспорта станции
    /// </summary>
    public class WaitPassportForm : DialogBase
    {
        public WaitPassportForm()
        {
            Text = "Паспорт станции";
            ControlBox = false;
            ClientSize = new Size(420, 100);
            MessageLabel.Text = "Выполняется сохранение паспорта станции, подождите...";
            // With no control box and no buttons, only code can close this form.
            Buttons.Visible = false;
        }
    }

    /// <summary>
    /// Подтверждение отключения фоновой мелодии
    /// </summary>
    public class DialogMelody : DialogBase
    {
        public DialogMelody() : base("Фоновая мелодия",
            "Вы действительно хотите отключить фоновую мелодию? Участники экзамена будут выполнять задания без фоновой мелодии.", "Нет", "Да")
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    /// <summary>
    /// Оценка качества тестовой записи
    /// </summary>
    public class CheckRecordForm : DialogBase
    {
        /// <summary>
        /// The "No, repeat" answer returns Cancel and "Yes" returns OK, as the question constructor
        /// maps them.
        /// </summary>
        public CheckRecordForm() : base("Качество тестовой записи",
            "Тестовая запись прослушана. Качество записи удовлетворительное?", "Нет, повторить запись", "Да")
        {
        }
    }

    /// <summary>
    /// Ввод кода активации экзамена
    /// </summary>
    public class ActiveCodeForm : DialogBase
    {
        private readonly TextBox _code = new TextBox { Dock = DockStyle.Top };

        public ActiveCodeForm()
        {
            Text = "Код активации";
            MessageLabel.Text = "Введите код активации экзамена";
            Controls.Add(_code);
            AddButton("Отмена", DialogResult.Cancel);
            // Button.OnClick sets the form's DialogResult to OK before this handler runs. A
            // matching code leaves it, so the dialog closes; a mismatch resets it to None, which
            // keeps the modal dialog open.
            AddButton("Активировать", DialogResult.OK).Click += (s, e) =>
            {
                // The entered code is trimmed and compared exactly; with no auditorium info or no
                // stored code, nothing matches.
                if (_code.Text.Trim() == Core.Loggers.Events.GetAuditoriumInfo()?.ActivationCode)
                    return;
                MessageLabel.Text = "Неверный код активации";
                DialogResult = DialogResult.None;
            };
        }
    }

    /// <summary>
    /// Подтверждение выхода из выбора экзамена
    /// </summary>
    public class CloseForm : DialogBase
    {
        public CloseForm() : base("Выход", "Вы действительно хотите закрыть приложение?", "Нет", "Да")
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    /// <summary>
    /// О программе
    /// </summary>
    public class VersionWindow : DialogBase
    {
        public VersionWindow(IVersionConfiguration versionConfiguration)
        {
            Text = "О программе";
            // Falls back to the executing assembly when there is no entry assembly.
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            // versionConfiguration must not be null, because FullName is read from it directly.
            MessageLabel.Text = versionConfiguration.FullName + Environment.NewLine +
                                "Версия " + VersionHelper.ApplicationVersionFull(assembly);
            AddButton("Закрыть", DialogResult.OK);
        }
    }

    /// <summary>
    /// Нештатное завершение экзамена: в присутствии члена ГЭК, по его токену
    /// </summary>
    public class TerminationExamForm : DialogBase
    {
        private readonly TokenValidationControl _token = new TokenValidationControl { Dock = DockStyle.Top, IgnoreKey = true };

        public TerminationExamForm(IUIManager uiManager)
        {
            Text = "Завершение экзамена";
            ClientSize = new Size(620, 220);
            MessageLabel.Text = uiManager.TerminationExamForm;
            Controls.Add(_token);
            AddButton("Отмена", DialogResult.Cancel);
            var ok = AddButton("Завершить экзамен", DialogResult.OK);
            // OK stays disabled until the token control raises TokenValidated.
            ok.Enabled = false;
            _token.TokenValidated += () => ok.Enabled = true;
            // Messages from the token control replace the dialog text.
            _token.SetMessage += m => MessageLabel.Text = m;
            Shown += (s, e) =>
            {
                // Each time the form is shown, the token control is set up and OK is disabled
                // again afterwards.
                _token.Setup();
                ok.Enabled = false;
            };
        }
    }

    /// <summary>
    /// Папка работ, разобранная по имени: регион-предмет-дата-ППЭ-аудитория-место
    /// </summary>
    public class ExpotExamItem
    {
        public string Region { get; set; }
        public string Subject { get; set; }
        public string Date { get; set; }
        public string Ppe { get; set; }
        public string Auditorium { get; set; }
        public string Place { get; set; }

        /// <summary>
        /// Joins the six parts with hyphens in field order, and a null part leaves an empty slot:
        /// Region "77" with everything else null gives 77-----.
        /// </summary>
        public override string ToString() => $"{Region}-{Subject}-{Date}-{Ppe}-{Auditorium}-{Place}";
    }

    /// <summary>
    /// Строка отчета проверки записанных ответов
    /// </summary>
    public class ItemReport
    {
        public ItemReport(string folder, string message, string description, bool hasError)
        {
            Folder = folder;
            Message = message;
            Description = description;
            HasError = hasError;
            // The folder name is parsed once, at construction, by Utils.FileParser.Parse.
            ExamItem = Utils.FileParser.Parse(folder);
        }

        public string Folder { get; }
        public string Message { get; }
        public string Description { get; }
        public bool HasError { get; }
        public ExpotExamItem ExamItem { get; }

        public override string ToString() => $"{Folder}: {Message}";
    }

    /// <summary>
    /// Ввод пароля; пароль сверяется с тем, что дает функция
    /// </summary>
    public class InputForm : DialogBase, MVP.IAuthorization
    {
        /// <summary>
        /// Called on each check, so a changed password takes effect on the next click.
        /// </summary>
        private readonly Func<string> _password;
        private readonly TextBox _input = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };

        public InputForm(Func<string> password)
        {
            _password = password;
            Text = "Ввод пароля";
            ClientSize = new Size(380, 130);
            MessageLabel.Text = "Введите пароль";
            Controls.Add(_input);
            // Cancel, also reached with Esc, raises Cancel and closes the dialog with
            // DialogResult.Cancel.
            AddButton("Отмена", DialogResult.Cancel).Click += (s, e) => Cancel?.Invoke();
            // With DialogResult.None, OK never closes the dialog by itself. A correct password
            // only sets IsSuccess and raises Success, so closing is left to the subscriber.
            AddButton("ОК", DialogResult.None).Click += (s, e) => Check();
            // AddButton binds Enter only for OK or Yes, so the OK button, which is the last one
            // added, is made the AcceptButton here.
            AcceptButton = Buttons.Controls.OfType<Button>().Last();
            ActiveControl = _input;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
        }

        public event Action Cancel;
        public event Action Success;

        public string Password
        {
            get => _input.Text;
            set => _input.Text = value;
        }

        /// <summary>
        /// Once set by a correct password, it is never reset.
        /// </summary>
        public bool IsSuccess { get; private set; }

        public void Dialog() => ShowDialog();

        public void Dialog(IWin32Window owner) => ShowDialog(owner);

        private void Check()
        {
            // An exact, case-sensitive comparison.
            if (Password == _password())
            {
                IsSuccess = true;
                Success?.Invoke();
                return;
            }
            MessageLabel.Text = "Неверный пароль";
            // On a wrong password the text is selected, so typing replaces it.
            _input.SelectAll();
            _input.Focus();
        }
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP
{
    /// <summary>
    /// Вход по паролю: события окна ввода передаются подписчикам
    /// </summary>
    public class AuthorizationPresenter
    {
        private readonly IAuthorization _view;

        public AuthorizationPresenter(IAuthorization view)
        {
            _view = view;
            // Subscribes once, at construction, and re-raises the view's Success and Cancel, so
            // callers subscribe to the presenter rather than to the view.
            _view.Success += () => Success?.Invoke();
            _view.Cancel += () => Cancel?.Invoke();
        }

        public event Action Success;
        public event Action Cancel;

        /// <summary>
        /// Read from the view on each access.
        /// </summary>
        public bool IsSuccess => _view.IsSuccess;

        public void Dialog() => _view.Dialog();

        public void Close() => _view.Close();
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    /// <summary>
    /// Окно, собранное вокруг элемента управления
    /// </summary>
    public static class DialogService
    {
        public static class BuilderForm
        {
            /// <summary>
            /// The control fills a fixed dialog sized to it; a button of the control with a
            /// DialogResult closes the dialog with that result
            /// </summary>
            public static Form BuildForm(Control control, string caption, bool modal, IButtonControl acceptButton = null)
            {
                // The form is returned unshown; modal only decides whether it appears in the
                // taskbar, and a null acceptButton leaves Enter unbound.
                var form = new Form
                {
                    Text = caption,
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    StartPosition = FormStartPosition.CenterParent,
                    MinimizeBox = false,
                    MaximizeBox = false,
                    ShowInTaskbar = !modal,
                    ClientSize = control.Size,
                    AcceptButton = acceptButton
                };
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                return form;
            }
        }
    }
}
