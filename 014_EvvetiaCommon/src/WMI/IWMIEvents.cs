/*
 * Declares the events a WMI-based watcher can raise for USB changes, printer lists, print-job
 * status and volume changes; implementations decide when each fires.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Evvetia.Common.Infrastructure.Entities;

namespace Evvetia.Common.WMI
{
    public interface IWMIEvents
    {
        event Action OnUsbChange;
        event Action<IEnumerable<string>> OnPrinters;
        event EventHandler<WmiEventArrivedEventArgs> OnPrintingChangeStatus;
        event Action<string, bool> OnVolumeChange;
    }
}
