/*
 * Extension helpers for reports: a fixed-pattern file name built from a report's key fields, and a
 * copy of any IPassport into the serializable Passport class.
 */
using Evvetia.ProtocolEntities.Interfaces;
using Evvetia.ProtocolEntities.Items;

namespace Evvetia.ProtocolEntities.Extensions
{
    /// <summary>
    /// GetReportName zero-pads each code, so RegionCode 7 gives 07, StationCode 42 gives 0042 and
    /// PositionNumber 3 gives 003, while longer values print in full; ConvertToPassport copies
    /// property by property and throws NullReferenceException on a null passport.
    /// </summary>
    public static class ReportExtensions
    {
        /// <summary>
        /// Имя файла отчета: вид, регион, ППЭ, дата, предмет, аудитория и место
        /// </summary>
        public static string GetReportName(this BaseReport report) =>
            $"{report.ReportTypes}_{report.RegionCode:00}_{report.StationCode:0000}_{report.ExamDate:yyyyMMdd}_{report.SubjectCode:00}_{report.AuditoryCode:0000}_{report.PositionNumber:000}.dat";

        /// <summary>
        /// Паспорт станции для акта
        /// </summary>
        public static Passport ConvertToPassport(this IPassport passport) => new Passport
        {
            Number = passport.Number,
            Region = passport.Region,
            StationCode = passport.StationCode,
            QualityDisplay = passport.QualityDisplay,
            QualityMelody = passport.QualityMelody,
            QualitySpeak = passport.QualitySpeak,
            Noise = passport.Noise,
            Interop = passport.Interop,
            Volume = passport.Volume,
            Result = passport.Result,
            InvenraryNumber = passport.InvenraryNumber,
            BackGroundMylody = passport.BackGroundMylody,
            ComputerInfo = passport.ComputerInfo
        };
    }
}
