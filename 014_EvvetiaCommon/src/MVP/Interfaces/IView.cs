/*
 * Base view: its WinForms control, icon setters with or without an explicit icon, and load, close,
 * back and summary-update events.
 */
namespace Evvetia.Common.MVP.Interfaces
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public interface IView
    {
        Control Control { get; }
        void SetIcon();

        void SetIcon(Icon icon);

        event EventHandler Load;
        event Action Close;
        event Action OnBack;
        event Action<string> OnUpdateSummary;
    }
}
