/*
 * Asynchronously exports station passport data for an exam under a base folder, and returns the
 * passport name.
 */
using System.Threading.Tasks;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    public interface IExportPassportStation
    {
        Task Export(PassportData passportData, ExamInfo examInfo, string baseFolder);

        string PassportName(ExamInfo examInfo);
    }
}
