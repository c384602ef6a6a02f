/*
 * Puts report folders under baseDirectory/ReportFolder/region_station_date and creates that folder
 * when it is missing. Subclasses supply the file name through CreateNameFile, which
 * CreateFullFilePath appends to that folder.
 */
using Files.Core.Dir;
using Evvetia.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource.Data;
using System.IO;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    public abstract class ExportJournalsBaseService
    {
        private readonly IVersionConfiguration _versionConfiguration;

        public ExportJournalsBaseService(IVersionConfiguration versionConfiguration)
        {
            _versionConfiguration = versionConfiguration;
        }

        public abstract string CreateNameFile(ExamInfo ai);

        protected string CreateFullFilePath(string baseDirectory, ExamInfo examInfo)
        {
            // The folder is made sure to exist first, and the subclass file name is then joined
            // onto it.
            return Path.Combine(CheckDirectory.CheckExistDirectory(Path.Combine(
                    baseDirectory, _versionConfiguration.ReportFolder, CreateNameFolder(examInfo)), true),
                CreateNameFile(examInfo));
        }

        protected string CreateFolderPath(string baseDirectory, ExamInfo examInfo)
        {
            return CheckDirectory.CheckExistDirectory(Path.Combine(
                baseDirectory, _versionConfiguration.ReportFolder, CreateNameFolder(examInfo)), true);
        }

        private string CreateNameFolder(ExamInfo ai)
        {
            // Region 5 and station 12 give "05_0012_" followed by the exam date as yyyyMMdd.
            return $"{ai.AuditoriumInfo.RegionCode:00}_{ai.AuditoriumInfo.StationCode:0000}_{ai.ExamDateDate:yyyyMMdd}";
        }
    }
}
