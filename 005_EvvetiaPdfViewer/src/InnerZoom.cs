/*
 * Maps each of the application's zoom choices one-to-one onto the viewer library's Zoom modes;
 * CreateView looks modes up here, so an unlisted mode throws.
 */
using System.Collections.Generic;
using Foxit.PDF.Viewer;

namespace Evvetia.PdfViewer
{
    internal class InnerZoom
    {
        public static readonly Dictionary<PdfZoom.ZoomViewer, Zoom> Value = new Dictionary<PdfZoom.ZoomViewer, Zoom>
        {
            { PdfZoom.ZoomViewer.ZoomPercent,  Zoom.ZoomPercent},
            { PdfZoom.ZoomViewer.ActualSize,  Zoom.ActualSize},
            { PdfZoom.ZoomViewer.FitHeight,  Zoom.FitHeight},
            { PdfZoom.ZoomViewer.FitPage,  Zoom.FitPage},
            { PdfZoom.ZoomViewer.FitWidth,  Zoom.FitWidth}
        };
    }
}
