/*
 * Two display forms for a requirements check control: Button (0) or Link (1).
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public enum CheckRequirementsControlState
    {
        Button,
        Link
    }
}
