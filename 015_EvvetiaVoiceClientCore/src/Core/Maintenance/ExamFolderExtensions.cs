/*
 * Turns directory names into ExamFolderInfo or TestVoiceFolerInfo records by matching a regular
 * expression and parsing the captured date. The result is null when either step fails. GetSize
 * gives each record its byte size by recursing through non-hidden subfolders, and it uses CanRead
 * to return zero for folders whose access rules do not grant read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace Evvetia.Voice.Client.Core.Core.Maintenance
{
    public static class ExamFolderExtensions
    {
        /// <summary>
        /// Two name forms are accepted: region_scode_acode_place_subject_date with a yyyy-MM-dd
        /// date, or region-subject-date-scode-acode-place with an eight-digit date. Place is one or
        /// two digits, a hyphen and one uppercase Latin or Cyrillic letter, for example 12-A.
        /// </summary>
        private static string ExamFolderPattern =
            @"(^(?<region>\d{2})_(?<scode>\d{4})_(?<acode>\d{4})_(?<place>\d{1,2}-[A-ZА-Я]{1})_(?<subject>\d{2})_(?<date>\d{4}-\d{2}-\d{2})$)"
                + @"|(^(?<region>\d{2})-(?<subject>\d{2})-(?<date>\d{8})-(?<scode>\d{4})-(?<acode>\d{4})-(?<place>\d{1,2}-[A-ZА-Я]{1})$)";

        // Использовать формат даты "yyyy-MM-dd" в случае старых имен
        private static readonly string[] DateTimeFormats =
            new[] {"yyyyMMdd", "yyyy-MM-dd", "dd.MM.yyyy"};

        /// <summary>
        /// Date, a two-digit code and a one- or two-digit wave, separated by hyphens; the dots in
        /// the date are regex wildcards.
        /// </summary>
        private static string TestVoiceFolderPattern =
            "^(?<date>\\d{2}.\\d{2}.\\d{4})-(?<scode>\\d{2})-(?<wave>\\d{1,2})$";

        public static ExamFolderInfo ToExamFolderInfo(this DirectoryInfo directoryInfo)
        {
            var regex = new Regex(ExamFolderPattern);
            var match = regex.Match(directoryInfo.Name);

            if (!match.Success) return null;

            // The captured text is tried against all three formats, so either folder form parses
            // with the same list.
            if (!DateTime.TryParseExact(
                match.Groups["date"].Value,
                DateTimeFormats,
                new CultureInfo("en-US"),
                DateTimeStyles.None, out var date)) return null;

            return new ExamFolderInfo
            {
                Name = directoryInfo.Name,
                FullName = directoryInfo.FullName,
                Date = date,
                Size = directoryInfo.GetSize(),
            };
        }

        public static TestVoiceFolerInfo ToTestVoiceFolderInfo(this DirectoryInfo directoryInfo)
        {
            var regex = new Regex(TestVoiceFolderPattern);
            var match = regex.Match(directoryInfo.Name);

            if (!match.Success) return null;

            if (!DateTime.TryParseExact(
                match.Groups["date"].Value,
                DateTimeFormats,
                new CultureInfo("en-US"),
                DateTimeStyles.None, out var date)) return null;

            return new TestVoiceFolerInfo()
            {
                Name = directoryInfo.Name,
                FullName = directoryInfo.FullName,
                Date = date,
                Size = directoryInfo.GetSize(),
            };
        }

        /// <summary>
        /// Размер директории
        /// </summary>
        /// <param name="directoryInfo">Информация о директории</param>
        /// <returns>Размер в байтах</returns>
        public static Int64 GetSize(this DirectoryInfo directoryInfo)
        {
            Int64 resultLength = 0;
            // A hidden folder counts as zero bytes, as does one that CanRead rejects.
            if (directoryInfo.Attributes.HasFlag(FileAttributes.Hidden)) return resultLength;

            if (!directoryInfo.CanRead()) return resultLength;

            // Files are summed in parallel, so the shared total is updated with Interlocked.Add;
            // hidden files are skipped.
            Parallel.ForEach(directoryInfo.GetFiles()
                .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)),
                file =>
                {
                    Interlocked.Add(ref resultLength, file.Length);
                });

                Parallel.ForEach(directoryInfo.GetDirectories()
                    .Where(d => !d.Attributes.HasFlag(FileAttributes.Hidden)),
                    subFolder =>
                    {
                        // Each subfolder is measured recursively, running its own parallel loops.
                        Interlocked.Add(ref resultLength, subFolder.GetSize());
                    });

            return resultLength;
        }

        /// <summary>
        /// Можно ли читать данную папку
        /// </summary>
        /// <param name="directoryInfo">Информация о директории</param>
        /// <returns>Да/нет</returns>
        public static bool CanRead(this DirectoryInfo directoryInfo)
        {
            // A rule counts only if it covers all of these rights together.
            const FileSystemRights requestedRights = FileSystemRights.ReadData | FileSystemRights.ReadAttributes
                                                                               | FileSystemRights.ListDirectory |
                                                                               FileSystemRights.Read;

            var readAllow = false;
            var readDeny = false;

            DirectorySecurity accessControlList;
            // Rules for every identity, explicit and inherited, are considered; they are not
            // matched against the current user.
            try
            {
                accessControlList = Directory.GetAccessControl(directoryInfo.FullName);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no Windows access rules; the file system's own rights answer when the files are read
                return true;
            }
            // A null access list counts as unreadable.
            if (accessControlList == null) return false;

            var accessRules = accessControlList.GetAccessRules(true, true, typeof(SecurityIdentifier));

            foreach (FileSystemAccessRule rule in accessRules)
            {
                if ((requestedRights & rule.FileSystemRights) != requestedRights)
                    continue;

                if (rule.AccessControlType == AccessControlType.Allow)
                {
                    readAllow = true;
                }
                else if (rule.AccessControlType == AccessControlType.Deny)
                {
                    readDeny = true;
                }
            }

            // Readable only when some matching Allow rule exists and no matching Deny rule does;
            // one Deny outweighs any number of Allows.
            return readAllow && !readDeny;
        }
    }
}
