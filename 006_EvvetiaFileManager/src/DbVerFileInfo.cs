/*
 * Describes a database-version file offered for deletion, and pulls a comparable number out of a
 * version string. Version.Parse keeps the text in Name and sets Val from the first match of one to
 * three digits, a dot and two digits.
 */
using System;
using System.IO;

namespace Evvetia.FileManager
{
    public class DbVerFileInfo : IDeletable
    {
        public DbVerFileInfo() => ObjectType = "*_DB_";

        public string Name { get; set; }
        public string FullName { get; set; }
        public string ObjectType { get; private set; }
        public long Size { get; set; }
        public Version Version { get; set; }

        public void Delete() => File.Delete(FullName);
    }

    public class Version
    {
        public string Name { get; set; }
        public int Val { get; set; }

        public static Version Parse(string version)
        {
            var ver = new Version()
            {
                Name = version,
                Val = 0
            };

            // The dot is dropped, so "5.10" gives 510 and "12.00" gives 1200. Text without a match
            // keeps Val 0, which ranks below every real version.
            var regex = new System.Text.RegularExpressions.Regex(@"\d{1,3}\.\d{2}");
            var m = regex.Match(version);
            if (m.Success)
            {
                ver.Val = Convert.ToInt32(m.Value.Replace(".", ""));
            }

            return ver;
        }
    }
}
