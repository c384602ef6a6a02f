using System;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Requirements check step: CD-ROM, recording, demo EVVETIA, cryptography, system date, activation
    /// code and full package.
    /// </summary>
    public interface ICheckRequirementsView : IWizardView
    {
        /// <summary>
        /// Whether cryptographic checking is used.
        /// </summary>
        bool UseCsp { get; set; }

        event Action OnCheckCdRom;

        event Action OnCheckRecord;

        /// <summary>
        /// Проверка криптографии на КИМ 
        /// </summary>
        event Action OnTestCrypto;

        event Action OnShowDemo;

        event Action OnSavePassort;

        event Action<AnswerState> OnAnswerState;

        event Action OnRefreshCdRomState;

        /// <summary>
        /// Passes the date, the subject and an optional extra number for copying the EVVETIA archive;
        /// the number may be null.
        /// </summary>
        event Action<DateTime, Subject, int?> OnCopyEvvetiaArchive;

        event Action OnRefreshRecordCheck;

        event Action OnRefreshEvvetiaShowCheck;

        event Action OnRefreshSystemDateState;

        event Action OnGenerateActivationCode;

        /// <summary>
        /// Passes the activation code entered by the user for storing.
        /// </summary>
        event Action<string> OnStoreActivationCode;

        event Action OnAudioDeviceSetup;

        event Action<string> OnSelectCdRom;

        event Action OnLoadFullPackage;

        void RefreshAllStates();

        /// <summary>
        /// Fills the drive list with the given CD-ROM names.
        /// </summary>
        void RefreshCdRomState(System.Collections.Generic.List<string> items);

        void RefreshRecordCheck(bool hasTestRecord);

        void RefreshEvvetiaShowCheck(bool testEvvetiaShow);

        void RefreshTokenState();

        /// <summary>
        /// message null shows the state without explanatory text.
        /// </summary>
        void SwitchFullPackageToState(ImageType state, string message = null);

        void RefreshSystemDateState(ExamInfo examInfo);

        /// <summary>
        /// RunTicker starts the ticker and StopTicker stops it.
        /// </summary>
        void RunTicker();

        void SetCdRomEnable(bool enable);

        void SetFullPackageEnable(bool enable);

        void StopTicker();

        /// <summary>
        /// Shows the CD-ROM check result for the named drive.
        /// </summary>
        void SetCdRom(bool success, string cdRom);

        void SetActivationCode(string value);

        /// <summary>
        /// Shows whether the audio device is set up and the name of the recording device.
        /// </summary>
        void SetAudioDevice(bool audioDeviceSetup, string audioDeviceRecorder);

        void SetCmdRecord(bool disable);

        void ResetRecord();

        void LockedProtocol();

        void OnEvvetiaCopyCompleted(string message, bool isSuccess);

        /// <summary>
        /// Проверка получение результата от проверки данных КИМ 
        /// </summary>
        bool? CspChecked { get; set; }

        /// <summary>
        /// Raised with the new state of the system date check.
        /// </summary>
        event Action<bool> OnSystemDateStateChange;

        void RefreshCertPackageState(CertPackage package);

        void RefreshStatePassport();
    }
}
