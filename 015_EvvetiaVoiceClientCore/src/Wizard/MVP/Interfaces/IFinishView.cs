/*
 * Final step with two ways on: the next registration number or result export.
 */
using System;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IFinishView : IWizardView
    {
        event Action ToNextRegistrationNumber;

        event Action ToExportResult;
    }
}
