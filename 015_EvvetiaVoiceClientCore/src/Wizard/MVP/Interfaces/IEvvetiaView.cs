using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// EVVETIA step that shows the document and raises task navigation events.
    /// </summary>
    public interface IEvvetiaView : IWizardView
    {
        void BindData(byte[] document);

        event Action Next;

        /// <summary>
        /// Raised with the chosen variant number.
        /// </summary>
        event Action<int> ChooseVariant;

        event Action NextTask;

        event Action Abort;

        /// <summary>
        /// Updates the view from the current task, preparation and answer state.
        /// </summary>
        void ExecuteCommand(IEvvetiaViewCommand command);

        void ClearParts();
    }
}
