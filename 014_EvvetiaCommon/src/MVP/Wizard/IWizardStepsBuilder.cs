/*
 * Holds the wizard's steps and its current step. It looks up steps by type or by full type name,
 * returns the next, previous or startup step, and builds breadcrumb controls for a given step.
 */
namespace Evvetia.Common.MVP.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public interface IWizardStepsBuilder
    {
        IEnumerable<IWizardStep> WizardSteps { get; }
        IWizardStep CurrentStep { get; set; }

        List<Control> BuildBreadcumb(IWizardStep current);

        IWizardStep GetControl(Type controlType);
        IWizardStep GetControl(string controlTypeFullName);
        IWizardStep GetNextStepControl();
        IWizardStep GetPreviousStepControl();
        IWizardStep GetStartupControl();
    }
}
