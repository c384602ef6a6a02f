/*
 * Wraps a token validation control in a wizard step, shows status and error rows in two flow
 * panels, and raises events for its subscriber to act on. When a token is validated, the read
 * button appears, status code 903 is sent through OnDisplayStatus, and, when IsEge() is true, a
 * remove-token message box is shown. The subscriber adds rows with SetMessage or SetEvvetiaError,
 * shows the start button with SetVisibleStartExamBtn, and reports the package in use with
 * SetPackageInfo. The delete link asks twice before raising the delete events, and StartProcess
 * and EndProcess lock and unlock the buttons around long work.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evvetia.Common.Controls;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource.Context;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Enums;
using Evvetia.Voice.Datasource.Services;
using UICommon;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    public partial class CheckTokenLiteView : WizardViewBase, ICheckTokenView
    {
        #region Fields

        private readonly IUIManager _uiManager;
        /// <summary>
        /// Set by SetPackageInfo only when a package is passed; a later call with null leaves the
        /// stored value as it is.
        /// </summary>
        private ReservePackage _package;
        private FullPackage _reservePack;
        /// <summary>
        /// SetPackageInfo posts through this context, so UI updates run on the thread that built
        /// the view.
        /// </summary>
        private System.Threading.SynchronizationContext _synchronizationContext;
        #endregion
        #region ICheckTokenView Members

        /// <summary>
        /// Has no default handler, so the read button checks it for null; OnDisplayStatus,
        /// OnDeletePackage and OnDeleteReservePackage are invoked without a check and need a
        /// subscriber before they fire.
        /// </summary>
        public event Action OnTryDecryptEvvetia;

        /// <summary>
        /// An empty default handler lets these events be invoked without a null check.
        /// </summary>
        public event Action OnCheckToken = () => { };

        public event Action OnStartExam = () => { };

        public event Action OnComplete = () => { };

        public event Action ChangeKey = () => { };

        public event Action<EvvetiaValidatorMessage> OnDisplayStatus;

        public event Action<ReservePackage> OnDeletePackage;

	    public event Action<FullPackage> OnDeleteReservePackage;

		#endregion

		public CheckTokenLiteView(IVersionConfiguration versionConfiguration, IUIManager uiManager)
        {
            _uiManager = uiManager;
            InitializeComponent();
            // Read after InitializeComponent, because by then WinForms has installed its UI
            // synchronization context on this thread.
            _synchronizationContext = System.Threading.SynchronizationContext.Current;
            tokenValidationControl1.TokenValidated += () =>
            {
                _btnReadKims.Visible = true;
                OnDisplayStatus(EvvetiaValidatorMessage.GetByCode(903));

                if (versionConfiguration.IsEge())
                {
                    MessageBox.Show(this, _uiManager.RemoveTokenMessage, @"Работа с токеном завершена",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            };
            tokenValidationControl1.SetMessage += tokenValidationControl1_SetMessage;
            tokenValidationControl1.ChangeKey += tokenValidationControl1_ChangeKey;

            SetupForm();
        }

        #region Methods

        void tokenValidationControl1_SetMessage(EvvetiaValidatorMessage obj)
        {
            OnDisplayStatus(obj);
        }

        void tokenValidationControl1_ChangeKey()
        {
            ChangeKey();
        }

        /// <summary>
        /// Puts the view back in its first state. It differs from ClearStatus only in also hiding
        /// the read button.
        /// </summary>
        public void SetupForm()
        {
            HideReadKimsButton();
            pn_status.Controls.Clear();
            tokenValidationControl1.Setup();
        }

        public void HideReadKimsButton()
        {
            _btnReadKims.Visible = false;
        }

        public void ClearStatus()
        {
            pn_status.Controls.Clear();
            tokenValidationControl1.Setup();
        }

        public void LockControl()
        {
            tokenValidationControl1.Enabled = false;
        }

        public void UnLockControl()
        {
            tokenValidationControl1.Enabled = true;
        }

        public void SetMessage(string message, CheckRuleResult extMessage, DataError dataError = null)
        {
            SetMessage(message, extMessage, pn_status, dataError);
        }

        public void SetEvvetiaError(string message, CheckRuleResult extMessage, DataError dataError = null)
        {
            _flpEvvetiaErrors.Visible = true;
            SetMessage(message, extMessage, _flpEvvetiaErrors, dataError);
        }

        public void SetVisibleStartExamBtn(bool visible)
        {
            btn_Print.Visible = visible;
            // The error panel stays shown while it holds rows or the button is shown. For example,
            // visible false with two error rows keeps it shown, and visible false with no rows
            // hides it.
            _flpEvvetiaErrors.Visible = _flpEvvetiaErrors.Controls.Count > 0 | visible;
        }

        private void SetMessage(string message, CheckRuleResult extMessage, FlowLayoutPanel pnl,
            DataError dataError)
        {
            // Each call appends one row, so rows pile up until the panel is cleared.
            pnl.Controls.Add(UIUtility.CreateRowItem(message, extMessage, dataError));
        }

        public override bool ValidateForm(bool showMessages)
        {
            // Only the Checked state lets the wizard move on; showMessages is not used.
            return tokenValidationControl1.TokenState == TokenState.Checked;
        }

        #endregion

        public override void StartProcess()
        {
            base.StartProcess();
            btn_Print.Enabled = false;
            // The token control's refresh button is disabled directly, so the token cannot be
            // re-read while work runs.
            tokenValidationControl1.btn_RefreshToken.Enabled = false;
            DisableWizardSettings(true);
        }

        public override void EndProcess()
        {
            base.EndProcess();
            btn_Print.Enabled = true;
            tokenValidationControl1.btn_RefreshToken.Enabled = true;
            DisableWizardSettings(false);
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            OnStartExam();
        }

        private void _btnReadKims_Click(object sender, EventArgs e)
        {
            // Without a subscriber the click does nothing. Otherwise old error rows are removed
            // and the status panel is shown again before a new attempt.
            if (OnTryDecryptEvvetia != null)
            {
                _flpEvvetiaErrors.Controls.Clear();
                pn_status.Visible = true;
                OnTryDecryptEvvetia();
            }
        }

        public void SetPackageInfo(ReservePackage package, FullPackage reservePack, bool isUsed)
        {
            // Post queues the work on the captured context and returns at once, so the label and
            // fields change after this method returns.
            _synchronizationContext.Post(state =>
            {
                // && binds tighter than ||, so the panel shows when a reserve pack is given, or
                // when a package is given and isUsed is true. A package with isUsed false and no
                // reserve pack leaves the panel hidden, but the package is still stored.
                pnlPackageInfo.Visible = package != null && isUsed || reservePack != null;
                if (package != null)
                {
                    lblPackageInfo.Text = $@"Используется пакет {Path.GetFileNameWithoutExtension(package.FullFileName)}";
                    _package = package;
                }

                if (reservePack != null)
                {
                    // When both are given, this text replaces the package text.
                    lblPackageInfo.Text =
                        $@"Используются резервные ЭМ {Path.GetFileNameWithoutExtension(reservePack.FullPackageFileName)}";
                    _reservePack = reservePack;
                }
            }, null);
        }

        private void lnkDelPackage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            const string fistMessage = "Вы действительно уверены, что хотите удалить ранее загруженные резервные ЭМ?";
            const string secondMessage = "Внимание!\nВы уверены, что хотите удалить загруженный пакет?";
            var settingControl = new SettingsQuestionControl { Dock = DockStyle.Fill };
            // The settings question dialog must return OK first; otherwise nothing is deleted.
            if (DialogService.BuilderForm.BuildForm(settingControl, "Удаление резервных ЭМ",
                    true, settingControl.AcceptButton).ShowDialog(this) != DialogResult.OK)
                return;
            // The wording depends on whether a reserve pack is stored, and only Yes goes on to
            // deletion.
            if (MessageBox.Show(
                    _reservePack == null ? secondMessage : fistMessage,
                    _reservePack == null
                        ? "Подтверждение удаления загруженного пакета"
                        : "Удаление резервных ЭМ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                DialogResult.Yes) return;
            // When both are stored, both events fire, the package one first.
            if (_package != null) {
                OnDeletePackage(_package);
            }

            if (_reservePack != null)
            {
                OnDeleteReservePackage(_reservePack);
            }
        }
    }
}
