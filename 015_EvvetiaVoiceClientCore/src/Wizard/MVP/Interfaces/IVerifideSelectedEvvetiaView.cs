using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Step for confirming the selected EVVETIA; raises OnAllOk or OnPrev.
    /// </summary>
    public interface IVerifideSelectedEvvetiaView : IWizardView
    {
        event Action OnPrev;
        event Action OnAllOk;

        void BindData(EvvetiaDataSelected info);

        void InitStep();
    }
}
