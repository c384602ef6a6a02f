/*
 * Grid context menu: Init binds it to a DataGridView, and its events pass the affected row
 * location.
 */
namespace Evvetia.Common.MVP
{
    using System;
    using System.Windows.Forms;

    public interface IContextMenuStrip
    {
        void Init(DataGridView grid);
        event Action<RowLocation> OnDeleteRow;
        event Action<RowLocation> OnShowCertificate;
    }
}
