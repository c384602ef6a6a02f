/*
 * Collects a 13-digit registration number typed across three numeric boxes holding 1, 6 and 6
 * digits, and raises Next when the continue button is clicked. Focus moves between the boxes when
 * one fills up or when an arrow key is pressed at the edge of the text. The continue button is
 * shown only while all three lengths match. ValidateForm checks emptiness, lengths, digits and a
 * check digit. A background task polls for recording devices and keeps the boxes disabled until
 * one appears, and the end-exam link records the auditorium state before raising CloseExam.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Controls;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using System.Text.RegularExpressions;
using Evvetia.Common.Configurations;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    public partial class RegistrationNumberView : WizardViewBase, IRegistrationNumberView
    {
        readonly IApplicationText _appText;
        readonly IVersionConfiguration _versionConfiguration;
        /// <summary>
        /// The events start with empty delegates, so handlers such as btn_Start_Click can invoke
        /// them even when nothing has subscribed.
        /// </summary>
        public event Action OnStartExam = delegate { };
        public event Action Next            = delegate { };
        public event Action CloseExam       = delegate { };
        /// <summary>
        /// These two fields are created and laid out by InitializeComponent. ClearForm writes the
        /// subject title into lblTitle.
        /// </summary>
        Label lblTitle;
        private GradientPanel gradientPanel1;

        public RegistrationNumberView(IApplicationText appText, IVersionConfiguration versionConfiguration)
        {
            _appText = appText;
            _versionConfiguration = versionConfiguration;
            InitializeComponent();
            
            // This must run after InitializeComponent, which creates the panels. It replaces the
            // designer size of 1280x696 with the primary screen's working area.
            pn_registrationDataContainer.Size = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width, Screen.PrimaryScreen.WorkingArea.Size.Height);
            panelBody.Size                    = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width, Screen.PrimaryScreen.WorkingArea.Size.Height);

            // All three boxes share one handler, which re-evaluates every box whatever the sender
            // was.
            tb_Number1.TextChanged += NumberValidate;
            tb_Number2.TextChanged += NumberValidate;
            tb_Number3.TextChanged += NumberValidate;

            tb_Number1.KeyDown += NumberKeyDown;
            tb_Number2.KeyDown += NumberKeyDown;
            tb_Number3.KeyDown += NumberKeyDown;

            // A journal entry is saved each time Load fires.
            Load += (a, b) =>
            {
                AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(((ActionEnum.RegistrationEnter)).Set(1));
            };
            // This replaces the designer's prompt text with the configured text.
            lbl_Title.Text = _appText.RegNumberViewActionText;
        }

        public void ClearForm(string subjectName)
        {
            try
            {
                // Any exception other than RecordersNotFoundException propagates, but only after
                // the finally block has run.
                if (!AutofacBuilder.Get<IExamRecorderImpl>().HasRecorders)
                {
                    RecordersNotFound();
                    throw new RecordersNotFoundException();
                }
            }
            catch (RecordersNotFoundException ex)
            {
                Logger.Error(ex, true);
                RecordersNotFound();
            }
            finally
            {
                // The finally block runs in every case, so the buttons are disabled, the boxes
                // cleared and the title set whether or not recorders exist.
                WizardButtonsControl.DisableButtons(true);
                // Clearing a non-empty box fires NumberValidate, which hides btn_Start because the
                // lengths drop to zero.
                tb_Number1.Text = tb_Number2.Text = tb_Number3.Text = string.Empty;
                
                // The title is the configured text and the subject name, on separate lines.
                lblTitle.Text = _appText.RegNumberViewTitle + "\n" + subjectName;
            }
        }

        void RecordersNotFound()
        {
            // The check repeats on a task every 2 seconds until HasRecorders is true. Control
            // changes go through DoInvoke. If recorders already exist, only the re-enable step at
            // the end runs.
            Task.Factory.StartNew(() =>
            {
                while (!AutofacBuilder.Get<IExamRecorderImpl>().HasRecorders)
                {
                    if (!lb_error.Visible)
                    {
                        this.DoInvoke(() =>
                        {
                            tb_Number1.Enabled = tb_Number2.Enabled = tb_Number3.Enabled = false;
                            lb_error.Text = "Устройство записи не найдено";
                            lb_error.Visible = true;
                        });
                    }
                    Thread.Sleep(2000);
                }
                this.DoInvoke(() =>
                {
                    tb_Number1.Enabled = tb_Number2.Enabled = tb_Number3.Enabled = true;
                    lb_error.Visible = false;
                });
            });
        }

        /// <summary>
        /// The parts are joined with no checks, so "1" + "234567" + "890123" gives "1234567890123".
        /// </summary>
        public string Barcode
        {
            get
            {
                return tb_Number1.Text + tb_Number2.Text + tb_Number3.Text;
            }
        }

        void NumberValidate(object sender, EventArgs e)
        {
            btn_Start.Visible = tb_Number1.Text.Length == 1 && tb_Number2.Text.Length == 6 && tb_Number3.Text.Length == 6;
            // When the caret reaches MaxLength (1 for the first box, 6 for the others), focus
            // moves to the next control in the parent's tab order.
            if (sender is NumericTextBox tb && tb.SelectionStart == tb.MaxLength)
            {
                var nextControl = tb.Parent.GetNextControl(tb, true);
                if(nextControl != null)
                {
                    nextControl.Focus();
                }
            }
        }

        void NumberKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is NumericTextBox tb)
            {
                Control nextControl = null;
                // Right at the end of the text moves forward, and Left at position 0 moves
                // backward. Handled is set only when a move happens, so normal caret keys still
                // work inside a box.
                if (e.KeyCode == Keys.Right && tb.SelectionStart == tb.Text.Length)
                {
                    nextControl = tb.Parent.GetNextControl(tb, true);
                }
                else if (e.KeyCode == Keys.Left && tb.SelectionStart == 0)
                {
                    nextControl = tb.Parent.GetNextControl(tb, false);
                }

                if (nextControl != null)
                {
                    nextControl.Focus();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The checks run in order: empty, wrong length, non-digits, check digit. The first three
        /// build a message that is shown only when showMessages is set. A check-digit failure is
        /// logged and always shows a message box.
        /// </summary>
        public override bool ValidateForm(bool showMessages)
        {
            var sb = new StringBuilder();

            if (string.IsNullOrEmpty(tb_Number1.Text) || string.IsNullOrEmpty(tb_Number2.Text) || string.IsNullOrEmpty(tb_Number3.Text))
            {
                sb.Append("Не указан номер бланка регистрации");
            }
            else if (tb_Number1.Text.Length != 1 || tb_Number2.Text.Length != 6 || tb_Number3.Text.Length != 6)
            {
                sb.Append("Не полностью указан номер бланка регистрации");
            }
            else
            {
                // The digits-only check ensures that CalcParity's Convert.ToInt32 receives only
                // digits.
                Regex reg = new Regex(@"^\d+$");
                if (!reg.Match(Barcode).Success)
                {
                    sb.Append("Номер бланка регистрации должен содержать только цифры");
                }
                else
                {
                    int LastDigit = CalcParity(Barcode);
                    if (Barcode.Length != 13 || Barcode.Substring(12) != LastDigit.ToString())
                    {
                        Logger.Info("Введён некорректный номер бланка регистрации {0}.", Barcode);
                        MessageBox.Show("Введён некорректный номер бланка регистрации." +
                                        "\nПроверьте правильность номера и повторите попытку.", "Внимание",
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    
                }
            }
               

            if (sb.Length > 0)
            {
                sb.Insert(0, "Не все обязательные действия были выполнены:\n\n");

                if (showMessages)
                {
                    MessageBox.Show(this, sb.ToString(),
                                    "Проверка выполнения действий на форме",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }
            return true;
        }
        /// <summary>
        /// Расчёт контрольного числа
        /// </summary>
        public static int CalcParity(string message)
        {
            // The first 12 characters are weighted 1,3,1,3 and so on, and summed. The input must
            // have at least 12 digits, or an exception is thrown. For "123456789012" the sum is
            // 92, so the parity is 10 - 2 = 8.
            int sum = 0;
            int parity;
            int[] Coef = { 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3 };
            
            for (int i = 0; i < 12; i++)
                sum += Convert.ToInt32(message[i].ToString()) * Coef[i];

            // A sum that is a multiple of 10 gives 10, which maps to 0, so the result is always
            // between 0 and 9.
            parity = 10 - sum % 10;
            if (parity == 10)
                parity = 0;

            return parity;
        }
        /// <summary>
        /// Ctrl+V in the first box spreads the clipboard text over all boxes. For "1234567890123"
        /// they get "1", "234567" and "890123".
        /// </summary>
        private void tb_Number1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.V)
            {
                string a = Clipboard.GetText();
                if (a != null && a != "")
                {
                    tb_Number1.Text = a.Substring(0, 1);

                    int num = Math.Min(a.Length - 1, 6);
                    tb_Number2.Text = "";
                    tb_Number2.Text = a.Substring(1, num);                    

                    // Clipboard text shorter than 7 characters gives a negative count, so the
                    // third box stays empty. Exactly 7 characters gives an empty substring.
                    num = Math.Min(a.Length - 7, 6);
                    tb_Number3.Text = "";
                    if (num >= 0)
                        tb_Number3.Text = a.Substring(7, num);
                }
            }
        }
        private void btn_Start_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // The auditorium info is saved before confirmation. It is saved again with the
            // Preparation step only after the user confirms.
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            Core.Loggers.Events.SaveAuditoriumInfo(examInfo);

            if (WizardForm.Instance.ShowTerminateForm(ParentForm) == DialogResult.OK)
            {
                // With software-key encryption, the exam closes only after InputForm raises
                // Success. InputForm receives a delegate that returns the configured password.
                // Closing the dialog without success leaves the exam open.
                if (ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.SoftwareKey)
                {
                    var dialog = new InputForm(() => AutofacBuilder.Get<IApplicationConfiguration>().Password);
                    dialog.Success += () =>
                                      {
                                          dialog.Close();

                                          examInfo.CurrentWizardStep = WizardPresenterStepEnum.Preparation;
                                          Core.Loggers.Events.SaveAuditoriumInfo(examInfo);

                                          CloseExam();
                                      };

                    dialog.ShowDialog();
                }
                else
                {
                    examInfo.CurrentWizardStep = WizardPresenterStepEnum.Preparation;
                    Core.Loggers.Events.SaveAuditoriumInfo(examInfo);

                    CloseExam();
                }
            }
        }

        void linkLabel1_Click(object sender, EventArgs e)
        {
            // The info form is shown modally and disposed once it closes.
            using (var RegNumberForm = new RegistrationNumberInfoForm(_versionConfiguration))
            {
                RegNumberForm.ShowDialog(this);
            }
        }
    }
}
