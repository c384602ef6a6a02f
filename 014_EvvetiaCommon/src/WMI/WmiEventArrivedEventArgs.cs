/*
 * Carries one WMI event object to handlers through the standard EventArgs pattern; the constructor
 * stores it and NewEvent only reads it back.
 */
using System;
using System.Management;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// Событие WMI, пришедшее подписчику
    /// </summary>
    public class WmiEventArrivedEventArgs : EventArgs
    {
        public WmiEventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; }
    }
}
