/*
 * Gives a PDF page container and viewer a settable background color.
 */
using System.Drawing;

namespace Evvetia.PdfViewer
{
    public	interface IPdfPageContainer
    {
        Color PdfBackColor { get; set; }
    }

    public interface IPdfViewer
    {
        Color BackColor { get; set; }
    }
}
