/*
 * Names the two wizard buttons, so DisableButtons can target either or both.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public enum ButtonType
    {
        Next, Back
    }
}
