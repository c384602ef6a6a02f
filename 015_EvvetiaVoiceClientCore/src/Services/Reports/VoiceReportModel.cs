/*
 * Empty model class, with no members, that ReportService.GenerateReport accepts.
 */
namespace Evvetia.Voice.Client.Core.Services.Reports
{
	public class VoiceReportModel
	{
		public VoiceReportModel()
		{
		}
	}
}
