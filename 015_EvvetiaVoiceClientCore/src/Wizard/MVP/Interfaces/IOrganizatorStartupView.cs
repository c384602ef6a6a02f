/*
 * Organizer start page that raises OnStart.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IOrganizatorStartupView : IWizardView
    {
        event Action OnStart;
    }
}
