/*
 * Selects exam recording folders that are due for deletion. Load reads the delete settings once
 * and lists the non-hidden subfolders of RecordPath. Each one is turned into exam folder info, and
 * those that yield null are dropped. The rest are kept only when their Date passes the age rule in
 * the final filter.
 */
namespace Evvetia.Voice.Client.Core.Core.Maintenance
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Evvetia.FileManager;
    using Evvetia.Voice.Datasource;

    public class DeletableExamRepository : DeletableObjectBase<DeleteFileSettings>
    {
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;

        public DeletableExamRepository(IEnvironmentSpecialFolder environmentSpecialFolder)
        {
            _environmentSpecialFolder = environmentSpecialFolder;
        }

        public override IEnumerable<IDeletable> Load()
        {
            var settings = LoadDeleteSettings();
            // RecordPath is listed without an existence check, so a missing folder makes
            // Directory.GetDirectories throw.
            return
                Directory.GetDirectories(_environmentSpecialFolder.RecordPath)
                    .Select(s => new DirectoryInfo(s))
                    .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden))
                    .Select(d => d.ToExamFolderInfo())
                    .Where(x => x != null)
                    .Where(e =>
                           {
                               // With no settings only the year is compared: a folder dated in the
                               // previous year is returned, and one dated earlier in the current
                               // year is not.
                               if (settings == null && e.Date.Year < DateTime.Now.Year)
                               {
                                   return true;
                               }
                               if (settings != null)
                               {
                                   if (settings.IgnoreList != null && settings.IgnoreList.Any()
                                       && settings.IgnoreList.Contains(e.Date))
                                   {
                                       return false;
                                   }
                                   return e.Date < settings.DeleteOlder;
                               }
                               return false;
                           })
                    .ToList();
        }
    }
}
