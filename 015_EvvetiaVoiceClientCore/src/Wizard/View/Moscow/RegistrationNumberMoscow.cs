/*
 * Screen of the exam wizard where the participant types a seven-digit number before going on. The
 * constructor wires the number box's text and key handlers. NumberValidate shows the Next button
 * once seven characters are typed, and ValidateForm checks for an empty value, the length and
 * digits only; CalcParity computes a weighted check digit. ClearForm resets the box and title for
 * a subject and, when no recording device is registered, starts a background poll that locks input
 * until one appears. Subscribers to Next and CloseExam take over control; closing first asks for
 * the configured password.
 */
using System;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.View.Moscow
{
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    using global::Evvetia.Common.Controls;
    using global::Evvetia.Common.Extensions;
    using global::Evvetia.Voice.Client.Core.Core;
    using global::Evvetia.Voice.Client.Core.Wizard.Configuration;
    using global::Evvetia.Voice.Client.Core.Wizard.Controls;
    using global::Evvetia.Voice.Client.Core.Wizard.Dialogs;
    using global::Evvetia.Voice.Datasource.Data;
    using global::System;
    using global::System.ComponentModel;
    using global::System.Text;
    using global::System.Windows.Forms;

    using VoiceApi;

    public class RegistrationNumberMoscow : WizardViewBase, IRegistrationNumberView
    {
        /// <summary>
        /// Format string for lblTitle; ClearForm puts the subject name after the line break.
        /// </summary>
        private const string Title = "Основной государственный экзамен\n{0}";
        private IContainer components;

        private Panel pn_registrationDataContainer;
        private Panel panelBody;
        private Panel parentPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblTitle;
        private GradientPanel panel3;
        private Panel panel2;
        private Label linkLabel1;
        private Label lbl_Title;
        private Label lb_error;
        private NumericTextBox tb_Number;
        private Panel panel1;
        private Panel panel6;
        private Panel panel7;
        private Panel panel10;
        private Label lbCloseExam;
        private ColoredButton btn_Start;

        /// <summary>
        /// Empty default handlers let Next() and CloseExam() be raised without a null check.
        /// </summary>
        public event Action OnStartExam = () => { };
        public event Action Next = () => { };
        public event Action CloseExam = () => { };

        public RegistrationNumberMoscow()
        {
            this.InitializeComponent();
            // Both panels are stretched to the primary screen's working area, overriding the
            // designer sizes.
            this.pn_registrationDataContainer.Size = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width, Screen.PrimaryScreen.WorkingArea.Size.Height);
            this.panelBody.Size = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width, Screen.PrimaryScreen.WorkingArea.Size.Height);
            // Handlers are attached after InitializeComponent, so the designer's initial text "1"
            // does not trigger NumberValidate.
            this.tb_Number.TextChanged += NumberValidate;
            this.tb_Number.KeyDown += NumberKeyDown;
            // Each time the control loads, a ViewLoaded entry is written to the datasource
            // journal.
            this.Load += (a, b) => AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(LoggerLournalExtensions.Set(global::Evvetia.Common.Infrastructure.Enums.ActionEnum.ViewLoaded, 1));
            this.lbl_Title.Text = "Введите номер КИМ, указанный на бланке";
            // Hidden until exactly seven characters are entered (see NumberValidate).
            this.btn_Start.Visible = false;
        }

        /// <summary>
        /// Empty defaults as above; these hide the base class events of the same names, and the
        /// base BeforeStartExam raises the base OnViewLoad, not this one.
        /// </summary>
        public event Action OnViewLoad = () => { };

        public event Action<IWizardStep> OnSwitchToStep = a => { };

        private void lbCloseExam_Click(object sender, EventArgs e)
        {
            var info = Core.Loggers.Events.GetAuditoriumInfo();
            Core.Loggers.Events.SaveAuditoriumInfo(info);
            // The password is passed as a delegate, so the configuration is read only when the
            // dialog checks the input.
            var dialog = new InputForm(() => AutofacBuilder.Get<IApplicationConfiguration>().Password);

            dialog.Success += () =>
            {
                dialog.Close();
                // The auditorium info is saved once before the dialog and again with FinalProtocol
                // as the current step, so the closing step is recorded before CloseExam is raised.
                info.CurrentWizardStep = WizardPresenterStepEnum.FinalProtocol;
                Core.Loggers.Events.SaveAuditoriumInfo(info);
                this.CloseExam();
            };
            // Modal; the step change happens only if Success fires before the dialog returns.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Prepares the view for a subject: checks recorders, then always disables the wizard
        /// buttons, clears the number and sets the title, because these steps are in the finally
        /// block. Exceptions other than RecordersNotFoundException still propagate after that block
        /// runs.
        /// </summary>
        public void ClearForm(string subjectName)
        {
            try
            {
                if (!AutofacBuilder.Get<IExamRecorderImpl>().HasRecorders)
                {
                    this.RecordersNotFound();
                    throw new RecordersNotFoundException();
                }
            }
            catch (RecordersNotFoundException ke)
            {
                this.Logger.Error(ke, true);
                this.RecordersNotFound();
            }
            finally
            {
                WizardButtonsControl.DisableButtons(true);
                this.tb_Number.Text = string.Empty;
                // For example, subjectName "Math" gives "Основной государственный экзамен\nMath".
                lblTitle.Text = string.Format(Title, subjectName);
            }
        }

        public string Barcode => this.tb_Number.Text;

        /// <summary>
        /// Polls every two seconds on a background task until a recorder is registered, doing UI
        /// changes through DoInvoke.
        /// </summary>
        private void RecordersNotFound()
        {
            Task.Factory.StartNew(() =>
            {
                while (!AutofacBuilder.Get<IExamRecorderImpl>().HasRecorders)
                {
                    // The visibility check keeps the same update from being posted on every
                    // two-second pass.
                    if (!lb_error.Visible)
                    {
                        this.DoInvoke(() =>
                        {
                            tb_Number.Enabled = false;
                            lb_error.Text = "Устройство записи не найдено";
                            lb_error.Visible = true;
                        });
                    }

                    Thread.Sleep(2000);
                }

                // Reached once HasRecorders turns true: input is re-enabled and the error hidden.
                this.DoInvoke(() =>
                {
                    tb_Number.Enabled = true;
                    lb_error.Visible = false;
                });
            });
        }

        /// <summary>
        /// Checks run in order (empty, length not 7, non-digits), and only the first failure is
        /// reported.
        /// </summary>
        public override bool ValidateForm(bool showMessages)
        {
            var message = new StringBuilder();

            if (string.IsNullOrEmpty(this.tb_Number.Text))
            {
                message.Append("Не указан номер бланка регистрации");
            }
            else if (this.tb_Number.Text.Length != 7)
            {
                message.Append("Не полностью указан номер варианта");
            }
            else
            {
                var rx = new Regex(@"^\d+$");

                if (!rx.Match(this.Barcode).Success)
                {
                    message.Append("Номер бланка регистрации должен содержать только цифры");
                }
                else if (this.IsEna13(this.Barcode))
                {
                    var control = CalcParity(this.Barcode);
                    var code = this.Barcode.Substring(12);

                    // The thirteenth digit must equal CalcParity of the first twelve; this warning
                    // is shown even when showMessages is false.
                    if (code != control.ToString())
                    {
                        const string Text = "Введён некорректный номер бланка регистрации.\nПроверьте правильность номера и повторите попытку.";

                        MessageBox.Show(Text, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }
                }
            }

            if (message.Length > 0)
            {
                message.Insert(0, "Не все обязательные действия были выполнены:\n\n");

                // When showMessages is false the result is still false, only silently.
                if (showMessages)
                {
                    MessageBox.Show(this, message.ToString(), "Проверка выполнения действий на форме", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        private bool IsEna13(string data) => data?.Length == 13;

        /// <summary>
        /// Needs at least twelve characters, all digits; otherwise indexing or Convert.ToInt32
        /// throws. Weights alternate 1 and 3 from the first digit.
        /// </summary>
        public static int CalcParity(string message)
        {
            var sum = 0;
            var control = 0;
            int[] multipliers = { 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3 };

            for (var i = 0; i < 12; i++)
            {
                sum += Convert.ToInt32(message[i].ToString()) * multipliers[i];
            }

            // Example: "123456789012" sums to 92, 92 % 10 = 2, control = 8.
            control = 10 - (sum % 10);

            // A sum that is a multiple of ten (e.g. all zeros) gives 10, which maps to 0 so the
            // result stays one digit.
            if (control == 10)
            {
                control = 0;
            }

            return control;
        }

        private void NumberValidate(object sender, EventArgs e)
        {
            this.btn_Start.Visible = this.tb_Number.Text.Length == 7;

            if (sender is NumericTextBox textBox)
            {
                // When the caret reaches MaxLength (7), focus jumps forward in tab order within
                // the parent panel.
                if (textBox.SelectionStart == textBox.MaxLength)
                {
                    var control = textBox.Parent.GetNextControl(textBox, true);

                    control?.Focus();
                }
            }
        }

        private void NumberKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is NumericTextBox textBox)
            {
                Control nextControl = null;

                // Arrow keys at either end of the text move focus to the next or previous control
                // instead of stopping at the edge.
                if (e.KeyCode == Keys.Right && textBox.SelectionStart == textBox.Text.Length)
                {
                    nextControl = textBox.Parent.GetNextControl(textBox, true);
                }
                else if (e.KeyCode == Keys.Left && textBox.SelectionStart == 0)
                {
                    nextControl = textBox.Parent.GetNextControl(textBox, false);
                }

                if (nextControl != null)
                {
                    nextControl.Focus();
                    // Marks the key handled so the box does not also process the arrow.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Only a mouse click raises Next; the handler is attached to MouseClick.
        /// </summary>
        private void btn_Start_MouseClick(object sender, MouseEventArgs e) => this.Next();

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            using (var UAintro = new RegistrationNumberInfoForm())
            {
                // Shown modally with this view as owner and disposed when closed.
                UAintro.ShowDialog(this);
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout; tb_Number.MaxLength = 7 is the limit NumberValidate and
        /// ValidateForm rely on, and lblTitle's text here is replaced by ClearForm.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationNumberMoscow));
            this.pn_registrationDataContainer = new Panel();
            this.panelBody = new Panel();
            this.parentPanel = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblTitle = new Label();
            this.panel3 = new GradientPanel();
            this.panel2 = new Panel();
            this.linkLabel1 = new Label();
            this.lbl_Title = new Label();
            this.lb_error = new Label();
            this.tb_Number = new NumericTextBox();
            this.panel1 = new Panel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.panel10 = new Panel();
            this.lbCloseExam = new Label();
            this.btn_Start = new ColoredButton();
            this.pn_registrationDataContainer.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.parentPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_registrationDataContainer
            // 
            this.pn_registrationDataContainer.BackColor = Color.Transparent;
            this.pn_registrationDataContainer.Controls.Add(this.panelBody);
            this.pn_registrationDataContainer.Controls.Add(this.panel1);
            this.pn_registrationDataContainer.Controls.Add(this.panel6);
            this.pn_registrationDataContainer.Dock = DockStyle.Fill;
            this.pn_registrationDataContainer.Location = new Point(0, 0);
            this.pn_registrationDataContainer.Name = "pn_registrationDataContainer";
            this.pn_registrationDataContainer.Padding = new Padding(10);
            this.pn_registrationDataContainer.Size = new Size(1387, 828);
            this.pn_registrationDataContainer.TabIndex = 2;
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.parentPanel);
            this.panelBody.Dock = DockStyle.Fill;
            this.panelBody.Location = new Point(10, 10);
            this.panelBody.Margin = new Padding(0);
            this.panelBody.Name = "panelBody";
            this.panelBody.Padding = new Padding(6);
            this.panelBody.Size = new Size(1367, 746);
            this.panelBody.TabIndex = 9;
            // 
            // parentPanel
            // 
            this.parentPanel.BackColor = Color.Transparent;
            this.parentPanel.Controls.Add(this.tableLayoutPanel1);
            this.parentPanel.Dock = DockStyle.Fill;
            this.parentPanel.Location = new Point(6, 6);
            this.parentPanel.Name = "parentPanel";
            this.parentPanel.Padding = new Padding(3);
            this.parentPanel.Size = new Size(1355, 734);
            this.parentPanel.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 139F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 51F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(1349, 728);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 3);
            this.lblTitle.Font = new Font("Segoe UI Light", 50F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = Color.FromArgb(38, 38, 38);
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(773, 134);
            this.lblTitle.TabIndex = 10;
            this.lblTitle.Text = "Единый государственный экзамен\r\nпо предмету {0}";
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(40, 147, 189);
            this.tableLayoutPanel1.SetColumnSpan(this.panel3, 3);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(15, 144);
            this.panel3.Margin = new Padding(15, 5, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1331, 3);
            this.panel3.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.Controls.Add(this.linkLabel1);
            this.panel2.Controls.Add(this.lbl_Title);
            this.panel2.Controls.Add(this.lb_error);
            this.panel2.Controls.Add(this.tb_Number);
            this.panel2.Location = new Point(455, 353);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(438, 211);
            this.panel2.TabIndex = 9;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Cursor = Cursors.Hand;
            this.linkLabel1.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabel1.ForeColor = Color.FromArgb(36, 149, 179);
            this.linkLabel1.Location = new Point(28, 130);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(220, 19);
            this.linkLabel1.TabIndex = 80;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Расположение номера на бланке";
            this.linkLabel1.Click += this.linkLabel1_Click;
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new Font("Segoe UI", 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(204)));
            this.lbl_Title.Location = new Point(15, 2);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new Size(414, 28);
            this.lbl_Title.TabIndex = 2;
            this.lbl_Title.Text = "Введите номер вашего бланка регистрации";
            // 
            // lb_error
            // 
            this.lb_error.AutoSize = true;
            this.lb_error.Dock = DockStyle.Bottom;
            this.lb_error.Font = new Font("Segoe UI", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lb_error.ForeColor = Color.Red;
            this.lb_error.Location = new Point(0, 179);
            this.lb_error.Name = "lb_error";
            this.lb_error.Size = new Size(79, 32);
            this.lb_error.TabIndex = 12;
            this.lb_error.Text = "label2";
            this.lb_error.Visible = false;
            // 
            // tb_Number
            // 
            this.tb_Number.BackColor = Color.White;
            this.tb_Number.Font = new Font("Segoe UI Light", 56F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.tb_Number.Location = new Point(74, 38);
            this.tb_Number.MaxLength = 7;
            this.tb_Number.MaxValue = 0;
            this.tb_Number.Name = "tb_Number";
            this.tb_Number.NullValue = null;
            this.tb_Number.Pattern = null;
            this.tb_Number.Size = new Size(292, 82);
            this.tb_Number.TabIndex = 4;
            this.tb_Number.Text = "1";
            this.tb_Number.TextAlign = HorizontalAlignment.Center;
            this.tb_Number.Value = 1;
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(10, 756);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1367, 10);
            this.panel1.TabIndex = 8;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = DockStyle.Bottom;
            this.panel6.Location = new Point(10, 766);
            this.panel6.Margin = new Padding(6);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new Padding(6);
            this.panel6.Size = new Size(1367, 52);
            this.panel6.TabIndex = 7;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.panel10);
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Location = new Point(6, 6);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(1355, 40);
            this.panel7.TabIndex = 1;

            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.lbCloseExam);
            this.panel10.Controls.Add(this.btn_Start);
            this.panel10.Dock = DockStyle.Bottom;
            this.panel10.Location = new Point(0, -1);
            this.panel10.Name = "panel10";
            this.panel10.Size = new Size(1355, 41);
            this.panel10.TabIndex = 31;
            // 
            // lbCloseExam
            // 
            this.lbCloseExam.AutoSize = true;
            this.lbCloseExam.Cursor = Cursors.Hand;
            this.lbCloseExam.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbCloseExam.ForeColor = Color.FromArgb(36, 149, 179);
            this.lbCloseExam.Location = new Point(3, 14);
            this.lbCloseExam.Name = "lbCloseExam";
            this.lbCloseExam.Size = new Size(133, 19);
            this.lbCloseExam.TabIndex = 81;
            this.lbCloseExam.TabStop = true;
            this.lbCloseExam.Text = "Завершить экзамен";
            this.lbCloseExam.Click += new System.EventHandler(this.lbCloseExam_Click);
            // 
            // btn_Start
            // 
            this.btn_Start.BackgroundImage = ((Image)(resources.GetObject("btn_Start.BackgroundImage")));
            this.btn_Start.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_Start.ColorSchema = ColoredButton.ButtonColorEnum.Orange;
            this.btn_Start.DialogResult = DialogResult.OK;
            this.btn_Start.Dock = DockStyle.Right;
            this.btn_Start.FlatAppearance.BorderSize = 0;
            this.btn_Start.FlatStyle = FlatStyle.Flat;
            this.btn_Start.Font = new Font("Segoe UI", 20F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(204)));
            this.btn_Start.ForeColor = Color.White;
            this.btn_Start.Location = new Point(1197, 0);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Padding = new Padding(5, 0, 5, 0);
            this.btn_Start.Size = new Size(158, 41);
            this.btn_Start.TabIndex = 9;
            this.btn_Start.Text = "Далее";
            this.btn_Start.UseVisualStyleBackColor = false;
            this.btn_Start.Visible = false;
            this.btn_Start.MouseClick += new MouseEventHandler(this.btn_Start_MouseClick);
            // 
            // RegistrationNumberMoscow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pn_registrationDataContainer);
            this.Name = "RegistrationNumberMoscow";
            this.Size = new Size(1387, 828);
            this.pn_registrationDataContainer.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.parentPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region IWizardView Members

        /// <summary>
        /// Explicit IWizardView member that forwards to the control's own Visible property.
        /// </summary>
        bool IWizardView.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        #endregion
    }
}
