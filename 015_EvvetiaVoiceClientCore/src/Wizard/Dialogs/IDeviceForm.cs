/*
 * Device picker: Source fills it with device names, GetDevice returns the choice, and OnClose
 * reports closing.
 */
using System;
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public interface IDeviceForm
    {
        event Action OnClose;
        void Source(IEnumerable<string> devices);

        string GetDevice();
    }
}
