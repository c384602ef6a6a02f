/*
 * Collects files under RootDirectory, subfolders included, that match LogFileMask, are not hidden
 * and were last written before the settings' DeleteOlder. Files whose last-write day appears in
 * IgnoreList are left out.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.FileManager
{
    public class DeletableLogRepository : DeletableObjectBase<DeleteFileSettings>
    {
        public virtual string LogFileMask { get; } = "*.*";

        public override IEnumerable<IDeletable> Load()
        {
            var deleteDic = new List<IDeletable>();

            // Each early return yields an empty list instead of an exception: no root, no readable
            // settings, or access rules that deny reading the root.
            if (string.IsNullOrEmpty(RootDirectory) || !Directory.Exists(RootDirectory))
                return deleteDic;

            var settings = LoadDeleteSettings();
            // Without settings there is no cutoff date, so nothing is offered rather than
            // everything.
            if (settings == null)
                return deleteDic;

            var di = new DirectoryInfo(RootDirectory);
            if (!di.CanRead())
                return deleteDic;

            // CanRead checks only the root. An unreadable subfolder makes GetFiles throw, and
            // Calculate logs that and skips this repository.
            var deletedLogFiles = di.GetFiles(LogFileMask, SearchOption.AllDirectories)
                .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)
                && f.LastWriteTime < settings.DeleteOlder);

            // Only the date part of LastWriteTime is compared, so IgnoreList entries match only
            // when their time is midnight.
            if (settings.IgnoreList != null && settings.IgnoreList.Any())
                deletedLogFiles = deletedLogFiles.Where(f => !settings.IgnoreList.Contains(f.LastWriteTime.Date));

            deleteDic.AddRange(deletedLogFiles.Select(f => new LogFileInfo
            {
                Name = f.Name,
                FullName = f.FullName,
                Date = f.LastWriteTime,
                Size = f.Length
            }));

            return deleteDic;
        }
    }
}
