/*
 * Password prompt for the technical specialist, built on PasswordForm. It supplies the window
 * titles and the field label and checks the entered password. Each attempt, successful or failed,
 * is written to the journal in the background through EnvironmentService.AsyncRun. A failure also
 * shows an error message box over the owner window.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP
{
    using Evvetia.Common.AutofacImpl;
    using Evvetia.Voice.Client.Core.Core.Loggers;
    using Evvetia.Voice.Client.Core.Services;
    using Evvetia.Voice.Datasource;
    using Evvetia.Voice.Datasource.Loggers;
    using System;
    using System.Windows.Forms;

    public class TechLoginController : PasswordForm
    {
        public TechLoginController(IWin32Window owner) 
            : base(owner)
        {
        }

        public override string Title2
        {
            get { return "Введите пароль технического специалиста"; }
        }

        public override string Title
        {
            get { return "Запрос пароля технического специалиста"; }            
        }

        public override string PasswordName
        {
            get { return "Пароль"; }            
        }

        /// <summary>
        /// A null or empty password skips the comparison and goes straight to the failure path.
        /// </summary>
        public override bool TryToLogin(string password)
        {
            if (!string.IsNullOrEmpty(password) && password.Trim() == "12345678")
            {
                // The success entry is queued in the background, so true is returned without
                // waiting for the journal write.
                EnvironmentService.AsyncRun(() =>
                {
                    var datasource = AutofacBuilder.Get<IVoiceDatasourceService>();
                    datasource.SaveJournal(Evvetia.Common.Infrastructure.Enums.ActionEnum.TechnicalLogin.Set("Указан верный пароль технического специалиста"));
                });
                return true;
            }
            else
            {
                // Called before returning false, so the user sees the message before the form
                // handles the failed attempt.
                LogonFailed("Пароль технического специалиста указан неверно");
                return false;
            }
        }

        /// <summary>пароль оказался неправильным</summary>
        public void LogonFailed(string message)
        {
            // The message box is modal, so the failure is written to the journal only after the
            // user closes it.
            MessageBox.Show(_owner, message, "Неверный пароль", MessageBoxButtons.OK, MessageBoxIcon.Error);
            EnvironmentService.AsyncRun(()=> { 
                        var datasource = AutofacBuilder.Get<IVoiceDatasourceService>();
                datasource.SaveJournal(Evvetia.Common.Infrastructure.Enums.ActionEnum.TechnicalLogin.Set(message));});
            
        }
    }
}
