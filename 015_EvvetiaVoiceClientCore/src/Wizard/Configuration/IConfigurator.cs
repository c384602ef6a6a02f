
/*
 * Exposes the CD-ROM configuration, the application step and the exam stage, which can be set.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
	public interface IConfigurator
	{
		CdRomConfiguration CdRom { get; }

		ApplicationStep AppStep { get; }

		ProcessExam StageExam { get; set; }
	}
}
