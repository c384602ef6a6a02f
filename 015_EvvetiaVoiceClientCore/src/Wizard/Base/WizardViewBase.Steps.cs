/*
 * Holds the wizard chrome that the form hands each view through the Setup methods, and the shared
 * behaviour around it. Next turns green when the step is complete, Back and Next are disabled
 * while a background process runs, and completion is recomputed when that process ends or is
 * cancelled. Until a Setup call supplies a control, the methods that use it do nothing.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Workflow.Base;
using AutofacBuilder = Evvetia.Common.AutofacImpl.AutofacBuilder;

namespace Evvetia.Voice.Client.Core.Wizard.Base
{
    /// <summary>
    /// The part of the view that the wizard form wires: its header, buttons and breadcrumb, the
    /// step's completion shown on the Next button, and the processes a view runs.
    /// </summary>
    public abstract partial class WizardViewBase
    {
        protected WizardHeader WizardHeaderControl { get; set; }
        protected ButtonsControl WizardButtonsControl { get; set; }
        protected Breadcrumb WizardBreadcrumbControl { get; set; }
        protected LinkLabel WizardSettingsControl { get; set; }
        protected LinkLabel WizardPrintCompleteControl { get; set; }

        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        protected ILogger Logger => AutofacBuilder.Get<ILogger>();

        /// <summary>
        /// The view is shown for the first time: its presenter loads it
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad has raised Load, with default startup parameters.
            BeforeStartExam(new StartupParams());
        }

        public void ToStep(IWizardStep step) => OnSwitchToStep?.Invoke(step);

        public virtual void SizeChanged()
        {
        }

        public virtual bool TryToClose() => true;

        public virtual void SetStepCompleted(bool completed) => WizardButtonsControl?.SetNextGreen(completed);

        public void SetupHeaderControl(WizardHeader ctrl) => WizardHeaderControl = ctrl;

        public void SetupButtonsControl(ButtonsControl ctrl) => WizardButtonsControl = ctrl;

        public void SetupBreadcumbControl(Breadcrumb ctrl) => WizardBreadcrumbControl = ctrl;

        public void SetupWizardSettingsControl(LinkLabel ctrl) => WizardSettingsControl = ctrl;

        public void SetupWizardPrintCompleteControl(LinkLabel ctrl) => WizardPrintCompleteControl = ctrl;

        public void DisableWizardSettings(bool disable)
        {
            if (WizardSettingsControl != null)
                WizardSettingsControl.Enabled = !disable;
        }

        /// <summary>
        /// No button types are passed, so this disables Back and Next and leaves Close as it was.
        /// </summary>
        public virtual void StartProcess() => WizardButtonsControl?.DisableButtons(true);

        public virtual void EndProcess()
        {
            WizardButtonsControl?.DisableButtons(false);
            // The form is checked again with ValidateForm(false), so Next shows whether the step
            // is complete now that the process may have changed it.
            SetStepCompleted(ValidateForm(false));
        }

        /// <summary>
        /// Completion and cancellation both end like a finished process, with the buttons enabled
        /// again.
        /// </summary>
        public virtual void CompleteProcess(WorkerProcessorArg workerProcessorArg) => EndProcess();

        public virtual void CancelProcess(WorkerProcessorArg workerProcessorArg) => EndProcess();

        public virtual void OnClosing()
        {
        }

        protected void DoInvoke(Action action) => global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, action);

        protected void DoBeginInvoke(Action action) => global::Evvetia.Common.Extensions.EnumExtensions.DoBeginInvoke(this, action);
    }
}
