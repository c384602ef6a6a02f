using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Загрузка шаблонов и подготовка демонстрационного КИМа 
    /// </summary>
    public interface IDemoEvvetiaPrepareView : IWizardView
    {
        /// <summary>
        /// Raised when preparation fails; OnComplete is raised when it succeeds.
        /// </summary>
        event Action OnFailure;
        event Action OnComplete;
        event Action OnShowEvvetia;
        void ShowStart(bool flag);
        /// <summary>
        /// When demoEvvetiaShowAllPages is true, all pages of the demo EVVETIA are set up to be shown.
        /// </summary>
        void SetupStep(bool demoEvvetiaShowAllPages);
        /// <summary>
        /// FontSizeError and FontNotFoundError report font problems with the given text.
        /// </summary>
        void FontSizeError(string message);
        void FontNotFoundError(string message);
    }
}
