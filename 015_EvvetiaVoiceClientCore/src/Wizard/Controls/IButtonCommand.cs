/*
 * Lets a caller put a control into one ButtonState.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface IButtonCommand
    {
        void SetState(ButtonState state);
    }
}
