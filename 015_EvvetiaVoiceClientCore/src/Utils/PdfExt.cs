namespace Evvetia.Voice.Client.Core.Utils
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    public static class PdfExt
    {

        /// <summary>
        /// Bottom padding of 5 keeps cell text off the border below. The default of bottom
        /// alignment lines up header rows that have different heights.
        /// </summary>
        public static PdfPCell SetDefaultStyle(this PdfPCell cell, int rowSpan = 1, int hAlign = Element.ALIGN_CENTER, int vAlign = Element.ALIGN_BOTTOM)
        {
            cell.PaddingBottom = 5f;
            cell.HorizontalAlignment = hAlign;
            cell.VerticalAlignment = vAlign;
            cell.Rowspan = rowSpan;
            return cell;
        }

        public static PdfPCell SetCenterTopStyle(this PdfPCell cell)
        {
            cell.PaddingBottom = 5f;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_TOP;
            return cell;
        }
    
        /// <summary>
        /// iTextSharp 4.1.6 (the LGPL port) cannot bind a range of rows to one page; the nearest it
        /// offers is moving a row that does not fit whole to the next page.
        /// </summary>
        public static void KeepRowsTogether(this PdfPTable table, int start, int end)
        {
            table.SplitLate = true;
        }
    }
}
