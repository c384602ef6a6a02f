/*
 * Where the EVVETIA comes from; None is value 0, so a default field means no source is chosen.
 */
using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
	public enum EvvetiaSourceType
	{
		[Description("Не выбрано")]
		None,
		[Description("CD-ROM")]
		CdRom,
		[Description("AppData")]
		AppData
	}
}
