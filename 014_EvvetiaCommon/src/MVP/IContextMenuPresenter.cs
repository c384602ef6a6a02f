/*
 * Presenter that also exposes a settable context menu for a grid.
 */
namespace Evvetia.Common.MVP
{
    public interface IContextMenuPresenter:IPresenter
    {
        IContextMenuStrip GrigContextMenu { get; set; }
    }
}
