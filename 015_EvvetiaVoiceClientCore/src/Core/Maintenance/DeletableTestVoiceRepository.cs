/*
 * Selects test voice folders that are due for deletion, using the same age rule as the exam
 * folders. Load reads the delete settings once and returns nothing when TestVoicePath is absent.
 * Otherwise it converts each non-hidden subfolder to test voice folder info and drops null
 * conversions. It then keeps folders older than the current year when there are no settings, or
 * older than DeleteOlder and not on IgnoreList when there are.
 */
namespace Evvetia.Voice.Client.Core.Core.Maintenance
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Evvetia.FileManager;
    using Evvetia.Voice.Datasource;

    public class DeletableTestVoiceRepository : DeletableObjectBase<DeleteFileSettings>
    {
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;

        public DeletableTestVoiceRepository(IEnvironmentSpecialFolder environmentSpecialFolder)
        {
            _environmentSpecialFolder = environmentSpecialFolder;
        }

        public override IEnumerable<IDeletable> Load()
        {
            var settings = LoadDeleteSettings();

            // A missing TestVoicePath yields an empty sequence instead of letting
            // Directory.GetDirectories throw.
            if (!Directory.Exists(_environmentSpecialFolder.TestVoicePath))
            {
                return Enumerable.Empty<IDeletable>();
            }

            return
               Directory.GetDirectories(_environmentSpecialFolder.TestVoicePath)
                   .Select(s => new DirectoryInfo(s))
                   .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden))
                   .Select(d => d.ToTestVoiceFolderInfo())
                   .Where(x => x != null)
                   .Where(e =>
                          {
                              if (settings == null && e.Date.Year < DateTime.Now.Year)
                              {
                                  return true;
                              }
                              if (settings != null)
                              {
                                  // An ignored date wins over DeleteOlder: a folder whose Date
                                  // equals an IgnoreList entry is kept even when it is older than
                                  // DeleteOlder.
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
