/*
 * Contract for printing a blank form and an answer protocol to a drive, and for checking a disk or
 * folder. Progress and the final state of the disk check are reported through the two events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    public interface IExportRecords
    {
        VoiceApiExport PrintBlank(DriveInfo drive, int regionCode, string ppe);

        VoiceApiExport PrintProtocol(DriveInfo drive, int regionCode, string ppe, int answers);

        /// <summary>
        /// Each entry pairs a triple of strings with a boolean outcome.
        /// </summary>
        IEnumerable<KeyValuePair<Tuple<string, string, string>, bool>> Result { get; }

        event EventHandler<CheckStateEventArgs> OnCheckCompleted;

        event EventHandler<CheckDiskProgressEventArgs> OnProgressChanged;

        void BeginCheckDisk(DriveInfo drive);

        List<string> CheckFolder(string folderPath);
    }
}
