using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Demo EVVETIA result step; raises OnComplete or OnFailure.
    /// </summary>
    public interface IDemoEvvetiaResult : IWizardView
    {
        event Action OnFailure;
        event Action OnComplete;
    }
}
