/*
 * Page event handler that draws FooterText at the left and a page label with the page number at
 * the right as each page ends. Both use Font and sit at the bottom margin line.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evvetia.Voice.Client.Core.Services.Reports
{
    public class ReportFooter : PdfPageEventHelper
    {
        public Font Font { get; set; }

        public string FooterText { get; set; }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);
            AddFooterText(writer, document);
        }

        private void AddFooterText(PdfWriter writer, Document document)
        {
            var footer = new PdfPTable(new float[] { 1f }) { TotalWidth = 300f };
            var cellFooter = new PdfPCell(new Phrase(FooterText, Font)) { Border = 0, HorizontalAlignment = Element.ALIGN_LEFT };
            footer.AddCell(cellFooter);
            // WriteSelectedRows needs TotalWidth set and takes the table's top edge as y, so both
            // footers hang below document.Bottom into the margin.
            footer.WriteSelectedRows(0, -1, document.Left, document.Bottom, writer.DirectContent);

            var page = $"стр. {writer.PageNumber}";
            var pageCell = new PdfPTable(1);
            var cellPage = new PdfPCell(new Phrase(page, Font)) { Border = 0, HorizontalAlignment = Element.ALIGN_RIGHT };
            pageCell.AddCell(cellPage);
            pageCell.TotalWidth = 50f;
            // The 50-point table starts 40 points left of the right margin, so it reaches 10
            // points past it.
            pageCell.WriteSelectedRows(0, -1, document.Right - 40f, document.Bottom, writer.DirectContent);
        }

    }
}
