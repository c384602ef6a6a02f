/*
 * Shows a modal form where a technician fills in a recording station's passport: a station number,
 * an optional inventory number and one radio choice per check panel. Saving first checks that the
 * number is filled and that every radio panel in the table has a checked button. It then builds a
 * PassportData from the tags and texts of the checked buttons plus WMI computer info and stores it
 * through the datasource service. Once the user picks a drive, it exports the passport while a
 * wait form blocks the UI. AnswerState follows the result radio buttons and becomes Cancel when
 * the drive choice is dismissed or export throws. Non-EGE configurations get a trimmed layout at
 * construction.
 */
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Dialog;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Services;
using Evvetia.Common.Utils;
using Evvetia.Common.WMI;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    /// <summary>
    /// Отвечает за формирование паспорта станции записи
    /// </summary>
    public class PassportStation : Form, IPassportStation, IAutoRegystry<IPassportStation>
    {
        /// <summary>
        /// Services injected through the constructor; the form never replaces them afterwards.
        /// </summary>
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly ILogger _logger;
        private readonly IWmiService _wmiService;
        private readonly IComputerRequirements _requirements;
        private readonly IExportPassportStation _exportPassport;
        private readonly IVoiceDatasourceService _voiceDatasourceService;
        /// <summary>
        /// Hint texts shown in the two text boxes; the Enter handlers clear a box only while it
        /// still holds its hint, and FormCorrect and SaveReport treat the hint as no input.
        /// </summary>
        private const string NumberText = "Введите номер";
        private const string InvenraryText = "Укажите, если имеется";
        private bool _useCsp;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btnClose;
        private Button btnCancel;
        private Panel panel2;
        private Label label2;
        private TableLayoutPanel table;
        private Label label1;
        private Panel pn_QualityDisplay;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label lblBackgroundMelodyQuality;
        private Panel pn_QualityMelody;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private Label lbTextSpecial;
        private Panel pn_Result;
        private RadioButton rdOK;
        private RadioButton rbNo;
        private Label label7;
        private Panel pn_Volume;
        private RadioButton radioButton11;
        private RadioButton radioButton12;
        private Panel pn_Interop;
        private RadioButton radioButton9;
        private RadioButton radioButton10;
        private Label label6;
        private Panel pn_Noise;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private Label label5;
        private Panel pn_QualitySpeak;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private Label lblDictorVoiceQuality;
        private TextBox tb_Number;
        private TextBox tb_Invenrary;
        private Label label9;
        private Panel pn_BackGroundMylody;
        private RadioButton radioButton15;
        private RadioButton radioButton16;
        private Label label10;
        private RadioButton rdMayBe;
        private Panel panel4;
        private RadioButton radioTechYes;
        private RadioButton radioTechNo;
        private Panel panel3;
        private LinkLabel linkLabel1;
        private Label label11;
        /// <summary>
        /// Outcome exposed after the dialog closes: starts as AnswerError, follows the result radio
        /// buttons through their CheckedChanged handlers, and becomes Cancel when the drive choice
        /// is dismissed or export fails.
        /// </summary>
        public AnswerState AnswerState { get; private set; }

        /// <summary> ctor()
        /// </summary>
        public PassportStation(
            IVersionConfiguration versionConfiguration,
            ILogger logger,
            IWmiService wmiService,
            IExportPassportStation exportPassport,
            IVoiceDatasourceService voiceDatasourceService,
            IComputerRequirements requirements)
        {
            StartPosition = FormStartPosition.CenterScreen;
            _versionConfiguration = versionConfiguration;
            _logger = logger;
            _wmiService = wmiService;
            _exportPassport = exportPassport;
            _voiceDatasourceService = voiceDatasourceService;
            _requirements = requirements;
            // InitializeComponent must run before the button text and PassportInterfaceRefresh,
            // because both use the designer-created controls.
            InitializeComponent();
            // Stays AnswerError until one of the result radio buttons changes it.
            AnswerState = AnswerState.AnswerError;
            btnClose.Text = _versionConfiguration.IsUseCsp ? "Сохранить паспорт и акт" : "Сохранить паспорт";
            PassportInterfaceRefresh();
            // Filling the number and resetting the radios wait for Shown, so they happen when the
            // form is first displayed rather than at construction.
            Shown += OnShown;
        }

        // обработчик события OnShown
        private void OnShown(object sender, EventArgs e)
        {
            if (_exportPassport != null)
            {
                // Replaces the number hint with a generated name, so the number check in
                // FormCorrect passes unless the user clears the box or types the hint text back in.
                tb_Number.Text = _exportPassport.PassportName(Core.Loggers.Events.GetAuditoriumInfo());
            }
            // Clears every checked radio in the table, so each check starts unanswered and
            // FormCorrect refuses to save until the user picks one per panel.
            ResetAllChecks();
        }

        // метод ResetAllChecks()
        private void ResetAllChecks()
        {
            ResetAllChecks(table.Controls.OfType<Control>());
        }

        // метод ResetAllChecks()
        private void ResetAllChecks(IEnumerable<Control> controls)
        {
            // Walks the control tree depth-first: a checked radio is cleared, and any other
            // control with children is descended into. Clearing a radio raises its CheckedChanged,
            // so the result handlers can change AnswerState during a reset.
            foreach (var control in controls)
            {
                var radio = control as RadioButton;
                if (radio != null && radio.Checked)
                {
                    radio.Checked = false;
                }
                else if (control.Controls?.OfType<Control>().Any() == true)
                {
                    ResetAllChecks(control.Controls.OfType<Control>());
                }
            }
        }

        /// <summary> Удаление текста - подсказки
        /// </summary>
        private void tb_Number_Enter(object sender, EventArgs e)
        {
            if (tb_Number.Text == NumberText)
            {
                tb_Number.Text = string.Empty; tb_Number.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary> Добавление текста - подсказки
        /// </summary>
        private void tb_Number_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only recolors an empty box; the hint is not put back here, so an emptied number
            // stays empty and FormCorrect rejects it.
            if (string.IsNullOrWhiteSpace(tb_Number.Text))
            { tb_Number.ForeColor = System.Drawing.Color.Black; }
        }

        /// <summary> Добавление текста - подсказки
        /// </summary>
        private void tb_Invenrary_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tb_Invenrary.Text))
            { tb_Invenrary.ForeColor = System.Drawing.Color.Black; }
        }
        /// <summary> Удаление текста - подсказки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_Invenrary_Enter(object sender, EventArgs e)
        {
            if (tb_Invenrary.Text == InvenraryText)
            {
                tb_Invenrary.Text = string.Empty; tb_Invenrary.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary> Сохранение паспорта станции записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnClose_Click(object sender, EventArgs e)
        {
            // Saving awaits SaveReport, including the export and its wait form, before setting OK.
            // DialogResult becomes OK even when the drive choice was cancelled or export failed,
            // and that shows only in AnswerState.
            if (FormCorrect())
            {
                await SaveReport();
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(this, "Форма заполнена не полностью", @"Ошибка заполнения формы", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary> Проверка заполнения формы
        /// </summary>
        private bool FormCorrect()
        {
            // The untouched hint text or an empty box counts as an unfilled number.
            if (tb_Number.Text == NumberText || string.IsNullOrWhiteSpace(tb_Number.Text))
            { return false; }
            // For example, with the number filled but pn_Noise left blank, IsButtonsChecked
            // returns false and the error box appears.
            return IsButtonsChecked(table);
        }

        // метод IsButtonsChecked()
        private bool IsButtonsChecked(Control parent)
        {
            // Each Panel directly under the parent must hold a checked radio. Any other control,
            // such as a label or text box, is searched recursively, and a control with no children
            // passes. panel3 holds only labels, so HasChecked lets it pass.
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is Panel)
                {
                    if (HasChecked(ctl)) { continue; } else { return false; }
                }
                if (!IsButtonsChecked(ctl)) { return false; }
            }
            return true;
        }

        // метод HasChecked()
        private bool HasChecked(Control parent)
        {
            // A panel with no radio buttons counts as answered; otherwise at least one direct
            // child radio must be checked. Hidden radios such as rdMayBe still count if checked.
            if (!ExistRadioControl(parent)) { return true; }
            bool state = false;
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is RadioButton) { state |= (ctl as RadioButton).Checked; }
            }
            return state;
        }

        // метод ExistRadioControl()
        private bool ExistRadioControl(Control control)
        {
            // Looks only at direct children, not nested ones.
            foreach (var ctl in control.Controls)
                if (ctl is RadioButton)
                    return true;
            return false;
        }

        /// <summary> Сохранение формы в отчет
        /// </summary>
        private async System.Threading.Tasks.Task SaveReport()
        {
            // Both the Tag and the Text of each checked radio are stored. For example, choosing
            // radioButton1 in pn_QualityDisplay gives QualityDisplay "3" and StrQualityDisplay
            // "Без замечаний". TechnicalAllow keeps only the text of the panel4 choice.
            var passportData = new PassportData
            {
                Number = tb_Number.Text.Trim(),
                Region = Core.Loggers.Events.GetAuditoriumInfo().AuditoriumInfo.RegionCode,
                RegionName = RegionName(),
                StationCode = Core.Loggers.Events.GetAuditoriumInfo().AuditoriumInfo.StationCode,
                QualityDisplay = GetCheckboxTag(pn_QualityDisplay),
                QualityMelody = GetCheckboxTag(pn_QualityMelody),
                QualitySpeak = GetCheckboxTag(pn_QualitySpeak),
                Noise = GetCheckboxTag(pn_Noise),
                Interop = GetCheckboxTag(pn_Interop),
                Volume = GetCheckboxTag(pn_Volume),
                Result = GetCheckboxTag(pn_Result),
                InvenraryNumber = tb_Invenrary.Text == InvenraryText ? string.Empty : tb_Invenrary.Text.Trim(),
                BackGroundMylody = GetCheckboxTag(pn_BackGroundMylody),
                StrQualityDisplay = GetCheckboxValue(pn_QualityDisplay),
                StrQualityMelody = GetCheckboxValue(pn_QualityMelody),
                StrQualitySpeak = GetCheckboxValue(pn_QualitySpeak),
                StrNoise = GetCheckboxValue(pn_Noise),
                StrInterop = GetCheckboxValue(pn_Interop),
                StrVolume = GetCheckboxValue(pn_Volume),
                StrResult = GetCheckboxValue(pn_Result),
                StrBackGroundMylody = GetCheckboxValue(pn_BackGroundMylody),
                ComputerInfo = await _wmiService.GetComputerInfo(),
                TechnicalAllow = GetCheckboxValue(panel4),
                IsOvz = VersionConfiguration.IsOvz
            };

            ((IDatasourceService)_voiceDatasourceService).SaveSingle(passportData);

            // By this point the passport has already been saved through the datasource, so
            // cancelling the drive choice skips only the export and sets AnswerState to Cancel.
            var driveDialog = new SelectDriveDialog();
            if (((Form)driveDialog).ShowDialog(AppManager.Instance.Owner) == DialogResult.OK)
            {
                var frm = new WaitPassportForm
                {
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.CenterScreen
                };

                // Export runs as a pool work item while frm is shown modally below. The work item
                // closes frm through AppManager.Instance.Invoke once export ends, whether it
                // succeeded or threw, and that lets frm.ShowDialog return.
                TaskPool.WorkItem(async () =>
                {
                    try
                    {
                        await _exportPassport.Export(passportData, Core.Loggers.Events.GetAuditoriumInfo(),
                            driveDialog.SelectedDrive);
                    }
                    catch (Exception er)
                    {
                        // A failed export is logged and sets AnswerState to Cancel on the UI
                        // thread; the exception is not rethrown to btnClose_Click.
                        _logger.Error(er, true);
                        AppManager.Instance.Invoke(() => { AnswerState = AnswerState.Cancel; });
                    }

                    AppManager.Instance.Invoke(frm.Close);
                });
                // Blocks this method until the work item closes the wait form.
                frm.ShowDialog();
            }
            else
            {
                AnswerState = AnswerState.Cancel;
            }
        }

        /// <summary>Возвращает выбранное значение
        /// </summary>
        private string GetCheckboxValue(Panel panel)
        {
            // Returns the Text of the first checked radio among the panel's direct children, or an
            // empty string if none is checked.
            foreach (var control in panel.Controls.Cast<Control>().Where(control => control is RadioButton)
                .Select(control => control as RadioButton).Where(radioButton => radioButton.Checked))
            {
                return (control as RadioButton).Text;
            }
            return string.Empty;
        }

        /// <summary>Возвращает выбранное значение
        /// </summary>
        private string GetCheckboxTag(Panel panel)
        {
            // Same selection as GetCheckboxValue, but yields the Tag, with a null Tag mapped to an
            // empty string.
            foreach (var control in panel.Controls.Cast<Control>()
                .Where(control => control is RadioButton).Select(control => control as RadioButton).Where(radioButton => radioButton.Checked))
            {
                return control.Tag == null ? string.Empty : control.Tag.ToString();
            }
            return string.Empty;
        }

        /// <summary> Заполнение наименования субъекта РФ
        /// </summary>
        private string RegionName()
        {
            // When RegionCode is numeric, the ":00" format pads a single digit, so region code 7
            // yields text starting with "07 - ".
            ExamInfo info = Core.Loggers.Events.GetAuditoriumInfo();
            return $"{info.AuditoriumInfo.RegionCode:00} - {info.AuditoriumInfo.GetRegionName()}";
        }

        // обработчик события radioButton14_CheckedChanged
        private void radioButton14_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when rbNo becomes checked and when it is cleared, so this
            // runs on either transition.
            AnswerState = AnswerState.AnswerError;
        }

        // обработчик события radioButton13_CheckedChanged
        private void radioButton13_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for rdOK whenever its Checked changes, including when it is unchecked.
            AnswerState = AnswerState.AnswerRun;
        }

        // обработчик события radioButton18_CheckedChanged
        private void radioButton18_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for rdMayBe, which is hidden outside EGE but still wired.
            AnswerState = AnswerState.AnswerRun;
        }

        // обработчик события linkLabel1_Click
        private async void linkLabel1_Click(object sender, EventArgs e)
        {
            // Collects current computer data and shows it next to the minimums from the
            // requirements; nothing is written into the form, and the user still picks the panel4
            // answer by hand.
            var info = await _wmiService.GetComputerInfo();

            ITechComputerInfo dlg = new TechComputerInfo();
            dlg.SetMinValue(_requirements.OS, _requirements.Processor, _requirements.Memory,
                _requirements.Screen, _requirements.HdFreeSpace);

            var proc = $"{info.Processor}\n Количество ядер: {info.Cores}";
            var memory = $"Всего: {info.Memory} MB\n Доступно: {info.PhysicalMemoryFree} MB";
            // Free disk space comes from SystemDiscManager rather than from the WMI data.
            var disk = SystemDiscManager.Calculate(1024L);
            dlg.SetValue(info.Os, proc, memory, $"Разрешение: {info.ScreenWidth} x {info.ScreenHeight}", disk.FreeSpace);
            dlg.Dialog();
        }

        // обработчик события tb_Invenrary_Leave
        private void tb_Invenrary_Leave(object sender, EventArgs e)
        {
            // Only a zero-length box gets the hint back; whitespace stays, and SaveReport trims it
            // to an empty inventory number.
            if (tb_Invenrary.Text.Length == 0)
                tb_Invenrary.Text = InvenraryText;
        }

        // метод PassportInterfaceRefresh()
        // Вычисление видимости механизмом паспорта
        private void PassportInterfaceRefresh()
        {
            // EGE keeps the designer layout unchanged; every other configuration drops the
            // background-melody rows and the rdMayBe answer and rewrites the conclusion text.
            bool ege = _versionConfiguration.IsEge();
            if (ege) return;

            // Rows are located through GetPositionFromControl at each step instead of by fixed
            // index, so each lookup reflects the table after the previous removal.
            TablePanel.RemoveRow(table, table.GetPositionFromControl(lblBackgroundMelodyQuality).Row);
            TablePanel.RemoveRow(table, table.GetPositionFromControl(label10).Row);
            // panel3's row was set to 65 in the designer; here it becomes 59.
            table.RowStyles[table.GetPositionFromControl(panel3).Row].Height = 59;
            lbTextSpecial.Text = "Заключение технического специалиста о возможности " +
                "использования рабочей станции для проведения основного государственного " +
                "экзамена по устным иностранным языкам:";
            rdMayBe.Visible = false;
            // Shrinks the form by 50 pixels after the rows are gone.
            Height -= 50;
        }

        /// <summary>
        /// Releases the designer container's components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a top panel with the number box, an 11-row, two-column table of labels and radio
        /// panels, and a bottom panel with the save and close buttons. The Tag strings "3", "0" and
        /// "1" set here are what GetCheckboxTag returns. btnCancel closes the dialog through its
        /// Cancel DialogResult without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnClose = new Button();
            this.btnCancel = new Button();
            this.panel2 = new Panel();
            this.tb_Number = new TextBox();
            this.label2 = new Label();
            this.table = new TableLayoutPanel();
            this.panel4 = new Panel();
            this.radioTechYes = new RadioButton();
            this.radioTechNo = new RadioButton();
            this.pn_BackGroundMylody = new Panel();
            this.radioButton15 = new RadioButton();
            this.radioButton16 = new RadioButton();
            this.tb_Invenrary = new TextBox();
            this.lbTextSpecial = new Label();
            this.pn_Result = new Panel();
            this.rdMayBe = new RadioButton();
            this.rdOK = new RadioButton();
            this.rbNo = new RadioButton();
            this.label7 = new Label();
            this.pn_Volume = new Panel();
            this.radioButton11 = new RadioButton();
            this.radioButton12 = new RadioButton();
            this.pn_Interop = new Panel();
            this.radioButton9 = new RadioButton();
            this.radioButton10 = new RadioButton();
            this.label6 = new Label();
            this.pn_Noise = new Panel();
            this.radioButton7 = new RadioButton();
            this.radioButton8 = new RadioButton();
            this.label5 = new Label();
            this.pn_QualitySpeak = new Panel();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.lblDictorVoiceQuality = new Label();
            this.pn_QualityMelody = new Panel();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.label1 = new Label();
            this.pn_QualityDisplay = new Panel();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.lblBackgroundMelodyQuality = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.panel3 = new Panel();
            this.linkLabel1 = new LinkLabel();
            this.label11 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.table.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pn_BackGroundMylody.SuspendLayout();
            this.pn_Result.SuspendLayout();
            this.pn_Volume.SuspendLayout();
            this.pn_Interop.SuspendLayout();
            this.pn_Noise.SuspendLayout();
            this.pn_QualitySpeak.SuspendLayout();
            this.pn_QualityMelody.SuspendLayout();
            this.pn_QualityDisplay.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 539);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(10, 0, 10, 0);
            this.panel1.Size = new System.Drawing.Size(929, 48);
            this.panel1.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(691, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(234, 29);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Сохранить паспорт и акт";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(4, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Закрыть";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tb_Number);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(10, 5, 0, 5);
            this.panel2.Size = new System.Drawing.Size(929, 54);
            this.panel2.TabIndex = 4;
            // 
            // tb_Number
            // 
            this.tb_Number.Anchor = AnchorStyles.None;
            this.tb_Number.Font = new System.Drawing.Font("Segoe UI Light", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tb_Number.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_Number.Location = new System.Drawing.Point(400, 12);
            this.tb_Number.Name = "tb_Number";
            this.tb_Number.Size = new System.Drawing.Size(517, 31);
            this.tb_Number.TabIndex = 1;
            this.tb_Number.Text = NumberText;
            this.tb_Number.TextAlign = HorizontalAlignment.Center;
            this.tb_Number.Enter += new EventHandler(this.tb_Number_Enter);
            this.tb_Number.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Number_Validating);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Left;
            this.label2.Font = new System.Drawing.Font("Segoe UI Light", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.label2.Location = new System.Drawing.Point(10, 5);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(390, 44);
            this.label2.TabIndex = 23;
            this.label2.Text = "Паспорт станции записи №";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // table
            // 
            this.table.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.56034F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64.43966F));
            this.table.Controls.Add(this.panel4, 1, 8);
            this.table.Controls.Add(this.pn_BackGroundMylody, 1, 7);
            this.table.Controls.Add(this.tb_Invenrary, 1, 0);
            this.table.Controls.Add(this.lbTextSpecial, 0, 9);
            this.table.Controls.Add(this.pn_Result, 1, 10);
            this.table.Controls.Add(this.label7, 0, 6);
            this.table.Controls.Add(this.pn_Volume, 1, 6);
            this.table.Controls.Add(this.pn_Interop, 1, 5);
            this.table.Controls.Add(this.label6, 0, 5);
            this.table.Controls.Add(this.pn_Noise, 1, 4);
            this.table.Controls.Add(this.label5, 0, 4);
            this.table.Controls.Add(this.pn_QualitySpeak, 1, 3);
            this.table.Controls.Add(this.lblDictorVoiceQuality, 0, 3);
            this.table.Controls.Add(this.pn_QualityMelody, 1, 2);
            this.table.Controls.Add(this.label1, 0, 1);
            this.table.Controls.Add(this.pn_QualityDisplay, 1, 1);
            this.table.Controls.Add(this.lblBackgroundMelodyQuality, 0, 2);
            this.table.Controls.Add(this.label9, 0, 0);
            this.table.Controls.Add(this.label10, 0, 7);
            this.table.Controls.Add(this.panel3, 0, 8);
            this.table.Dock = DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 54);
            this.table.Name = "table";
            this.table.RowCount = 11;
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 65F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 41F));
            this.table.RowStyles.Add(new RowStyle());
            this.table.Size = new System.Drawing.Size(929, 485);
            this.table.TabIndex = 5;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioTechYes);
            this.panel4.Controls.Add(this.radioTechNo);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(334, 332);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(20, 3, 0, 0);
            this.panel4.Size = new System.Drawing.Size(591, 59);
            this.panel4.TabIndex = 10;
            // 
            // radioTechYes
            // 
            this.radioTechYes.AutoSize = true;
            this.radioTechYes.FlatStyle = FlatStyle.Flat;
            this.radioTechYes.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioTechYes.Location = new System.Drawing.Point(164, 13);
            this.radioTechYes.Name = "radioTechYes";
            this.radioTechYes.Size = new System.Drawing.Size(139, 24);
            this.radioTechYes.TabIndex = 16;
            this.radioTechYes.TabStop = true;
            this.radioTechYes.Tag = "0";
            this.radioTechYes.Text = "Не соответствует";
            this.radioTechYes.UseVisualStyleBackColor = true;
            // 
            // radioTechNo
            // 
            this.radioTechNo.FlatStyle = FlatStyle.Flat;
            this.radioTechNo.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioTechNo.Location = new System.Drawing.Point(20, 13);
            this.radioTechNo.Name = "radioTechNo";
            this.radioTechNo.Size = new System.Drawing.Size(131, 24);
            this.radioTechNo.TabIndex = 15;
            this.radioTechNo.TabStop = true;
            this.radioTechNo.Tag = "3";
            this.radioTechNo.Text = "Соответствует";
            this.radioTechNo.UseVisualStyleBackColor = true;
            // 
            // pn_BackGroundMylody
            // 
            this.pn_BackGroundMylody.Controls.Add(this.radioButton15);
            this.pn_BackGroundMylody.Controls.Add(this.radioButton16);
            this.pn_BackGroundMylody.Dock = DockStyle.Fill;
            this.pn_BackGroundMylody.Location = new System.Drawing.Point(334, 291);
            this.pn_BackGroundMylody.Name = "pn_BackGroundMylody";
            this.pn_BackGroundMylody.Padding = new Padding(20, 3, 0, 0);
            this.pn_BackGroundMylody.Size = new System.Drawing.Size(591, 34);
            this.pn_BackGroundMylody.TabIndex = 9;
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Dock = DockStyle.Left;
            this.radioButton15.FlatStyle = FlatStyle.Flat;
            this.radioButton15.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton15.Location = new System.Drawing.Point(164, 3);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(43, 31);
            this.radioButton15.TabIndex = 16;
            this.radioButton15.TabStop = true;
            this.radioButton15.Tag = "0";
            this.radioButton15.Text = "Да";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // radioButton16
            // 
            this.radioButton16.AutoSize = true;
            this.radioButton16.Dock = DockStyle.Left;
            this.radioButton16.FlatStyle = FlatStyle.Flat;
            this.radioButton16.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton16.Location = new System.Drawing.Point(20, 3);
            this.radioButton16.Name = "radioButton16";
            this.radioButton16.Padding = new Padding(0, 0, 94, 0);
            this.radioButton16.Size = new System.Drawing.Size(144, 31);
            this.radioButton16.TabIndex = 15;
            this.radioButton16.TabStop = true;
            this.radioButton16.Tag = "3";
            this.radioButton16.Text = "Нет";
            this.radioButton16.UseVisualStyleBackColor = true;
            // 
            // tb_Invenrary
            // 
            this.tb_Invenrary.Dock = DockStyle.Left;
            this.tb_Invenrary.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tb_Invenrary.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_Invenrary.Location = new System.Drawing.Point(334, 7);
            this.tb_Invenrary.Margin = new Padding(3, 6, 3, 3);
            this.tb_Invenrary.Name = "tb_Invenrary";
            this.tb_Invenrary.Size = new System.Drawing.Size(336, 27);
            this.tb_Invenrary.TabIndex = 2;
            this.tb_Invenrary.Text = InvenraryText;
            this.tb_Invenrary.TextAlign = HorizontalAlignment.Center;
            this.tb_Invenrary.Enter += new EventHandler(this.tb_Invenrary_Enter);
            this.tb_Invenrary.Leave += new EventHandler(this.tb_Invenrary_Leave);
            this.tb_Invenrary.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Invenrary_Validating);
            // 
            // lbTextSpecial
            // 
            this.lbTextSpecial.AutoSize = true;
            this.table.SetColumnSpan(this.lbTextSpecial, 2);
            this.lbTextSpecial.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbTextSpecial.Location = new System.Drawing.Point(4, 395);
            this.lbTextSpecial.Name = "lbTextSpecial";
            this.lbTextSpecial.Size = new System.Drawing.Size(861, 40);
            this.lbTextSpecial.TabIndex = 15;
            this.lbTextSpecial.Text = "Заключение технического специалиста о возможности использования рабочей станции для проведения единого государственного экзамена по устным иностранным языкам:";
            // 
            // pn_Result
            // 
            this.pn_Result.Controls.Add(this.rdMayBe);
            this.pn_Result.Controls.Add(this.rdOK);
            this.pn_Result.Controls.Add(this.rbNo);
            this.pn_Result.Dock = DockStyle.Top;
            this.pn_Result.Location = new System.Drawing.Point(334, 440);
            this.pn_Result.Name = "pn_Result";
            this.pn_Result.Padding = new Padding(20, 5, 0, 0);
            this.pn_Result.Size = new System.Drawing.Size(591, 39);
            this.pn_Result.TabIndex = 11;
            // 
            // rdMayBe
            // 
            this.rdMayBe.AutoSize = true;
            this.rdMayBe.Dock = DockStyle.Left;
            this.rdMayBe.FlatStyle = FlatStyle.Flat;
            this.rdMayBe.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.rdMayBe.Location = new System.Drawing.Point(306, 5);
            this.rdMayBe.Name = "rdMayBe";
            this.rdMayBe.Size = new System.Drawing.Size(219, 34);
            this.rdMayBe.TabIndex = 3;
            this.rdMayBe.TabStop = true;
            this.rdMayBe.Tag = "3";
            this.rdMayBe.Text = "Да, без фоновой мелодии";
            this.rdMayBe.UseVisualStyleBackColor = true;
            this.rdMayBe.CheckedChanged += new EventHandler(this.radioButton18_CheckedChanged);
            // 
            // rdOK
            // 
            this.rdOK.AutoSize = true;
            this.rdOK.Dock = DockStyle.Left;
            this.rdOK.FlatStyle = FlatStyle.Flat;
            this.rdOK.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.rdOK.Location = new System.Drawing.Point(167, 5);
            this.rdOK.Name = "rdOK";
            this.rdOK.Padding = new Padding(0, 0, 94, 0);
            this.rdOK.Size = new System.Drawing.Size(139, 34);
            this.rdOK.TabIndex = 2;
            this.rdOK.TabStop = true;
            this.rdOK.Tag = "0";
            this.rdOK.Text = "Да";
            this.rdOK.UseVisualStyleBackColor = true;
            this.rdOK.CheckedChanged += new EventHandler(this.radioButton13_CheckedChanged);
            // 
            // rbNo
            // 
            this.rbNo.AutoSize = true;
            this.rbNo.Dock = DockStyle.Left;
            this.rbNo.FlatStyle = FlatStyle.Flat;
            this.rbNo.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.rbNo.Location = new System.Drawing.Point(20, 5);
            this.rbNo.Name = "rbNo";
            this.rbNo.Padding = new Padding(0, 0, 94, 0);
            this.rbNo.Size = new System.Drawing.Size(147, 34);
            this.rbNo.TabIndex = 1;
            this.rbNo.TabStop = true;
            this.rbNo.Tag = "1";
            this.rbNo.Text = "Нет";
            this.rbNo.UseVisualStyleBackColor = true;
            this.rbNo.CheckedChanged += new EventHandler(this.radioButton14_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.Location = new System.Drawing.Point(4, 247);
            this.label7.Name = "label7";
            this.label7.Padding = new Padding(0, 15, 0, 0);
            this.label7.Size = new System.Drawing.Size(175, 35);
            this.label7.TabIndex = 13;
            this.label7.Text = "Громкость записи ответа:";
            // 
            // pn_Volume
            // 
            this.pn_Volume.Controls.Add(this.radioButton11);
            this.pn_Volume.Controls.Add(this.radioButton12);
            this.pn_Volume.Dock = DockStyle.Fill;
            this.pn_Volume.Location = new System.Drawing.Point(334, 250);
            this.pn_Volume.Name = "pn_Volume";
            this.pn_Volume.Padding = new Padding(20, 3, 0, 0);
            this.pn_Volume.Size = new System.Drawing.Size(591, 34);
            this.pn_Volume.TabIndex = 8;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Dock = DockStyle.Left;
            this.radioButton11.FlatStyle = FlatStyle.Flat;
            this.radioButton11.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton11.Location = new System.Drawing.Point(164, 3);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(171, 31);
            this.radioButton11.TabIndex = 14;
            this.radioButton11.TabStop = true;
            this.radioButton11.Tag = "0";
            this.radioButton11.Text = "Неудовлетворительно";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Dock = DockStyle.Left;
            this.radioButton12.FlatStyle = FlatStyle.Flat;
            this.radioButton12.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton12.Location = new System.Drawing.Point(20, 3);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Padding = new Padding(0, 0, 20, 0);
            this.radioButton12.Size = new System.Drawing.Size(144, 31);
            this.radioButton12.TabIndex = 13;
            this.radioButton12.TabStop = true;
            this.radioButton12.Tag = "3";
            this.radioButton12.Text = "Без замечаний";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // pn_Interop
            // 
            this.pn_Interop.Controls.Add(this.radioButton9);
            this.pn_Interop.Controls.Add(this.radioButton10);
            this.pn_Interop.Dock = DockStyle.Fill;
            this.pn_Interop.Location = new System.Drawing.Point(334, 209);
            this.pn_Interop.Name = "pn_Interop";
            this.pn_Interop.Padding = new Padding(20, 3, 0, 0);
            this.pn_Interop.Size = new System.Drawing.Size(591, 34);
            this.pn_Interop.TabIndex = 7;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Dock = DockStyle.Left;
            this.radioButton9.FlatStyle = FlatStyle.Flat;
            this.radioButton9.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton9.Location = new System.Drawing.Point(164, 3);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(43, 31);
            this.radioButton9.TabIndex = 12;
            this.radioButton9.TabStop = true;
            this.radioButton9.Tag = "0";
            this.radioButton9.Text = "Да";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Dock = DockStyle.Left;
            this.radioButton10.FlatStyle = FlatStyle.Flat;
            this.radioButton10.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton10.Location = new System.Drawing.Point(20, 3);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Padding = new Padding(0, 0, 94, 0);
            this.radioButton10.Size = new System.Drawing.Size(144, 31);
            this.radioButton10.TabIndex = 11;
            this.radioButton10.TabStop = true;
            this.radioButton10.Tag = "3";
            this.radioButton10.Text = "Нет";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.Location = new System.Drawing.Point(4, 206);
            this.label6.Name = "label6";
            this.label6.Padding = new Padding(0, 15, 0, 0);
            this.label6.Size = new System.Drawing.Size(211, 35);
            this.label6.TabIndex = 7;
            this.label6.Text = "Наличие прерываний в ответе:";
            // 
            // pn_Noise
            // 
            this.pn_Noise.Controls.Add(this.radioButton7);
            this.pn_Noise.Controls.Add(this.radioButton8);
            this.pn_Noise.Dock = DockStyle.Fill;
            this.pn_Noise.Location = new System.Drawing.Point(334, 168);
            this.pn_Noise.Name = "pn_Noise";
            this.pn_Noise.Padding = new Padding(20, 3, 0, 0);
            this.pn_Noise.Size = new System.Drawing.Size(591, 34);
            this.pn_Noise.TabIndex = 6;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Dock = DockStyle.Left;
            this.radioButton7.FlatStyle = FlatStyle.Flat;
            this.radioButton7.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton7.Location = new System.Drawing.Point(164, 3);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(43, 31);
            this.radioButton7.TabIndex = 10;
            this.radioButton7.TabStop = true;
            this.radioButton7.Tag = "0";
            this.radioButton7.Text = "Да";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Dock = DockStyle.Left;
            this.radioButton8.FlatStyle = FlatStyle.Flat;
            this.radioButton8.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton8.Location = new System.Drawing.Point(20, 3);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Padding = new Padding(0, 0, 94, 0);
            this.radioButton8.Size = new System.Drawing.Size(144, 31);
            this.radioButton8.TabIndex = 9;
            this.radioButton8.TabStop = true;
            this.radioButton8.Tag = "3";
            this.radioButton8.Text = "Нет";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.Location = new System.Drawing.Point(4, 165);
            this.label5.Name = "label5";
            this.label5.Padding = new Padding(0, 15, 0, 0);
            this.label5.Size = new System.Drawing.Size(235, 35);
            this.label5.TabIndex = 5;
            this.label5.Text = "Наличие фоновых шумов в ответе:";
            // 
            // pn_QualitySpeak
            // 
            this.pn_QualitySpeak.Controls.Add(this.radioButton5);
            this.pn_QualitySpeak.Controls.Add(this.radioButton6);
            this.pn_QualitySpeak.Dock = DockStyle.Fill;
            this.pn_QualitySpeak.Location = new System.Drawing.Point(334, 127);
            this.pn_QualitySpeak.Name = "pn_QualitySpeak";
            this.pn_QualitySpeak.Padding = new Padding(20, 3, 0, 0);
            this.pn_QualitySpeak.Size = new System.Drawing.Size(591, 34);
            this.pn_QualitySpeak.TabIndex = 5;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Dock = DockStyle.Left;
            this.radioButton5.FlatStyle = FlatStyle.Flat;
            this.radioButton5.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton5.Location = new System.Drawing.Point(164, 3);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(171, 31);
            this.radioButton5.TabIndex = 8;
            this.radioButton5.TabStop = true;
            this.radioButton5.Tag = "0";
            this.radioButton5.Text = "Неудовлетворительно";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Dock = DockStyle.Left;
            this.radioButton6.FlatStyle = FlatStyle.Flat;
            this.radioButton6.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton6.Location = new System.Drawing.Point(20, 3);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Padding = new Padding(0, 0, 20, 0);
            this.radioButton6.Size = new System.Drawing.Size(144, 31);
            this.radioButton6.TabIndex = 7;
            this.radioButton6.TabStop = true;
            this.radioButton6.Tag = "3";
            this.radioButton6.Text = "Без замечаний";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // lblDictorVoiceQuality
            // 
            this.lblDictorVoiceQuality.AutoSize = true;
            this.lblDictorVoiceQuality.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDictorVoiceQuality.Location = new System.Drawing.Point(4, 124);
            this.lblDictorVoiceQuality.Name = "lblDictorVoiceQuality";
            this.lblDictorVoiceQuality.Padding = new Padding(0, 15, 0, 0);
            this.lblDictorVoiceQuality.Size = new System.Drawing.Size(237, 35);
            this.lblDictorVoiceQuality.TabIndex = 3;
            this.lblDictorVoiceQuality.Text = "Качество звучания голоса диктора:";
            // 
            // pn_QualityMelody
            // 
            this.pn_QualityMelody.Controls.Add(this.radioButton3);
            this.pn_QualityMelody.Controls.Add(this.radioButton4);
            this.pn_QualityMelody.Dock = DockStyle.Fill;
            this.pn_QualityMelody.Location = new System.Drawing.Point(334, 86);
            this.pn_QualityMelody.Name = "pn_QualityMelody";
            this.pn_QualityMelody.Padding = new Padding(20, 3, 0, 0);
            this.pn_QualityMelody.Size = new System.Drawing.Size(591, 34);
            this.pn_QualityMelody.TabIndex = 4;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Dock = DockStyle.Left;
            this.radioButton3.FlatStyle = FlatStyle.Flat;
            this.radioButton3.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton3.Location = new System.Drawing.Point(164, 3);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(171, 31);
            this.radioButton3.TabIndex = 6;
            this.radioButton3.TabStop = true;
            this.radioButton3.Tag = "0";
            this.radioButton3.Text = "Неудовлетворительно";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Dock = DockStyle.Left;
            this.radioButton4.FlatStyle = FlatStyle.Flat;
            this.radioButton4.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton4.Location = new System.Drawing.Point(20, 3);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Padding = new Padding(0, 0, 20, 0);
            this.radioButton4.Size = new System.Drawing.Size(144, 31);
            this.radioButton4.TabIndex = 5;
            this.radioButton4.TabStop = true;
            this.radioButton4.Tag = "3";
            this.radioButton4.Text = "Без замечаний";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(4, 42);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(0, 15, 0, 0);
            this.label1.Size = new System.Drawing.Size(204, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "Отображение тестового КИМ:";
            // 
            // pn_QualityDisplay
            // 
            this.pn_QualityDisplay.Controls.Add(this.radioButton2);
            this.pn_QualityDisplay.Controls.Add(this.radioButton1);
            this.pn_QualityDisplay.Dock = DockStyle.Fill;
            this.pn_QualityDisplay.Location = new System.Drawing.Point(334, 45);
            this.pn_QualityDisplay.Name = "pn_QualityDisplay";
            this.pn_QualityDisplay.Padding = new Padding(20, 3, 0, 0);
            this.pn_QualityDisplay.Size = new System.Drawing.Size(591, 34);
            this.pn_QualityDisplay.TabIndex = 3;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Dock = DockStyle.Left;
            this.radioButton2.FlatStyle = FlatStyle.Flat;
            this.radioButton2.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton2.Location = new System.Drawing.Point(164, 3);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(171, 31);
            this.radioButton2.TabIndex = 4;
            this.radioButton2.TabStop = true;
            this.radioButton2.Tag = "0";
            this.radioButton2.Text = "Неудовлетворительно";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Dock = DockStyle.Left;
            this.radioButton1.FlatStyle = FlatStyle.Flat;
            this.radioButton1.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton1.Location = new System.Drawing.Point(20, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Padding = new Padding(0, 0, 20, 0);
            this.radioButton1.Size = new System.Drawing.Size(144, 31);
            this.radioButton1.TabIndex = 3;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "3";
            this.radioButton1.Text = "Без замечаний";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // lblBackgroundMelodyQuality
            // 
            this.lblBackgroundMelodyQuality.AutoSize = true;
            this.lblBackgroundMelodyQuality.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackgroundMelodyQuality.Location = new System.Drawing.Point(4, 83);
            this.lblBackgroundMelodyQuality.Name = "lblBackgroundMelodyQuality";
            this.lblBackgroundMelodyQuality.Padding = new Padding(0, 15, 0, 0);
            this.lblBackgroundMelodyQuality.Size = new System.Drawing.Size(257, 35);
            this.lblBackgroundMelodyQuality.TabIndex = 0;
            this.lblBackgroundMelodyQuality.Text = "Качество звучания фоновой мелодии:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label9.Location = new System.Drawing.Point(4, 1);
            this.label9.Name = "label9";
            this.label9.Padding = new Padding(0, 15, 0, 0);
            this.label9.Size = new System.Drawing.Size(147, 35);
            this.label9.TabIndex = 0;
            this.label9.Text = "Инвентарный номер:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label10.Location = new System.Drawing.Point(4, 288);
            this.label10.Name = "label10";
            this.label10.Padding = new Padding(0, 15, 0, 0);
            this.label10.Size = new System.Drawing.Size(320, 35);
            this.label10.TabIndex = 13;
            this.label10.Text = "Влияние фоновой мелодии на качество записи:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.linkLabel1);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(4, 332);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(323, 59);
            this.panel3.TabIndex = 16;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.linkLabel1.LinkColor = System.Drawing.Color.DodgerBlue;
            this.linkLabel1.Location = new System.Drawing.Point(3, 30);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(172, 20);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Технические требования";
            this.linkLabel1.Click += new EventHandler(this.linkLabel1_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI Light", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label11.Location = new System.Drawing.Point(1, 4);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(277, 20);
            this.label11.TabIndex = 1;
            this.label11.Text = "Соответствие техническим требованиям:";
            // 
            // PassportStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 587);
            this.ControlBox = false;
            this.Controls.Add(this.table);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PassportStation";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Паспорт станции записи";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pn_BackGroundMylody.ResumeLayout(false);
            this.pn_BackGroundMylody.PerformLayout();
            this.pn_Result.ResumeLayout(false);
            this.pn_Result.PerformLayout();
            this.pn_Volume.ResumeLayout(false);
            this.pn_Volume.PerformLayout();
            this.pn_Interop.ResumeLayout(false);
            this.pn_Interop.PerformLayout();
            this.pn_Noise.ResumeLayout(false);
            this.pn_Noise.PerformLayout();
            this.pn_QualitySpeak.ResumeLayout(false);
            this.pn_QualitySpeak.PerformLayout();
            this.pn_QualityMelody.ResumeLayout(false);
            this.pn_QualityMelody.PerformLayout();
            this.pn_QualityDisplay.ResumeLayout(false);
            this.pn_QualityDisplay.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to Form.ShowDialog, so code holding
        /// IPassportStation can show the form modally with an owner.
        /// </summary>
        DialogResult IPassportStation.ShowDialog(IWin32Window instanceOwner)
        {
            return ShowDialog(instanceOwner);
        }
    }
}
