/*
 * Finds files in RootDirectory whose names start with NameMask and whose parsed version is lower
 * than CurrentVersion. Versions listed in the settings' IgnoreVerList are skipped. Only the top
 * directory is searched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.FileManager
{
    public class DeletableDbVerRepository : DeletableObjectBase<DeleteFileSettings>
    {
        public string CurrentVersion { get; set; }

        public virtual string NameMask { get; } = "*_DB_";

        public override IEnumerable<IDeletable> Load()
        {
            var settings = LoadDeleteSettings();
            // CurrentVersion must be set, because Regex.Match throws on a null string.
            var currentVer = Version.Parse(CurrentVersion);

            var verIgnoreList = GetIgnoreVersionList(settings);
            // A missing RootDirectory makes GetFiles throw. Example: with current "5.10" (510), a
            // file "x_DB_5.02" (502) is kept unless "5.02" is ignored. A file name with no version
            // parses to 0, so it is kept whenever the current Val is above 0.
            var versions = new DirectoryInfo(RootDirectory).GetFiles(NameMask + "*")
                .Select(db => new DbVerFileInfo()
                {
                    Name = db.Name,
                    FullName = db.FullName,
                    Size = new FileInfo(db.FullName).Length,
                    Version = Version.Parse(db.Name),
                })
                .Where(f => f.Version.Val < currentVer.Val &&
                    (!verIgnoreList.Any() || verIgnoreList.All(v => v.Val != f.Version.Val)))
                .ToList();

            return versions;
        }

        /// <summary>
        /// Null settings, or a null or empty IgnoreVerList, give an empty list. Each entry is
        /// parsed like a file name, so an entry with no version yields Val 0 and then excludes
        /// every unversioned file.
        /// </summary>
        public virtual List<Version> GetIgnoreVersionList(DeleteFileSettings settings)
        {
            var ignoreList = new List<Version>();
            if (settings != null && settings.IgnoreVerList != null && settings.IgnoreVerList.Any())
            {
                ignoreList.AddRange(settings.IgnoreVerList.Select(i => Version.Parse(i)));
            }

            return ignoreList;
        }
    }
}
