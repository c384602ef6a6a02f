/*
 * A wizard page where the operator checks saved answers on a flash drive, validates a token and
 * certificate package, and then starts the export. The view does none of the work itself. It
 * raises OnCheckWorks, OnExport, OnBack and OnSaveErrors, and results come back through Report,
 * ResetCheckResults, SetCertPackageState and the token control's events. Each of these state
 * changes recomputes whether token validation and the Export button are enabled. The token and
 * package requirements apply only while the token panel is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Dialog;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
  internal class ExportView : WizardViewBase, IExportView, IAutoRegystry<IExportView>
  {
    /// <summary>
    /// Raw check results from the last Report call; ResetCheckResults sets it back to null.
    /// </summary>
    private List<KeyValuePair<Tuple<string, string, string>, bool>> _checkResults;
    /// <summary>
    /// Set by SetCertPackageState; token validation stays disabled until it is true, and export
    /// needs it while the token panel is visible.
    /// </summary>
    private bool _packageIsLoaded;
    /// <summary>
    /// True only when the last UpdateTokenState call received CheckRuleResult.Valid.
    /// </summary>
    private bool _tokenChecked;
    /// <summary>
    /// Drive from the last Report whose shown items had no error, reused by Export; when it is
    /// null, Export asks for a drive instead.
    /// </summary>
    private DriveInfo _checkedDrive;
    private readonly IVersionConfiguration _versionConfiguration;
    private readonly IUIManager _uiManager;
    private IContainer components;
    private TableLayoutPanel mainPanel;
    private TableLayoutPanel chkPackagePanel;
    private RedButton btnCheckAnswers;
    private TableLayoutPanel pnlToken;
    private RedButton btnCertPackage;
    private PropertyGrid pgInfo;
    private System.Windows.Forms.ListBox ListBoxReport;
    private LinkLabel lnkSaveErrors;
    private CheckBox chkCheckWorks;
    private CoTableLayoutPanel pnlControl;
    private Button btnBack;
    private Button btnExport;
    private TokenValidationControl tokenValidationCtrl;
    private Panel pnlCheckWorksStatus;
    private Panel pnlCheckTokenStatus;
    private Panel split;
    private Panel panel2;
    private System.Windows.Forms.Panel pnlContent;
    private Panel panel1;
    private Label label1;
    private Label label2;
    private Label label3;

    public event Action OnBack;

    public event Action<DriveInfo> OnCheckWorks;

    public event Action<DriveInfo> OnExport;

    public event Action<IEnumerable<ExpotExamItem>, string> OnSaveErrors;

    /// <summary>
    /// Wires the token control to UpdateTokenState, so the token status panel and the export state
    /// follow every validation outcome.
    /// </summary>
    public ExportView(IVersionConfiguration versionConfiguration, IUIManager uiManager)
    {
      InitializeComponent();
      _versionConfiguration = versionConfiguration;
      _uiManager = uiManager;
      lnkSaveErrors.Visible = false;
      OnViewLoad += () =>
                    {
                      // Overrides the designer sizes (208x29 and 208x36) so both buttons share one
                      // size once the view has loaded.
                      btnCheckAnswers.Size = btnCertPackage.Size = new Size(277, 36);
                    };
      tokenValidationCtrl.TokenValidated += () =>
                                            {
                                              // For the IsEge configuration, the success text adds
                                              // a warning to keep the token plugged in until the
                                              // export finishes.
                                              var mess = _versionConfiguration.IsEge()
                                                ? "Токен проверен! Не извлекайте токен члена ГЭК из компьютера до окончания процесса экспорта данных."
                                                : "Токен проверен!";
                                              UpdateTokenState(CheckRuleResult.Valid, mess);
                                            };

      // Any result is shown with its own text; a result that is not Valid also clears
      // _tokenChecked, which disables export while the token panel is visible.
      tokenValidationCtrl.SetMessage += r => UpdateTokenState(r.CheckResult, r.ToString());
    }

    public bool DisableCheckExport => chkCheckWorks.Checked;

    public ExamInfo ExamInfo { get; set; }

    /// <summary>
    /// Each time the view loads, it starts with an empty report and a status prompting the operator
    /// to connect the drive.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      ResetCheckResults();
      UpdateUsbTxt();
    }

    /// <summary>
    /// Replaces the token status widget. Width is the measured text width plus 100, and height is
    /// the text height plus 2 with a minimum of 18. For example, 300x14 text gives a 400x18 widget.
    /// Export enablement is then recomputed.
    /// </summary>
    private void UpdateTokenState(CheckRuleResult state, string message)
    {
      _tokenChecked = state == CheckRuleResult.Valid;
      pnlCheckTokenStatus.Controls.Clear();
      var textBoxExControl =
        new EvvetiaDecryptstatus
        {
          Message = message,
          Status = state
        };
      textBoxExControl.Size = new Size((int) textBoxExControl.GetSizeF().Width + 100,
                                       Math.Max((int) textBoxExControl.GetSizeF().Height + 2, 18));
      pnlCheckTokenStatus.Controls.Add(textBoxExControl);
      SetExportEnabled();
    }

    /// <summary>
    /// Works count as checked when the skip box is ticked, or when the list has at least one item
    /// and none has an error; an empty list counts as unchecked.
    /// </summary>
    private bool WorksChecked()
    {
      return chkCheckWorks.Checked
             || (ListBoxReport.Items.OfType<ItemReport>().Any()
                 && ListBoxReport.Items.OfType<ItemReport>().All(r => !r.HasError));
    }

    /// <summary>
    /// The token control is usable only after the package is loaded and the works are checked.
    /// </summary>
    private void SetCheckTokenEnable()
    {
      tokenValidationCtrl.Enabled = _packageIsLoaded && WorksChecked();
    }

    /// <summary>
    /// Picks one of three states from the list: empty gives NotChecked, any error gives Error,
    /// otherwise Valid. The widget is sized the same way as the token status.
    /// </summary>
    private void UpdateCheckState()
    {
      this.pnlCheckWorksStatus.Controls.Clear();
      string message;
      CheckRuleResult state;
      if (!ListBoxReport.Items.OfType<ItemReport>().Any())
      {
        state = CheckRuleResult.NotChecked;
        message =
          "Подключите флеш-накопитель с ответами участников и нажмите кнопку \"Проверить сохраненные ответы\".";
      }
      else if (ListBoxReport.Items.OfType<ItemReport>().Any(r => r.HasError))
      {
        state = CheckRuleResult.Error;
        message = "Ошибка! Выполните сохранение поврежденных ответов повторно.";
      }
      else
      {
        state = CheckRuleResult.Valid;
        message = "Ответы проверены! Не извлекайте флеш-накопитель до окончания процесса экспорта данных.";
      }
      var textBoxExControl =
        new EvvetiaDecryptstatus
        {
          Message = message,
          Status = state
        };
      textBoxExControl.Size = new Size((int) textBoxExControl.GetSizeF().Width + 100,
                                       Math.Max((int) textBoxExControl.GetSizeF().Height + 2, 18));
      this.pnlCheckWorksStatus.Controls.Add(textBoxExControl);
      SetExportEnabled();
    }

    /// <summary>
    /// Shows only items whose ExamItem matches the exam's region (two digits), station (four
    /// digits) and date (dd.MM.yyyy). For example, region 7 and station 12 must match "07" and
    /// "0012". Items with a null ExamItem are dropped. The first item is selected so the property
    /// grid fills right away.
    /// </summary>
    public void Report(
      DriveInfo drive,
      IEnumerable<KeyValuePair<Tuple<string, string, string>, bool>> source,
      ExamInfo exam)
    {
      _checkResults = source.ToList();
      ListBoxReport.Items.Clear();
      foreach (var keyValuePair in _checkResults)
      {
        var itemReport = new ItemReport(keyValuePair.Key.Item1, keyValuePair.Key.Item2, keyValuePair.Key.Item3,
                                        keyValuePair.Value);
        if (itemReport.ExamItem != null && itemReport.ExamItem.Region == string.Format("{0:00}", exam.AuditoriumInfo.RegionCode) &&
            itemReport.ExamItem.Ppe == string.Format("{0:0000}", exam.AuditoriumInfo.StationCode) &&
            itemReport.ExamItem.Date == string.Format("{0:dd.MM.yyyy}", exam.ExamDateDate))
          ListBoxReport.Items.Add(itemReport);
      }
      if (ListBoxReport.Items.Count > 0)
        ListBoxReport.SelectedIndex = 0;
      // The error flag considers only the shown items. An empty list also keeps the drive,
      // although WorksChecked still returns false for it.
      var flag = ListBoxReport.Items.OfType<ItemReport>().Any(r => r.HasError);
      _checkedDrive = !flag ? drive : null;
      lnkSaveErrors.Visible = flag;
      SetCheckTokenEnable();
      UpdateCheckState();
    }

    /// <summary>
    /// Clears the results and the remembered drive, then refreshes the status first and the token
    /// enablement second.
    /// </summary>
    public void ResetCheckResults()
    {
      _checkResults = null;
      _checkedDrive = null;
      pgInfo.SelectedObject = null;
      ListBoxReport.Items.Clear();
      UpdateCheckState();
      SetCheckTokenEnable();
    }

    public void ResetSkipCheckWorks()
    {
      chkCheckWorks.Checked = false;
    }

    /// <summary>
    /// Sets up the token control again with IgnoreKey on, then shows NotChecked with the UI
    /// manager's message. This also clears _tokenChecked.
    /// </summary>
    public void ClearCheckTokenStatus()
    {
      pnlCheckTokenStatus.Controls.Clear();
      tokenValidationCtrl.Setup();
      {
        tokenValidationCtrl.IgnoreKey = true;
      }
      UpdateTokenState(CheckRuleResult.NotChecked, _uiManager.RefreshTokenOnExportMessage);
    }

    /// <summary>
    /// The package button keeps a red border until a package is reported as loaded.
    /// </summary>
    public void SetCertPackageState(bool isLoaded)
    {
      btnCertPackage.BorderColor = isLoaded ? Color.Transparent : Color.Red;
      _packageIsLoaded = isLoaded;
      SetCheckTokenEnable();
    }

    /// <summary>
    /// Visibility also decides whether SetExportEnabled requires the package and the token.
    /// </summary>
    public void SetTokenPanelVisible(bool visible)
    {
      pnlToken.Visible = visible;
    }

    /// <summary>
    /// A null selection leaves the property grid showing the previous item.
    /// </summary>
    private void ListBoxReport_SelectedIndexChanged(object sender, EventArgs e)
    {
      var selectedItem = ListBoxReport.SelectedItem as ItemReport;
      if (selectedItem != null)
        pgInfo.SelectedObject = selectedItem.ExamItem;
    }

    /// <summary>
    /// Passes the ExamItems of the failing list items and the chosen .txt path to OnSaveErrors;
    /// cancelling the dialog raises nothing.
    /// </summary>
    private void SaveErrors()
    {
      var fileDialog = new SaveFileDialog()
      {
        Filter = "(*.txt)|*.txt"
      };
      if (fileDialog.ShowDialog() != DialogResult.OK)
        return;
      OnSaveErrors(this.ListBoxReport.Items.OfType<ItemReport>().Where(i => i.HasError)
        .Select(s => s.ExamItem), fileDialog.FileName);
    }

    private void lnkSaveErrors_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      SaveErrors();
    }

    /// <summary>
    /// Asks for a drive and raises OnCheckWorks. Cancelling or an empty selection raises nothing.
    /// The outcome returns through Report.
    /// </summary>
    private void btnCheckAnswers_Click(object sender, EventArgs e)
    {
      var selectDriveDialog = new SelectDriveDialog();
      selectDriveDialog.ErrorInfo = "вставьте флеш-карту, на которой находятся сохранённые ответы участников";
      selectDriveDialog.HeaderText = "Выберите флеш-накопитель, на котором сохранены данные.";
      if (selectDriveDialog.ShowDialog(ParentForm) != DialogResult.OK
          || string.IsNullOrEmpty(selectDriveDialog.SelectedDrive))
        return;
      var onCheckWorks = OnCheckWorks;
      onCheckWorks?.Invoke(new DriveInfo(selectDriveDialog.SelectedDrive));
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
      var onBack = OnBack;
      onBack?.Invoke();
    }

    /// <summary>
    /// Reuses the drive from an error-free check unless the check is skipped or no drive was
    /// remembered; otherwise it prompts for a drive in the same way as the check button.
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)
    {
      DriveInfo driveInfo;
      if (!chkCheckWorks.Checked && _checkedDrive != null)
  {
      driveInfo = _checkedDrive;
  }
      else
      {
        var selectDriveDialog = new SelectDriveDialog();
        selectDriveDialog.ErrorInfo = "вставьте флеш-карту, на которой находятся сохранённые ответы участников";
        selectDriveDialog.HeaderText = "Выберите флеш-накопитель, на котором сохранены данные.";
        if (selectDriveDialog.ShowDialog(ParentForm) != DialogResult.OK
            || string.IsNullOrEmpty(selectDriveDialog.SelectedDrive))
          return;
        driveInfo = new DriveInfo(selectDriveDialog.SelectedDrive);
      }
      var onExport = this.OnExport;
      onExport?.Invoke(driveInfo);
    }

    /// <summary>
    /// Ticking the skip box counts as having checked the works, so both the token control and the
    /// Export button are re-evaluated.
    /// </summary>
    private void chkCheckWorks_CheckedChanged(object sender, EventArgs e)
    {
      SetCheckTokenEnable();
      SetExportEnabled();
    }

    /// <summary>
    /// Export needs (skip box ticked or a non-empty, error-free list), and, while the token panel
    /// is visible, both a loaded package and a valid token. For example, with a clean list, a
    /// visible panel and a loaded package but no token check, export stays disabled. When enabled,
    /// the button turns light green.
    /// </summary>
    private void SetExportEnabled()
    {
      var flag = ListBoxReport.Items.OfType<ItemReport>().Any()
                 && ListBoxReport.Items.OfType<ItemReport>().All(i => !i.HasError);
      var enabled = chkCheckWorks.Checked | flag;
      enabled &= _packageIsLoaded || !pnlToken.Visible;
      enabled &= _tokenChecked || !pnlToken.Visible;
      btnCheckAnswers.BorderColor = chkCheckWorks.Checked | flag ? Color.Transparent : Color.Red;
      btnExport.Enabled = enabled;
      btnExport.BackColor = enabled ? Color.FromArgb(192, 255, 192) : SystemColors.Control;
    }

    /// <summary>
    /// The certificate package dialog is modal and is disposed when it closes.
    /// </summary>
    private void btnCertPackage_Click(object sender, EventArgs e)
    {
      using (var certPackageDlg = new CertPackageDlg())
        certPackageDlg.ShowDialog((IWin32Window) ParentForm);
    }

    /// <summary>
    /// Builds the USB-port warning; for the IsEge configuration it adds advice to plug the token
    /// directly into the computer.
    /// </summary>
    private void UpdateUsbTxt()
    {
      string add = _versionConfiguration.IsEge()
        ? ", токен члена ГЭК рекомендуется подключать непосредственно в USB-порт компьютера"
        : "";
      this.label3.Text = "Внимание! В случае недостатка свободных USB-портов задействуйте для экспорта другую станцию с достаточным количеством USB-"
                         + "портов или используйте USB-концентратор для подключения флеш-накопителя" + add + ".";
    }

    /// <summary>
    /// Disposes the designer component container along with the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a two-column table (65/35) whose stretching row holds the report list beside the
    /// property grid. The token panel starts hidden, and label1 and label2 take their text from the
    /// resource file.
    /// </summary>
    private void InitializeComponent()
    {
      var manager = new ComponentResourceManager(typeof(ExportView));
      this.label1 = new Label();
      this.label2 = new Label();
      this.label3 = new Label();
      this.mainPanel = new TableLayoutPanel();
      this.chkPackagePanel = new TableLayoutPanel();
      this.pnlCheckWorksStatus = new Panel();
      this.panel2 = new Panel();
      this.btnCheckAnswers = new RedButton();
      this.pnlToken = new TableLayoutPanel();
      this.btnCertPackage = new RedButton();
      this.tokenValidationCtrl = new TokenValidationControl();
      this.pnlCheckTokenStatus = new Panel();
      this.pgInfo = new PropertyGrid();
      this.lnkSaveErrors = new LinkLabel();
      this.chkCheckWorks = new CheckBox();
      this.pnlControl = new CoTableLayoutPanel();
      this.btnBack = new Button();
      this.btnExport = new Button();
      this.split = new Panel();
      this.panel1 = new Panel();
      this.ListBoxReport = new System.Windows.Forms.ListBox();
      this.pnlContent = new System.Windows.Forms.Panel();
      this.mainPanel.SuspendLayout();
      this.chkPackagePanel.SuspendLayout();
      this.panel2.SuspendLayout();
      this.pnlToken.SuspendLayout();
      this.pnlControl.SuspendLayout();
      this.panel1.SuspendLayout();
      this.pnlContent.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.mainPanel.SetColumnSpan(this.label1, 2);
      this.label1.Dock = DockStyle.Fill;
      this.label1.Font = new Font("Tahoma", 9F);
      this.label1.Location = new Point(3, 5);
      this.label1.Margin = new Padding(3, 5, 3, 5);
      this.label1.Name = "label1";
      this.label1.Size = new Size(937, 70);
      this.label1.TabIndex = 0;
      this.label1.Text = manager.GetString("label1.Text");
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.mainPanel.SetColumnSpan(this.label2, 2);
      this.label2.Dock = DockStyle.Fill;
      this.label2.Font = new Font("Tahoma", 9F);
      this.label2.Location = new Point(3, 178);
      this.label2.Margin = new Padding(3, 10, 3, 5);
      this.label2.Name = "label2";
      this.label2.Size = new Size(937, 42);
      this.label2.TabIndex = 2;
      this.label2.Text = manager.GetString("label2.Text");
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.pnlToken.SetColumnSpan(this.label3, 2);
      this.label3.Dock = DockStyle.Fill;
      this.label3.Font = new Font("Tahoma", 9F);
      this.label3.Location = new Point(3, 82);
      this.label3.Name = "label3";
      this.label3.Size = new Size(931, 28);
      this.label3.TabIndex = 5;
      // 
      // mainPanel
      // 
      this.mainPanel.AutoSize = true;
      this.mainPanel.BackColor = Color.FromArgb(242, 242, 242);
      this.mainPanel.ColumnCount = 2;
      this.mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
      this.mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
      this.mainPanel.Controls.Add(this.label1, 0, 0);
      this.mainPanel.Controls.Add(this.label2, 0, 2);
      this.mainPanel.Controls.Add(this.chkPackagePanel, 0, 1);
      this.mainPanel.Controls.Add(this.pnlToken, 0, 3);
      this.mainPanel.Controls.Add(this.pgInfo, 1, 4);
      this.mainPanel.Controls.Add(this.lnkSaveErrors, 1, 5);
      this.mainPanel.Controls.Add(this.chkCheckWorks, 0, 5);
      this.mainPanel.Controls.Add(this.pnlControl, 0, 7);
      this.mainPanel.Controls.Add(this.split, 0, 6);
      this.mainPanel.Controls.Add(this.panel1, 0, 4);
      this.mainPanel.Dock = DockStyle.Fill;
      this.mainPanel.Location = new Point(0, 0);
      this.mainPanel.Margin = new Padding(6, 3, 3, 3);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.RowCount = 8;
      this.mainPanel.RowStyles.Add(new RowStyle());
      this.mainPanel.RowStyles.Add(new RowStyle());
      this.mainPanel.RowStyles.Add(new RowStyle());
      this.mainPanel.RowStyles.Add(new RowStyle());
      this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
      this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
      this.mainPanel.RowStyles.Add(new RowStyle());
      this.mainPanel.Size = new Size(943, 592);
      this.mainPanel.TabIndex = 0;
      // 
      // chkPackagePanel
      // 
      this.chkPackagePanel.AutoSize = true;
      this.chkPackagePanel.BackColor = Color.FromArgb(242, 242, 242);
      this.chkPackagePanel.ColumnCount = 1;
      this.mainPanel.SetColumnSpan(this.chkPackagePanel, 2);
      this.chkPackagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.chkPackagePanel.Controls.Add(this.pnlCheckWorksStatus, 0, 1);
      this.chkPackagePanel.Controls.Add(this.panel2, 0, 0);
      this.chkPackagePanel.Dock = DockStyle.Fill;
      this.chkPackagePanel.Location = new Point(3, 83);
      this.chkPackagePanel.Name = "chkPackagePanel";
      this.chkPackagePanel.RowCount = 2;
      this.chkPackagePanel.RowStyles.Add(new RowStyle());
      this.chkPackagePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
      this.chkPackagePanel.Size = new Size(937, 82);
      this.chkPackagePanel.TabIndex = 3;
      // 
      // pnlCheckWorksStatus
      // 
      this.pnlCheckWorksStatus.BackColor = Color.White;
      this.pnlCheckWorksStatus.BorderStyle = BorderStyle.FixedSingle;
      this.chkPackagePanel.SetColumnSpan(this.pnlCheckWorksStatus, 2);
      this.pnlCheckWorksStatus.Dock = DockStyle.Fill;
      this.pnlCheckWorksStatus.Font = new Font("Tahoma", 9F);
      this.pnlCheckWorksStatus.Location = new Point(3, 45);
      this.pnlCheckWorksStatus.Name = "pnlCheckWorksStatus";
      this.pnlCheckWorksStatus.Padding = new Padding(0, 3, 0, 0);
      this.pnlCheckWorksStatus.Size = new Size(931, 34);
      this.pnlCheckWorksStatus.TabIndex = 5;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnCheckAnswers);
      this.panel2.Dock = DockStyle.Fill;
      this.panel2.Location = new Point(0, 0);
      this.panel2.Margin = new Padding(0, 0, 0, 3);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(937, 39);
      this.panel2.TabIndex = 2;
      // 
      // btnCheckAnswers
      // 
      this.btnCheckAnswers.BorderColor = Color.Red;
      this.btnCheckAnswers.BorderStyle = ButtonBorderStyle.Solid;
      this.btnCheckAnswers.Font = new Font("Tahoma", 9F);
      this.btnCheckAnswers.Location = new Point(3, 3);
      this.btnCheckAnswers.Name = "btnCheckAnswers";
      this.btnCheckAnswers.Size = new Size(208, 29);
      this.btnCheckAnswers.TabIndex = 0;
      this.btnCheckAnswers.Text = "Проверить сохраненные ответы";
      this.btnCheckAnswers.UseVisualStyleBackColor = false;
      this.btnCheckAnswers.Click += new EventHandler(this.btnCheckAnswers_Click);
      // 
      // pnlToken
      // 
      this.pnlToken.AutoSize = true;
      this.pnlToken.ColumnCount = 2;
      this.mainPanel.SetColumnSpan(this.pnlToken, 2);
      this.pnlToken.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.pnlToken.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      this.pnlToken.Controls.Add(this.btnCertPackage, 1, 0);
      this.pnlToken.Controls.Add(this.tokenValidationCtrl, 0, 0);
      this.pnlToken.Controls.Add(this.pnlCheckTokenStatus, 0, 1);
      this.pnlToken.Controls.Add(this.label3, 0, 2);
      this.pnlToken.Dock = DockStyle.Fill;
      this.pnlToken.Location = new Point(3, 228);
      this.pnlToken.Name = "pnlToken";
      this.pnlToken.RowCount = 3;
      this.pnlToken.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      this.pnlToken.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      this.pnlToken.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      this.pnlToken.Size = new Size(937, 110);
      this.pnlToken.TabIndex = 4;
      this.pnlToken.Visible = false;
      // 
      // btnCertPackage
      // 
      this.btnCertPackage.BackColor = Color.FromArgb(242, 242, 242);
      this.btnCertPackage.BorderColor = Color.Red;
      this.btnCertPackage.BorderStyle = ButtonBorderStyle.Solid;
      this.btnCertPackage.Dock = DockStyle.Right;
      this.btnCertPackage.Font = new Font("Tahoma", 9F);
      this.btnCertPackage.Location = new Point(726, 3);
      this.btnCertPackage.Name = "btnCertPackage";
      this.btnCertPackage.Size = new Size(208, 36);
      this.btnCertPackage.TabIndex = 2;
      this.btnCertPackage.Text = "Пакет сертификатов";
      this.btnCertPackage.UseVisualStyleBackColor = false;
      this.btnCertPackage.Click += new EventHandler(this.btnCertPackage_Click);
      // 
      // tokenValidationCtrl
      // 
      this.tokenValidationCtrl.AutoSize = true;
      this.tokenValidationCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.tokenValidationCtrl.BackColor = Color.FromArgb(242, 242, 242);
      this.tokenValidationCtrl.Dock = DockStyle.Fill;
      this.tokenValidationCtrl.Font = new Font("Tahoma", 9F);
      this.tokenValidationCtrl.IgnoreKey = false;
      this.tokenValidationCtrl.Location = new Point(2, 3);
      this.tokenValidationCtrl.Margin = new Padding(2, 3, 3, 3);
      this.tokenValidationCtrl.Name = "tokenValidationCtrl";
      this.tokenValidationCtrl.Size = new Size(718, 36);
      this.tokenValidationCtrl.TabIndex = 3;
      // 
      // pnlCheckTokenStatus
      // 
      this.pnlCheckTokenStatus.BackColor = Color.White;
      this.pnlCheckTokenStatus.BorderStyle = BorderStyle.FixedSingle;
      this.pnlToken.SetColumnSpan(this.pnlCheckTokenStatus, 2);
      this.pnlCheckTokenStatus.Dock = DockStyle.Fill;
      this.pnlCheckTokenStatus.Font = new Font("Tahoma", 9F);
      this.pnlCheckTokenStatus.Location = new Point(3, 45);
      this.pnlCheckTokenStatus.Name = "pnlCheckTokenStatus";
      this.pnlCheckTokenStatus.Padding = new Padding(0, 3, 0, 0);
      this.pnlCheckTokenStatus.Size = new Size(931, 34);
      this.pnlCheckTokenStatus.TabIndex = 4;
      // 
      // pgInfo
      // 
      this.pgInfo.Dock = DockStyle.Fill;
      this.pgInfo.Font = new Font("Tahoma", 9F);
      this.pgInfo.HelpVisible = false;
      this.pgInfo.Location = new Point(615, 344);
      this.pgInfo.Margin = new Padding(3, 3, 3, 0);
      this.pgInfo.Name = "pgInfo";
      this.pgInfo.PropertySort = PropertySort.Categorized;
      this.pgInfo.Size = new Size(325, 169);
      this.pgInfo.TabIndex = 7;
      this.pgInfo.ToolbarVisible = false;
      // 
      // lnkSaveErrors
      // 
      this.lnkSaveErrors.AutoSize = true;
      this.lnkSaveErrors.Dock = DockStyle.Right;
      this.lnkSaveErrors.Font = new Font("Tahoma", 9F);
      this.lnkSaveErrors.Location = new Point(768, 518);
      this.lnkSaveErrors.Margin = new Padding(3, 5, 3, 0);
      this.lnkSaveErrors.Name = "lnkSaveErrors";
      this.lnkSaveErrors.Size = new Size(172, 23);
      this.lnkSaveErrors.TabIndex = 9;
      this.lnkSaveErrors.TabStop = true;
      this.lnkSaveErrors.Text = "Сохранить отчет об ошибках";
      this.lnkSaveErrors.Visible = false;
      this.lnkSaveErrors.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSaveErrors_LinkClicked);
      // 
      // chkCheckWorks
      // 
      this.chkCheckWorks.AutoSize = true;
      this.chkCheckWorks.Dock = DockStyle.Left;
      this.chkCheckWorks.Font = new Font("Tahoma", 9F);
      this.chkCheckWorks.Location = new Point(6, 516);
      this.chkCheckWorks.Margin = new Padding(6, 3, 3, 3);
      this.chkCheckWorks.Name = "chkCheckWorks";
      this.chkCheckWorks.Size = new Size(201, 22);
      this.chkCheckWorks.TabIndex = 10;
      this.chkCheckWorks.Text = "Отключить проверку экспорта";
      this.chkCheckWorks.UseVisualStyleBackColor = true;
      this.chkCheckWorks.CheckedChanged += new EventHandler(this.chkCheckWorks_CheckedChanged);
      // 
      // pnlControl
      // 
      this.pnlControl.AutoSize = true;
      this.pnlControl.BackColor = Color.FromArgb(242, 242, 242);
      this.pnlControl.ColumnCount = 7;
      this.mainPanel.SetColumnSpan(this.pnlControl, 2);
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 224F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 224F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 224F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17F));
      this.pnlControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
      this.pnlControl.Controls.Add(this.btnBack, 1, 0);
      this.pnlControl.Controls.Add(this.btnExport, 5, 0);
      this.pnlControl.Dock = DockStyle.Fill;
      this.pnlControl.Location = new Point(3, 546);
      this.pnlControl.MaximumSize = new Size(0, 43);
      this.pnlControl.MinimumSize = new Size(0, 43);
      this.pnlControl.Name = "pnlControl";
      this.pnlControl.RowCount = 1;
      this.pnlControl.RowStyles.Add(new RowStyle());
      this.pnlControl.Size = new Size(937, 43);
      this.pnlControl.TabIndex = 11;
      // 
      // btnBack
      // 
      this.btnBack.Dock = DockStyle.Bottom;
      this.btnBack.Font = new Font("Tahoma", 12F);
      this.btnBack.Location = new Point(48, 3);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new Size(218, 37);
      this.btnBack.TabIndex = 0;
      this.btnBack.Text = "Назад";
      this.btnBack.UseVisualStyleBackColor = false;
      this.btnBack.Click += new EventHandler(this.btnBack_Click);
      // 
      // btnExport
      // 
      this.btnExport.Dock = DockStyle.Bottom;
      this.btnExport.Font = new Font("Tahoma", 12F);
      this.btnExport.Location = new Point(670, 3);
      this.btnExport.Name = "btnExport";
      this.btnExport.Size = new Size(218, 37);
      this.btnExport.TabIndex = 1;
      this.btnExport.Text = "Экспортировать";
      this.btnExport.UseVisualStyleBackColor = false;
      this.btnExport.Click += new EventHandler(this.btnExport_Click);
      // 
      // split
      // 
      this.split.AutoSize = true;
      this.split.BackColor = Color.DimGray;
      this.mainPanel.SetColumnSpan(this.split, 2);
      this.split.Dock = DockStyle.Fill;
      this.split.Location = new Point(0, 541);
      this.split.Margin = new Padding(0);
      this.split.Name = "split";
      this.split.Size = new Size(943, 2);
      this.split.TabIndex = 13;
      // 
      // panel1
      // 
      this.panel1.BackColor = Color.White;
      this.panel1.BorderStyle = BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.ListBoxReport);
      this.panel1.Dock = DockStyle.Fill;
      this.panel1.Location = new Point(6, 344);
      this.panel1.Margin = new Padding(6, 3, 0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(606, 169);
      this.panel1.TabIndex = 14;
      // 
      // ListBoxReport
      // 
      this.ListBoxReport.BorderStyle = BorderStyle.None;
      this.ListBoxReport.Dock = DockStyle.Fill;
      this.ListBoxReport.Font = new Font("Tahoma", 9F);
      this.ListBoxReport.FormattingEnabled = true;
      this.ListBoxReport.ItemHeight = 14;
      this.ListBoxReport.Location = new Point(0, 0);
      this.ListBoxReport.Margin = new Padding(0);
      this.ListBoxReport.Name = "ListBoxReport";
      this.ListBoxReport.Size = new Size(604, 167);
      this.ListBoxReport.TabIndex = 8;
      this.ListBoxReport.SelectedIndexChanged += new EventHandler(this.ListBoxReport_SelectedIndexChanged);
      // 
      // pnlContent
      // 
      this.pnlContent.BorderStyle = BorderStyle.FixedSingle;
      this.pnlContent.Controls.Add(this.mainPanel);
      this.pnlContent.Dock = DockStyle.Fill;
      this.pnlContent.Location = new Point(0, 0);
      this.pnlContent.Margin = new Padding(2);
      this.pnlContent.Name = "pnlContent";
      this.pnlContent.Size = new Size(945, 594);
      this.pnlContent.TabIndex = 1;
      // 
      // ExportView
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.pnlContent);
      this.Name = "ExportView";
      this.Size = new Size(945, 594);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.chkPackagePanel.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.pnlToken.ResumeLayout(false);
      this.pnlToken.PerformLayout();
      this.pnlControl.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.pnlContent.ResumeLayout(false);
      this.pnlContent.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
