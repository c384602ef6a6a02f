using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using System;
using System.Windows.Forms;
using Evvetia.Creator;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Token check step: checks the token, decrypts the EVVETIA and starts the exam.
    /// </summary>
    public interface ICheckTokenView : IWizardView
    {
        event Action OnCheckToken;

        event Action OnTryDecryptEvvetia;

        event Action OnStartExam;

        event Action OnComplete;

        event Action ChangeKey;

        event Action<EvvetiaValidatorMessage> OnDisplayStatus;

        void SetupForm();

        void HideReadKimsButton();

        void LockControl();

        void UnLockControl();

        /// <summary>
        /// Показ сообщений об ошибках 
        /// </summary>
        /// <param name="message">краткое описание</param>
        /// <param name="extMessage">детализация сообщения об ошибке </param>
        void SetMessage(string message, CheckRuleResult extMessage, DataError dataError = null);

        /// <summary>
        /// Same arguments as SetMessage, used for EVVETIA errors; dataError is optional.
        /// </summary>
        void SetEvvetiaError(string message, CheckRuleResult extMessage, DataError dataError = null);

        /// <summary>
        /// Controls whether the start exam button is shown.
        /// </summary>
        void SetVisibleStartExamBtn(bool visible);

        void ClearStatus();

        /// <summary>
        /// Передача данных и статусов!
        /// </summary>
        void SetPackageInfo(ReservePackage package, FullPackage reservePack, bool isUsed);

        /// <summary>
        /// OnDeletePackage passes a ReservePackage and OnDeleteReservePackage a FullPackage, the
        /// reverse of what the names suggest.
        /// </summary>
        event Action<ReservePackage> OnDeletePackage;
        event Action<FullPackage> OnDeleteReservePackage;
    }
}
