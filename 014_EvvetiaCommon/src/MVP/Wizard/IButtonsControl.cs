/*
 * Wizard button bar: marks next as complete, disables buttons, relabels next.
 */
namespace Evvetia.Common.MVP.Wizard
{
    public interface IButtonsControl
    {
        void VisaulNextComplete(bool completed);
        void DisableButtons(bool disable);
        void SetNextButtonText(string text);
    }
}
