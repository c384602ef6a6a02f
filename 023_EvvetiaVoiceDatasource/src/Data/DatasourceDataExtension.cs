/*
 * Looks up names and packages in the IVoiceDatasourceService resolved from AutofacBuilder on each
 * call. The name lookups return an empty string when no record matches. GetActivePackage picks,
 * among an exam's packages without a delete date, the one with the latest LoadDateTime, or null if
 * none.
 */
using System;
using System.Linq;
using Evvetia.Common.AutofacImpl;

namespace Evvetia.Voice.Datasource.Data
{
    /// <summary>
    /// Names from the schedule in the store
    /// </summary>
    public static class DatasourceDataExtension
    {
        public static string GetSubjectName(this int subjectCode) =>
            AutofacBuilder.Get<IVoiceDatasourceService>().Get<Subject>(x => x.SubjectCode == subjectCode)?.SubjectName ?? string.Empty;

        public static string GetRegionName(this int regionCode) =>
            AutofacBuilder.Get<IVoiceDatasourceService>().Get<Region>(x => x.RegionCode == regionCode)?.RegionName ?? string.Empty;

        /// <summary>
        /// Пакет экзамена, который не удален
        /// </summary>
        public static ReservePackage GetActivePackage(this Guid examKey) =>
            AutofacBuilder.Get<IVoiceDatasourceService>().GetAll<ReservePackage>(p => p.ExamKey == examKey && !p.DeleteDateTime.HasValue)
                .OrderByDescending(p => p.LoadDateTime).FirstOrDefault();
    }
}
