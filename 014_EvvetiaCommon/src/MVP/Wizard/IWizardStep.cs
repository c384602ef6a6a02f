/*
 * One page of a wizard. A step raises events to switch to another step or move forward or back,
 * and it answers TryToNext, TryToBack and TryToClose. It receives the shared header, buttons,
 * breadcrumb and link-label controls through its Setup methods. The IsVisible flags state which
 * shared controls the page wants shown.
 */
namespace Evvetia.Common.MVP.Wizard
{
    using System;
    using System.Windows.Forms;

    public interface IWizardStep
    {
        event Action<IWizardStep> OnSwitchToStep;
        event Action OnToNextStep;
        event Action OnToBackStep;
        bool TryToNext();
        bool TryToBack();
        bool TryToClose(string stationName);
        WizardType WizardType { get; set; }

        string Title { get; }
        string Description { get; }
        string StepName { get; }
        bool IsStepCompleted { get; }
        void DisplayStep();
        void ValidateStep(bool showMessage);
        IWizardView WizardControl { get; }

        void SetupHeaderControl(IWizardHeader ctrl);
        void SetupButtonsControl(IButtonsControl ctrl);
        void SetupBreadcumbControl(IBreadcrumb ctrl);
        void SetupChangePrinterControl(LinkLabel ctrl);
        void SetupKeyUploadControl(LinkLabel ctrl);
        void SetupPrintCompleteControl(LinkLabel ctrl);
        void SetupLoadReservedPackageControl(LinkLabel ctrl);
        void SetupAboutControl(LinkLabel ctrl);

        bool WizardBreadcumbIsVisible { get; }
        bool WizardButtonsIsVisible { get; }
        bool ChangePrinterIsVisible { get; }
        bool KeyUploadIsVisible { get; }
        bool FinishPrintIsVisible { get; }
        bool BackButtonIsVisible { get; }
        bool ShowActivePrinter { get; }
        bool ShowSourceType { get; }
        bool SetListenigDeviceIsVisible { get; }
        bool ShowActiveAudioDevice { get; }
        bool ScanIsVisible { get; set; }
        bool PrepareForCheckEMIsVisible { get; }

        bool StepIsVisible { get; set; }
        bool IsDirectOnly { get; set; }
        /// <summary>
        /// Navigation links hold types rather than instances; IWizardStepsBuilder.GetControl(Type)
        /// maps a type to a step.
        /// </summary>
        Type PreviousStep { get; set; }
        Type NextStep { get; set; }
    }
}
