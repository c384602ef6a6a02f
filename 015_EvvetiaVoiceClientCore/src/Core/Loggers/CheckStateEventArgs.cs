/*
 * Event data for a disk check: the drive being checked, the check state, any exception raised, and
 * results pairing a three-string tuple with a flag.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    public class CheckStateEventArgs : EventArgs
    {
        public DriveInfo CheckingDisk { get; set; }

        public CheckState CheckState { get; set; }

        public Exception Exception { get; set; }

        public IEnumerable<KeyValuePair<System.Tuple<string, string, string>, bool>> Result { get; set; }
    }
}
