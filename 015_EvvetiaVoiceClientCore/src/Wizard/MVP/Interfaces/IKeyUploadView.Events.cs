/*
 * Two key upload step contracts. The zip archive one raises SaveKeyData and SavePasswordData and
 * shows its status with an ImageType. The other raises CheckKey and Next and asks its handler
 * through OnCheckPassword. Both report auditorium code changes and refresh the auditorium from an
 * ExamInfo.
 */
using System;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IKeyUploadForZipArchiveView : IWizardView
    {
        event Action<string> SaveKeyData;

        event Action<global::Evvetia.Crypto.Infrastructure.PasswordData> SavePasswordData;

        event Action<int> OnAuditoriumCodeChanged;

        void RefreshAuditorium(ExamInfo examInfo);

        void SetAuditoriumEnable(bool enable);

        void SetKeyUploadState(ImageType image, string message);
    }

    public partial interface IKeyUploadView : IWizardView
    {
        event Action<string> CheckKey;

        event Action Next;

        event Action<int> OnAuditoriumCodeChanged;

        /// <summary>
        /// A Func event returns a value; with several handlers attached, only the last handler's
        /// EvvetiaValidatorMessage comes back.
        /// </summary>
        event Func<byte[], string, EvvetiaValidatorMessage> OnCheckPassword;

        void RefreshKeyUploadStatus();

        void RefreshAuditorium(ExamInfo examInfo);

        void SetAuditoriumEnable(bool enable);
    }
}
