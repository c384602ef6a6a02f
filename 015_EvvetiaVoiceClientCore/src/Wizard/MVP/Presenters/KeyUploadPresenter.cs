/*
 * Runs the TechSpec wizard step where an access key is loaded by password and the auditorium code
 * is set. The view raises OnCheckPassword, which passes the password and the file to
 * IKeyPasswordService.LoadKey and turns the result into a validator message. The service reports
 * back through OnCheckKeyPassword, which stores the key bytes in AppConfigContainer and refreshes
 * the view. The step counts as complete once the auditorium info has a SymmetricKey and the form
 * validates. Moving on regenerates the activation code for a reserve auditorium and reinitializes
 * the recorder if the auditorium code was changed.
 */
using System;
using System.IO;
using Evvetia.Crypto.Interfaces;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Common;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.StationLogic;
using Evvetia.Crypto.PasswordKeyServices.Execptions;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource;
using Evvetia.Crypto.PasswordKeyServices;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class KeyUploadPresenter : WizardPresenterBase<IKeyUploadView>
    {
        private readonly ICryptoService _cryptoService;
        private readonly IExamRecorderImpl _examRecorderImpl;
        private readonly IActivationCodeImpl _activationCodeImpl;
        private readonly IKeyPasswordService _keyPasswordService;
        /// <summary>
        /// Set when the auditorium code is changed in this step; TryToNext uses it to reinitialize
        /// the recorder, and nothing in this class clears it.
        /// </summary>
        bool _auditoriumChanged;

        public override string StepName
        {
            get { return "Загрузка ключа доступа к ЭМ"; }
        }

        public override string Description
        {
            get { return "Действие выполняется в день экзамена. В систему необходимо загрузить ключ доступа к ЭМ, скачанный с федерального портала. После успешной загрузки ключа нажмите кнопку \"Продолжить\""; }
        }

        public override string NextButtonName
        {
            get { return "Продолжить >"; }
        }

        public override bool HidePanelButton
        {
            get { return false; }
        }

        /// <summary> Состояние завершения прохождения текущего меню </summary>
        public override bool IsStepCompleted
        {
            // Evaluated on every read, so it follows key loading and form changes without any
            // cached state.
            get { return StepCompleted(); }
        }

        /// <summary>
        /// The base receives WizardType.TechSpec; the handlers wired here keep the view's key
        /// status current when the key changes or the password service reports a check.
        /// </summary>
        public KeyUploadPresenter(IVoiceDatasourceService datasource,
            ICryptoService cryptoService,
            IApplicationMessage message,
            IExamRecorderImpl examRecorderImpl,
            IActivationCodeImpl activationCodeImpl,
            IKeyPasswordService keyPasswordService,
            ILogger logger, IKeyUploadView form) : base(datasource, logger, form, WizardType.TechSpec)
        {
            _cryptoService = cryptoService;
            _examRecorderImpl = examRecorderImpl;
            _activationCodeImpl = activationCodeImpl;
            _keyPasswordService = keyPasswordService;
            View.OnAuditoriumCodeChanged += ViewOnOnAuditoriumCodeChanged;
            View.OnCheckPassword += View_OnCheckPassword;
            message.ChangeKey += () => View.RefreshKeyUploadStatus();
            _keyPasswordService.OnCheckKeyPassword += (b, filename) => {
                service_CheckKeyPassword(b, filename);
            };
        }

        /// <summary>
        /// The first four bytes of password are read as an Int32; if they equal -1,
        /// SetKeyByPassword gets null, otherwise it gets the whole file's bytes; both cases pass
        /// the bare file name. A password shorter than four bytes makes BitConverter throw.
        /// </summary>
        void service_CheckKeyPassword(byte[] password, string filename)
        {
            var startInd = BitConverter.ToInt32(password,0);
            if (startInd!=-1)
            {
                using (var reader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the full file length, so the whole file is handed to
                    // SetKeyByPassword.
                    var buf = new byte[reader.Length];
                    reader.Read(buf, 0, buf.Length);
                    AppConfigContainer.SetKeyByPassword(buf, Path.GetFileName(filename));
                }
            }
            else
                AppConfigContainer.SetKeyByPassword(null, Path.GetFileName(filename));

            // The refresh runs in both branches, so the view shows the new key state either way.
            View.RefreshKeyUploadStatus();
        }

        /// <summary>
        /// Returns null when the key loads as valid, otherwise the validator message for the
        /// failure code.
        /// </summary>
        EvvetiaValidatorMessage View_OnCheckPassword(byte[] keyPassword, string filename)
        {
            try
            {
                var exam = Events.GetAuditoriumInfo();

                // The key is checked against the subject code of the current auditorium info.
                var checkResult = _keyPasswordService.LoadKey(keyPassword, filename, exam.SubjectCode.SubjectCode);

                return checkResult == ValidatorMessageTypes.IsValid ? null : EvvetiaValidatorMessage.GetByCode((int)checkResult);
            }
            catch (KeyPasswordLoadException lex)
            {
                Logger.Error(lex, true);
                return EvvetiaValidatorMessage.GetByCode((int)lex.ValidatorMessage);
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
                return EvvetiaValidatorMessage.GetByCode((int)ValidatorMessageTypes.InvalidHashControlWord);
            }
        }

        /// <summary>
        /// A missing SymmetricKey alone makes the step incomplete; otherwise completion follows
        /// View.ValidateForm(false).
        /// </summary>
        bool StepCompleted(bool showMessages = false)
        {
            if (Events.GetAuditoriumInfo().SymmetricKey == null)
                return false;
            return View.ValidateForm(false);
        }

        public override bool TryToNext()
        {
            var examInfo = Events.GetAuditoriumInfo();
            // For a reserve auditorium the activation code is regenerated and saved only when it
            // differs from the stored one, so an unchanged code causes no write.
            if (examInfo.AuditoriumInfo.IsReserve)
            {
                var oldActivationCode = examInfo.ActivationCode;
                var code = _activationCodeImpl.GenerateActivationCode();
                if (oldActivationCode != code)
                {
                    examInfo.ActivationCode = code;
                    Events.SaveAuditoriumInfo(examInfo);
                }

            }

            // The recorder is reinitialized with the info read above only after the base
            // transition succeeds, and only if the auditorium code was changed in this step.
            var convert = base.TryToNext();

            if (convert && _auditoriumChanged)
                _examRecorderImpl.Initialize(examInfo);

            return convert;
        }

        public override void DisplayStep()
        {
            // After the base display, the view refreshes key status and auditorium; the auditorium
            // field stays editable only while the info exists and has no started Evvetia info.
            base.DisplayStep();
            View.RefreshKeyUploadStatus();
            var examInfo = Events.GetAuditoriumInfo();
            View.RefreshAuditorium(examInfo);

            View.SetAuditoriumEnable(examInfo != null && !examInfo.ExistStartEvvetiaInfo);
        }

        /// <summary>
        /// Acts only on a real change: it sets _auditoriumChanged, saves the code, logs it
        /// zero-padded to four digits (42 becomes 0042) and recomputes the step's completed state.
        /// </summary>
        void ViewOnOnAuditoriumCodeChanged(int auditoriumCode)
        {
            var examInfo = Events.GetAuditoriumInfo();
            if (examInfo.AuditoriumInfo.AuditoriumCode != auditoriumCode)
            {
                _auditoriumChanged = true;
                examInfo.AuditoriumInfo.AuditoriumCode = auditoriumCode;
                Events.SaveAuditoriumInfo(examInfo);
                Logger.LoggerState(this, "", true, "Изменен номер аудитории на  " + auditoriumCode.ToString("0000"));
                View.SetStepCompleted(View.ValidateForm(false));
            }
        }
    }
}
