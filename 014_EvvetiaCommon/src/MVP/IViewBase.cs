/*
 * Minimal view contract: load, dispose and close-tab notifications.
 */
namespace Evvetia.Common.MVP
{
    using System;

    public interface IViewBase
    {
        event EventHandler Load;
        event EventHandler Disposed;
        event EventHandler CloseTab;
    }
}
