/*
 * Plain data for one zoom step: factor, direction, and the allowed minimum and maximum.
 */
namespace Evvetia.PdfViewer
{
    public class ZoomArgument
    {
        public float ZoomFactor { get; set; }

        public bool IsIncrease { get; set; }

        public float MinZoom { get; set; }

        public float MaxZoom { get; set; }
    }
}
