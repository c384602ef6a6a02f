/*
 * Play, Stop, Recording and Recorded, valued 0 to 3; IButtonCommand.SetState takes one of them.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
	public enum ButtonState
	{
		Play,
		Stop,
		Recording,
		Recorded
	}
}
