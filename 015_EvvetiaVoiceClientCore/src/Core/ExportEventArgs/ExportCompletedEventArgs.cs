/*
 * Outcome of an export: an error flag, message text and a Blanks string array.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.ExportEventArgs
{
    public class ExportCompletedEventArgs : EventArgs
    {
        public bool HasError { get; set; }
        public string Message { get; set; }
        public string[] Blanks { get; set; }
    }
}
