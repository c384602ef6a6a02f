/*
 * Content view that a wizard step exposes as WizardControl. It reports load and step switches,
 * validates and closes on request, and flags step completion. It also receives the same shared
 * header, buttons, breadcrumb and link controls that the step is given.
 */
namespace Evvetia.Common.MVP.Wizard
{
    using System;
    using System.Windows.Forms;

    public interface IWizardView
    {
        event Action OnViewLoad;
        event Action<IWizardStep> OnSwitchToStep;
        bool Visible { get; set; }
        void SizeChanged();
        bool TryToClose(string stationName);
        bool ValidateForm(bool showMessages);
        void SetStepCompleted(bool completed);
        void SetupHeaderControl(IWizardHeader ctrl);
        void SetupButtonsControl(IButtonsControl ctrl);
        void SetupBreadcumbControl(IBreadcrumb ctrl);
        void SetupWizardChangePrinterControl(LinkLabel ctrl);
        void SetupWizardKeyUploadControl(LinkLabel ctrl);
        void SetupWizardPrintCompleteControl(LinkLabel ctrl);
        void SetupWizardLoadReservedPackageControl(LinkLabel ctrl);
        void SetupAboutControl(LinkLabel ctrl);
    }
}
