/*
 * Application-wide settings and actions the wizard reaches: authorization against the wizard form,
 * log upload, password, culture, a cancel flag, reporting of audio device errors, and exam
 * interruption through the InterruptExam event.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public interface IApplicationConfiguration
    {
        bool AuthorizationForm(Form wizardForm);

        void UploadLog(IWin32Window owner);

        string Password { get; }

        CultureInfo Culture { get; set; }

        bool Cancel { get; set; }

        event Action InterruptExam;

        bool ErrorDeviceAudio { get; }

        void InvalidDeviceAudio();

        void InvalidTestDeviceAudio();

        void InterrupExamAction();
    }
}
