using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Step for reading the EVVETIA zip and listing the progress in a tree.
    /// </summary>
    public interface IOrganisatorReadEvvetiaZipStartupView : IWizardView
    {
        void SetupView();

        event Action OnReadEvvetia;

        event Action Next;

        event Action Back;

        /// <summary>
        /// Controls whether the reading thread is stopped.
        /// </summary>
        void BreakThread(bool breakThread = true);

        void ClearProcess();

        event Action OnStart;
        /// <summary>
        /// Adds one message line to the tree.
        /// </summary>
        void AddNode(string message);
        void TreeVisual(bool visual);
        void TreeClear();
    }
}
