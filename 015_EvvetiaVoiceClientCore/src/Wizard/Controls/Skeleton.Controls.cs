/*
 * Supplies the WinForms pieces of the wizard and its dialogs. WizardHeader, ButtonsControl and
 * Breadcrumb are the chrome a view receives: the header shows the step and exam, the buttons raise
 * OnBack, OnNext and OnClose, and the breadcrumb is rebuilt from the step builder for each step.
 * TableLayoutPanelBuffered and TablePanel take table rows out into Row objects and put them back.
 * TokenValidationControl runs the token log-in once a key is loaded. SelectExamControl and
 * MasterAuditorium save the chosen exam or workplace data and close their form through its
 * DialogResult. RtfController swaps marker words in a rich text box for pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonServiceLocator;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    /// <summary>
    /// A picture of a check's result
    /// </summary>
    public class CustomPictureBox : PictureBox
    {
        private ImageType _imageType;

        public CustomPictureBox()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        public ImageType ImageType
        {
            get => _imageType;
            set => SetImage(value);
        }

        /// <summary>
        /// Setting ImageType also goes through here; Good, Bad, Info and Find each get their own
        /// picture, and any other value gets the yellow one.
        /// </summary>
        public void SetImage(ImageType imageType)
        {
            _imageType = imageType;
            switch (imageType)
            {
                case ImageType.Good:
                    Image = Properties.Resources.ok;
                    break;
                case ImageType.Bad:
                    Image = Properties.Resources.misc_red;
                    break;
                case ImageType.Info:
                    Image = Properties.Resources.info;
                    break;
                case ImageType.Find:
                    Image = Properties.Resources.find;
                    break;
                default:
                    Image = Properties.Resources.misc_yellow;
                    break;
            }
        }
    }

    /// <summary>
    /// A button with a coloured border, red where something is still to be done
    /// </summary>
    public class RedButton : Button
    {
        public Color BorderColor { get; set; } = Color.Red;

        public ButtonBorderStyle BorderStyle { get; set; } = ButtonBorderStyle.Solid;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base painting, so the border lies over the button's face along the
            // client edge.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, BorderStyle);
        }
    }

    public class GradientPanel : Panel
    {
        public GradientPanel()
        {
            DoubleBuffered = true;
        }
    }

    public class TransparentPanel : Panel
    {
        public TransparentPanel()
        {
            // The style must be on before BackColor is set to Transparent; otherwise WinForms
            // refuses the colour with an ArgumentException.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }

    /// <summary>
    /// A progress bar: Value from 0 to 1 in the colour of its schema
    /// </summary>
    public class ProgressBarPanel : Control
    {
        public enum ColorSchemaEnum
        {
            Blue,
            Green,
            Red
        }

        public ProgressBarPanel()
        {
            // All painting happens in OnPaint into an off-screen buffer, with no separate
            // background erase, so redrawing on every Value change does not flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        private float _value;

        public float Value
        {
            get => _value;
            set
            {
                // Stored as given; only OnPaint clamps it to the range 0 to 1.
                _value = value;
                Invalidate();
            }
        }

        public ColorSchemaEnum ColorSchema { get; set; }

        /// <summary>
        /// Hides Control.Update: the Invalidate call first makes the following Update repaint at
        /// once, even when nothing else was invalidated. Only calls made through a ProgressBarPanel
        /// reference reach it.
        /// </summary>
        public new void Update()
        {
            Invalidate();
            base.Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Green and Red have their own colours; Blue, and any other value, draws steel blue.
            var color = ColorSchema == ColorSchemaEnum.Green ? Color.SeaGreen : ColorSchema == ColorSchemaEnum.Red ? Color.IndianRed : Color.SteelBlue;
            // The filled width is the client width times Value clamped to 0 to 1: with a width of
            // 200 pixels, 0.25 gives 50, 1.3 gives 200 and -0.2 gives 0.
            using (var brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, 0, 0, ClientSize.Width * Math.Max(0f, Math.Min(1f, Value)), ClientSize.Height);
        }
    }

    /// <summary>
    /// The header of the wizard: the step's title and description
    /// </summary>
    public class WizardHeader : UserControl, IWizardHeader, global::Evvetia.Common.MVP.Wizard.IWizardHeader
    {
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 34, Font = new Font("Tahoma", 15F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label _description = new Label { Dock = DockStyle.Fill, Font = new Font("Tahoma", 9.75F), TextAlign = ContentAlignment.TopLeft };

        public WizardHeader()
        {
            Padding = new Padding(12, 6, 12, 6);
            Controls.Add(_description);
            // Docking goes in reverse order of addition, so _title, added last, takes the top 34
            // pixels first and _description fills what is left.
            Controls.Add(_title);
        }

        public string Title
        {
            get => _title.Text;
            set => _title.Text = value;
        }

        public string Description
        {
            get => _description.Text;
            set => _description.Text = value;
        }

        public bool IsOvz { get; set; }

        /// <summary>
        /// The getter always returns the title's colour; setting null puts both labels back to the
        /// system text colour.
        /// </summary>
        public Color? LabelColor
        {
            get => _title.ForeColor;
            set => _title.ForeColor = _description.ForeColor = value ?? SystemColors.ControlText;
        }

        /// <summary>
        /// The current exam, below the step's description
        /// </summary>
        public void BindExamInfo()
        {
            var exam = Core.Loggers.Events.GetAuditoriumInfo();
            // Appends the subject name on a new line, or uses it alone when the description is
            // empty. Nothing changes when IsOvz is set, when there is no current subject, or when
            // the text already contains the name, so repeated calls add it only once.
            if (exam?.SubjectCode != null && !IsOvz && !_description.Text.Contains(exam.SubjectCodeName))
                _description.Text = string.IsNullOrEmpty(_description.Text) ? exam.SubjectCodeName : $"{_description.Text}{Environment.NewLine}{exam.SubjectCodeName}";
        }

        public void SetColor(Color color) => BackColor = color;
    }

    /// <summary>
    /// The steps of the current part of the wizard, the current one in bold
    /// </summary>
    public class Breadcrumb : UserControl, global::Evvetia.Common.MVP.Wizard.IBreadcrumb
    {
        public Task Build(IWizardStep step)
        {
            // The builder is looked up through the service locator on each call and cannot be
            // cancelled; the work is done synchronously, so the returned task is already complete.
            var controls = ServiceLocator.Current.GetInstance<IWizardStepBuilder>().BuildBreadcumb(step, CancellationToken.None);
            SuspendLayout();
            // The previous step's panel is removed, so each call shows only the newly built
            // breadcrumb.
            Controls.Clear();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            // The builder gives the steps last to first
            panel.Controls.AddRange(Enumerable.Reverse(controls).ToArray());
            Controls.Add(panel);
            ResumeLayout();
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The Back, Next and Close buttons of the wizard
    /// </summary>
    public class ButtonsControl : UserControl, IButtonsControl, global::Evvetia.Common.MVP.Wizard.IButtonsControl
    {
        private readonly Button _back = new Button { Text = "Назад", Width = 130, Height = 36 };
        private readonly Button _next = new Button { Text = "Далее", Width = 130, Height = 36 };
        private readonly Button _close = new Button { Text = "Закрыть", Width = 130, Height = 36, Visible = false };
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };

        public ButtonsControl()
        {
            // A right-to-left flow puts the first added control at the right: Close at the far
            // right (hidden at first), then Next, with Back leftmost.
            _panel.Controls.AddRange(new Control[] { _close, _next, _back });
            Controls.Add(_panel);
            _back.Click += (s, e) => OnBack?.Invoke();
            _next.Click += (s, e) => OnNext?.Invoke();
            _close.Click += (s, e) => OnClose?.Invoke();
        }

        public event Action OnBack;
        public event Action OnNext;
        public event Action OnClose;

        public void SetNextButtonText(string text) => _next.Text = text;

        public void SetBackButtonText(string text) => _back.Text = text;

        /// <summary>
        /// With no button types, Back and Next are changed; Close never is, since Select maps Back
        /// to Back and every other type to Next.
        /// </summary>
        public void DisableButtons(bool disable, params ButtonType[] buttons)
        {
            foreach (var button in Select(buttons))
                button.Enabled = !disable;
        }

        public void ShowButtons(bool show, params ButtonType[] buttons)
        {
            foreach (var button in Select(buttons))
                button.Visible = show;
        }

        public void HideBackButton(bool hide) => _back.Visible = !hide;

        public void HidePanelButton(bool hide) => _panel.Visible = !hide;

        /// <summary>
        /// Light green (192, 255, 192) when the step is complete, the system control colour
        /// otherwise.
        /// </summary>
        public void SetNextGreen(bool ok) => _next.BackColor = ok ? Color.FromArgb(192, 255, 192) : SystemColors.Control;

        /// <summary>
        /// Next marked as possible (the interface of the common wizard)
        /// </summary>
        public void VisaulNextComplete(bool completed) => SetNextGreen(completed);

        /// <summary>
        /// The common wizard's interface call changes Back and Next together.
        /// </summary>
        void global::Evvetia.Common.MVP.Wizard.IButtonsControl.DisableButtons(bool disable) => DisableButtons(disable);

        private IEnumerable<Button> Select(ButtonType[] buttons) =>
            buttons == null || buttons.Length == 0
                ? new[] { _back, _next }
                : buttons.Select(b => b == ButtonType.Back ? _back : _next);
    }

    /// <summary>
    /// A status line: the text in the colour of its result
    /// </summary>
    public class EvvetiaDecryptstatus : Label
    {
        private CheckRuleResult _status;

        public EvvetiaDecryptstatus()
        {
            AutoSize = false;
            Font = new Font("Tahoma", 9F, FontStyle.Bold);
        }

        public string Message
        {
            get => Text;
            set => Text = value;
        }

        public CheckRuleResult Status
        {
            get => _status;
            set
            {
                _status = value;
                // Ok is drawn dark green, Bad dark red, and any other result dark orange.
                ForeColor = value == CheckRuleResult.Ok ? Color.DarkGreen : value == CheckRuleResult.Bad ? Color.DarkRed : Color.DarkOrange;
            }
        }

        public SizeF GetSizeF()
        {
            // Measures the current text in the current font with a Graphics that is disposed once
            // the size is taken.
            using (var graphics = CreateGraphics())
                return graphics.MeasureString(Text, Font);
        }
    }

    /// <summary>
    /// The row of a table that was taken out, to be put back
    /// </summary>
    public class Row
    {
        public List<Control> Controls { get; } = new List<Control>();

        public RowStyle Rs { get; set; }
    }

    /// <summary>
    /// A double-buffered table whose rows can be taken out and put back
    /// </summary>
    public class TableLayoutPanelBuffered : TableLayoutPanel
    {
        public TableLayoutPanelBuffered()
        {
            DoubleBuffered = true;
        }

        public Row RemoveRow(int row) => TablePanel.RemoveRow(this, row);

        public void InsertRow(int row, Control[] controls, RowStyle style)
        {
            SuspendLayout();
            // Every control at the insertion row or below moves down one, then the new controls
            // take columns 0, 1, and so on of that row. Inserting at 1 in a three-row table moves
            // rows 1 and 2 to 2 and 3. A row past the last style appends the style, and a null
            // style becomes a default one.
            foreach (var control in Controls.Cast<Control>().Where(c => GetRow(c) >= row).ToList())
                SetRow(control, GetRow(control) + 1);
            RowCount++;
            RowStyles.Insert(Math.Min(row, RowStyles.Count), style ?? new RowStyle());
            for (var column = 0; column < controls.Length; column++)
                Controls.Add(controls[column], column, row);
            ResumeLayout();
        }
    }

    /// <summary>
    /// Taking a row out of a table: the rows below move up
    /// </summary>
    public static class TablePanel
    {
        public static Row RemoveRow(TableLayoutPanel table, int row)
        {
            // The row's style is kept when the table has one for it; otherwise a default RowStyle
            // is recorded.
            var removed = new Row { Rs = table.RowStyles.Count > row ? table.RowStyles[row] : new RowStyle() };
            table.SuspendLayout();
            // The matches are copied to a list first, because removing controls while enumerating
            // would change the collection. The removed controls are kept in the Row in collection
            // order and are not disposed.
            foreach (var control in table.Controls.Cast<Control>().Where(c => table.GetRow(c) == row).ToList())
            {
                removed.Controls.Add(control);
                table.Controls.Remove(control);
            }
            // Rows below move up one: removing row 1 of four moves rows 2 and 3 to 1 and 2, and
            // RowCount drops by one.
            foreach (var control in table.Controls.Cast<Control>().Where(c => table.GetRow(c) > row).ToList())
                table.SetRow(control, table.GetRow(control) - 1);
            if (table.RowStyles.Count > row)
                table.RowStyles.RemoveAt(row);
            table.RowCount--;
            table.ResumeLayout();
            return removed;
        }
    }

    public class CoTableLayoutPanel : TableLayoutPanel
    {
        public CoTableLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }

    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            BackColor = Color.Transparent;
        }
    }

    /// <summary>
    /// The button of a variant to choose
    /// </summary>
    public class ChooseButtonControl : Button
    {
        public ChooseButtonControl()
        {
            // Sends the Value current at click time, so Value may be set after construction.
            Click += (s, e) => VariantClick?.Invoke(Value);
        }

        public event Action<int> VariantClick;

        public int Value { get; set; }

        /// <summary>
        /// Once disabled, the button raises no more Click and so no VariantClick.
        /// </summary>
        public void SetGray()
        {
            BackColor = Color.LightGray;
            Enabled = false;
        }
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using Evvetia.Crypto.Interfaces;
    using Evvetia.Crypto.Interfaces.Entities;
    using Evvetia.Crypto.UI;
    using Evvetia.Voice.Client.Core.Core.Loggers;

    /// <summary>
    /// The GEK member's token check: log-in on the token, after which the loaded key may be used
    /// </summary>
    public class TokenValidationControl : UserControl
    {
        private readonly Label _lblState = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly LinkLabel _lnkChangeKey = new LinkLabel { Dock = DockStyle.Right, Width = 120, Text = "Изменить ключ", TextAlign = ContentAlignment.MiddleRight };
        public Button btn_RefreshToken = new Button { Dock = DockStyle.Left, Width = 200, Text = "Обновить информацию о токене" };

        public event Action TokenValidated;
        public event Action ChangeKey;
        public event Action<EvvetiaValidatorMessage> SetMessage;

        public TokenValidationControl()
        {
            Height = 36;
            Controls.Add(_lblState);
            Controls.Add(_lnkChangeKey);
            Controls.Add(btn_RefreshToken);
            // A check starts only when the refresh button is clicked.
            btn_RefreshToken.Click += (s, e) => CheckToken();
            _lnkChangeKey.LinkClicked += (s, e) => ChangeKey?.Invoke();
        }

        /// <summary>
        /// The key is not needed (export): only the token is checked
        /// </summary>
        public bool IgnoreKey { get; set; }

        public TokenState TokenState { get; private set; }

        public void Setup()
        {
            // Resets the control to unchecked each time it is set up; the change-key link shows
            // only when IgnoreKey is off.
            TokenState = TokenState.TokenNotCheck;
            _lblState.Text = "Токен члена ГЭК не проверен";
            _lnkChangeKey.Visible = !IgnoreKey;
        }

        private void CheckToken()
        {
            // Unless IgnoreKey is set, a key that is not loaded stops the check with
            // ErrorLoadKeyFile before the log-in dialog opens.
            if (!IgnoreKey && AppConfigContainer.IsKeyToDecryptEvvetiaLoad() == KeyLoadStatus.NotLoaded)
            {
                SetMessage?.Invoke(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.ErrorLoadKeyFile));
                return;
            }
            // Modal log-in on the token, owned by this control's window.
            var result = ServiceLocator.Current.GetInstance<LogInFormService>().ShowDialog(false, Handle);
            if (result.State != CheckTokenState.CheckTokenSuccessfully)
            {
                // Any result other than success shows its state and leaves TokenState as it was.
                _lblState.Text = "Токен члена ГЭК не прошел проверку: " + result.State;
                return;
            }
            TokenState = TokenState.Checked;
            _lblState.Text = "Токен члена ГЭК проверен";
            // Raised only after a successful log-in, when TokenState is already Checked.
            TokenValidated?.Invoke();
        }
    }

    /// <summary>
    /// Выбор экзамена при запуске: продолжить начатый или начать новый
    /// </summary>
    public class SelectExamControl : UserControl
    {
        private readonly ListBox _exams = new ListBox { Dock = DockStyle.Fill, Height = 160, FormattingEnabled = true };

        public SelectExamControl()
        {
            Size = new Size(520, 240);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Выход", AutoSize = true, DialogResult = DialogResult.Cancel };
            var btnNew = new Button { Text = "Новый экзамен", AutoSize = true };
            var btnContinue = new Button { Text = "Продолжить", AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnNew, btnContinue });
            Controls.Add(_exams);
            Controls.Add(buttons);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = "Начатые экзамены:" });
            // Only exams with both auditorium data and a subject are offered, in the order
            // GetAllExamsInfo returns them.
            foreach (var exam in Core.Loggers.Events.GetAllExamsInfo().Where(x => x.AuditoriumInfo != null && x.SubjectCode != null))
                _exams.Items.Add(exam);
            // Each exam is listed by its part folder name rather than by its ToString.
            _exams.Format += (s, e) => e.Value = ((Voice.Datasource.Data.ExamInfo)e.ListItem).GetPartExamFolderName();
            btnContinue.Enabled = _exams.Items.Count > 0;
            // When any exam is listed, Continue is enabled and the last exam is selected.
            if (btnContinue.Enabled)
                _exams.SelectedIndex = _exams.Items.Count - 1;
            btnContinue.Click += (s, e) =>
            {
                // Nothing happens without a selection; the chosen exam becomes current before the
                // form closes with OK.
                if (_exams.SelectedItem is Voice.Datasource.Data.ExamInfo exam)
                {
                    Core.Loggers.Events.SaveAuditoriumInfo(exam);
                    // The continued exam's recordings are opened, as a new exam's are after its workplace step
                    Evvetia.Common.AutofacImpl.AutofacBuilder.Get<Configuration.IExamRecorderImpl>().Initialize(exam);
                    Close(DialogResult.OK);
                }
            };
            btnNew.Click += (s, e) =>
            {
                // A new exam, none chosen yet, is current (it is saved once chosen), in the last exam's auditorium
                var last = _exams.Items.Cast<Voice.Datasource.Data.ExamInfo>().LastOrDefault()?.AuditoriumInfo ?? new Voice.Datasource.Data.AuditoriumInfo();
                // The auditorium fields come from the last listed exam, or are defaults when no
                // exam is listed.
                Core.Loggers.Events.SaveAuditoriumInfo(new Voice.Datasource.Data.ExamInfo(0, new Voice.Datasource.Data.Subject(), -1)
                {
                    AuditoriumInfo = new Voice.Datasource.Data.AuditoriumInfo { RegionCode = last.RegionCode, StationCode = last.StationCode, AuditoriumCode = last.AuditoriumCode, PositionNumber = last.PositionNumber, Source = last.Source }
                });
                Close(DialogResult.OK);
            };
            btnCancel.Click += (s, e) => Close(DialogResult.Cancel);
        }

        private void Close(DialogResult result)
        {
            // Without a hosting form nothing happens. Otherwise, setting the form's DialogResult
            // closes it when it is shown modally, and OK also sets its Tag to false.
            var form = FindForm();
            if (form == null) return;
            if (result == DialogResult.OK)
                form.Tag = false;
            form.DialogResult = result;
        }
    }

    /// <summary>
    /// Подтверждение действия, меняющего настройки станции
    /// </summary>
    public class SettingsQuestionControl : UserControl
    {
        public SettingsQuestionControl()
        {
            Size = new Size(420, 110);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            // Clicking a button that has a DialogResult closes a modal form with that result, so
            // neither button needs a click handler.
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            AcceptButton = new Button { Text = "Продолжить", AutoSize = true, DialogResult = DialogResult.OK };
            // A right-to-left flow puts Cancel at the right and Continue to its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(AcceptButton);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Вы действительно хотите продолжить?" });
            // Added after the label, the bottom panel docks first and the label fills the rest.
            Controls.Add(buttons);
        }

        public Button AcceptButton { get; }
    }

    /// <summary>
    /// Данные ППЭ станции: регион, код ППЭ и номер компьютера
    /// </summary>
    public class MasterAuditorium : UserControl
    {
        public MasterAuditorium(IEnumerable<Voice.Datasource.Data.Region> regions, Core.VersionConfiguration.IVersionConfiguration versionConfiguration)
        {
            Size = new Size(420, 170);
            // With no saved master data, the region stays unselected and both numbers start at 0.
            var master = Core.Loggers.Events.GetMaster();
            var region = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            // Regions are listed by code, and the saved region, if any, is preselected.
            region.Items.AddRange(regions.OrderBy(x => x.RegionCode).Cast<object>().ToArray());
            region.SelectedItem = region.Items.Cast<Voice.Datasource.Data.Region>().FirstOrDefault(x => x.RegionCode == master?.RegionCode);
            var station = new NumericUpDown { Dock = DockStyle.Top, Maximum = 9999, Value = master?.StationCode ?? 0 };
            var position = new NumericUpDown { Dock = DockStyle.Top, Maximum = 999, Value = master?.PositionNumber ?? 0 };
            var ok = new Button { Dock = DockStyle.Bottom, Text = "Сохранить" };
            ok.Click += (s, e) =>
            {
                // A click without a region, or with a station code or computer number of 0, does
                // nothing and the form stays open.
                if (region.SelectedItem == null || station.Value <= 0 || position.Value <= 0)
                    return;
                Core.Loggers.Events.SaveMaster(((Voice.Datasource.Data.Region)region.SelectedItem).RegionCode, (int)station.Value, (int)position.Value);
                // Closes the form with OK once the data is saved.
                FindForm().DialogResult = DialogResult.OK;
            };
            Controls.Add(ok);
            Controls.Add(position);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Номер компьютера" });
            Controls.Add(station);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Код ППЭ" });
            Controls.Add(region);
            // Docking goes in reverse order of addition, so from the top the form reads: region
            // label, region, station label, station, computer label, computer number, with Save at
            // the bottom.
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Регион (" + versionConfiguration.FullName + ")" });
        }
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    /// <summary>
    /// Puts pictures into a rich text box in place of marker words of its text
    /// </summary>
    public class RtfController
    {
        private readonly RichTextBox _box;

        public RtfController(RichTextBox box)
        {
            _box = box;
        }

        public bool ReadOnly
        {
            get => _box.ReadOnly;
            set => _box.ReadOnly = value;
        }

        /// <summary>
        /// Every occurrence of the marker is replaced with the picture
        /// </summary>
        public void SetImage(Bitmap image, string marker)
        {
            string picture;
            using (var stream = new System.IO.MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // The PNG goes into an RTF picture group as hexadecimal text. picw and pich take
                // the size in pixels, and picwgoal and pichgoal take it in twips at 15 per pixel,
                // so a 32 by 16 image is shown at 480 by 240 twips.
                picture = $@"{{\rtf1{{\pict\pngblip\picw{image.Width}\pich{image.Height}\picwgoal{image.Width * 15}\pichgoal{image.Height * 15} {BitConverter.ToString(stream.ToArray()).Replace("-", string.Empty)}}}}}";
            }
            var start = 0;
            // Find returns -1 when no whole-word, case-matching marker remains after start, which
            // ends the loop.
            while ((start = _box.Find(marker, start, RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord)) >= 0)
            {
                _box.Select(start, marker.Length);
                // The selected marker is replaced by the picture, which takes one character
                // position, so start moves one past it; with the marker at 10, the next search
                // starts at 11.
                _box.SelectedRtf = picture;
                start++;
            }
        }
    }
}
