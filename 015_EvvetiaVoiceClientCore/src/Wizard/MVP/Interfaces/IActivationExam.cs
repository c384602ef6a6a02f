using System;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Exam activation step, filled from the selected EVVETIA data.
    /// </summary>
    public interface IActivationExam : IWizardView
    {
        event Action OnStart;

        event Action OnPrev;

        void InitData(EvvetiaDataSelected info);
    }
}
