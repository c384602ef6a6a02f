/*
 * Extension methods linking an ExamInfo to its reserve package record kept through Events. They
 * look the record up by the exam key, replace it with a newly loaded file, and open the package
 * file only when its metadata matches the exam.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Core.Extensions
{
    public static class ExamInfoExtension
    {
        public static ReservePackage GetReservePackage(this ExamInfo exam)
        {
            return exam.Key.GetActivePackage();
        }

        /// <summary>
        /// A null exam is ignored. Otherwise any record currently found for the exam key is removed
        /// before the new one is saved, so the new file replaces it.
        /// </summary>
        public static void AddPackageInfo(this ExamInfo exam, string fullPackageName, PackageMetadata metadata)
        {
            if (exam == null)
                return;

            var item = new ReservePackage
            {
                LoadDateTime = DateTime.Now,
                ExamKey = exam.Key,
                FullFileName = fullPackageName,
                Region = metadata.RegionCode,
                ExamDate = metadata.ExamDate,
                Subject = metadata.SubjectCode,
            };

            var find = GetReservePackage(exam);
            if (find != null)
            {
                Events.RemovePackage(find);
            }
            Events.SavePackage(item);
        }

        /// <summary>
        /// Every failed step returns null and leaves packageInfo null: no exam, no symmetric key
        /// container, no record, no metadata, or a metadata mismatch.
        /// </summary>
        public static IEnumerable<PackageEvvetia> GetPackage(this ExamInfo exam, out ReservePackage packageInfo)
        {
            packageInfo = null;
            if (exam == null)
                return null;

            var container = Events.GetSymmetricKeyContainer();
            if (container == null)
                return null;

            var package = exam.GetReservePackage();
            if (package == null)
                return null;

            // A record whose file is gone is deleted, so later lookups stop returning it.
            if (!File.Exists(package.FullFileName))
            {
                Events.RemovePackage(package);
                return null;
            }

            using (var creator = new PackageCreator(package.FullFileName, FileMode.Open, FileAccess.Read))
            {
                var packageMetadata = creator.ReadMetadataPackage();
                if (packageMetadata == null)
                {
                    return null;
                }
                // Dates are compared by day only, so time parts are ignored. Region and subject
                // must also match; otherwise the file is closed and null is returned.
                if (packageMetadata.ExamDate.Date == exam.ExamDateDate.Date &&
                    packageMetadata.RegionCode == exam.AuditoriumInfo.RegionCode &&
                    packageMetadata.SubjectCode == exam.SubjectCode.SubjectCode)
                {
                    packageInfo = package;
                    return creator.ReadEvvetiaPackage().PackageEvvetia;
                }
            }

            return null;
        }
    }
}
