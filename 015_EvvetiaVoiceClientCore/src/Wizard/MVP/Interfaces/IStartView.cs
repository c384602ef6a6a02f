/*
 * Start page whose one own event, Next, moves the wizard on.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IStartView : IWizardView
    {
        event Action Next;
    }
}
