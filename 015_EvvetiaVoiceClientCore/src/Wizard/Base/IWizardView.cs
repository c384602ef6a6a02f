/*
 * Shared contract for every wizard step view. It is an IWin32Window, so it can own dialogs. It
 * reports loading and step switches through events, validates its form, marks the step completed
 * and receives the shared header, buttons, breadcrumb and link controls.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Controls;

namespace Evvetia.Voice.Client.Core.Wizard.Base
{
    public interface IWizardView : IWin32Window
    {
        event Action OnViewLoad;

        event Action<IWizardStep> OnSwitchToStep;

        bool Visible { get; set; }

        void SizeChanged();

        bool TryToClose();

        /// <summary>
        /// Messages stay off unless the caller passes true.
        /// </summary>
        bool ValidateForm(bool showMessages = false);

        void SetStepCompleted(bool completed);

        void SetupHeaderControl(WizardHeader ctrl);

        void SetupButtonsControl(ButtonsControl ctrl);

        void SetupBreadcumbControl(Breadcrumb ctrl);

        void SetupWizardSettingsControl(LinkLabel ctrl);

        void SetupWizardPrintCompleteControl(LinkLabel ctrl);
    }
}
