/*
 * Zoom choices whose numeric order ZoomMode converts into Foxit zoom.
 */
namespace PdfZoom
{
	public enum ZoomViewer
	{
		FitPage,
		FitWidth,
		FitHeight,
		ActualSize,
		ZoomPercent
	}
}
