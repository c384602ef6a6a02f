/*
 * Presenter that exposes its view both as a WinForms control and as an interface.
 */
namespace Evvetia.Common.MVP
{
    using System.Windows.Forms;

    public interface IPresenter
    {
        Control ViewControl { get;}
        IViewBase ViewInterface { get; }
    }
}
