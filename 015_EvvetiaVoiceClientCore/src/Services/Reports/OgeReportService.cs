/*
 * Report service variant that requires four answers for every subject code.
 */
namespace Evvetia.Voice.Client.Core.Services.Reports
{
    public class OgeReportService : ReportService
    {
        protected override int GetRequiredAnswersCount(int subjectCode)
        {
            return 4;
        }
    }
}
