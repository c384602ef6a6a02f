/*
 * Event data that carries no values beyond those of EventArgs.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    public class ProgressChangedEventArgs : EventArgs
    {

    }
}
