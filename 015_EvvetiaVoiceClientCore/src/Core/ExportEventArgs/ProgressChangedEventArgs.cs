/*
 * Progress report as a current count out of a total.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.ExportEventArgs
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public int CurrentProgress { get; set; }
        public int TotalProgress { get; set; }
    }
}
