namespace Evvetia.Voice.Client.Core.Wizard.Enum
{
	/// <summary>
	/// Wizard kind. RecordState and DemoEvvetiaShow carry the fixed values 103 and 104, while the first
	/// three members count from 0 to 2.
	/// </summary>
	public enum WizardType
	{
		None,
		TechSpec,
		Organizator,
        RecordState = 103,
        DemoEvvetiaShow = 104

    }
}
