/*
 * Writes a PDF report for one region and PPE from the exam folders already exported to a drive.
 * Both reports find the matching folders under the drive's exam folder and read each header.xd.
 * They list each folder with its count of participants and records. The protocol adds a line with
 * the given number of answer blocks.
 */
using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace VoiceApi
{
    /// <summary>
    /// The blank and the protocol of the exams exported to a drive for a region and PPE: a table of
    /// the exported folders, their participants and records.
    /// </summary>
    internal static class Reports
    {
        public static void PrintBlank(DriveInfo drive, int region, string ppe, bool overwrite) =>
            Print(drive, region, ppe, overwrite, "Blank", "Сопроводительный бланк к носителю с ответами участников", null);

        public static void PrintProtocol(DriveInfo drive, int region, string ppe, bool overwrite, int answers) =>
            Print(drive, region, ppe, overwrite, "Protocol", "Протокол создания аудиозаписи ответов участников", answers);

        private static void Print(DriveInfo drive, int region, string ppe, bool overwrite, string kind, string title, int? answers)
        {
            var examRoot = Path.Combine(drive.RootDirectory.FullName, "exam");
            // The drive must have an exam folder, or GetDirectories throws. Folders without
            // header.xd are skipped.
            var exams = Directory.GetDirectories(examRoot, $"{region:00}-*-*-{ppe}-*-*")
                .Where(x => File.Exists(Path.Combine(x, ExamHeader.FileName)))
                .Select(x => new { Folder = Path.GetFileName(x), Header = ExamHeader.Read(x) })
                .ToList();
            // The date in the file name is the first header's Date without dots, or today's date
            // when no exam matches.
            var date = exams.Select(x => x.Header.Date.Replace(".", "")).FirstOrDefault() ?? DateTime.Now.ToString("yyyyMMdd");
            var file = Path.Combine(examRoot, $"{kind}_VOICE_EGE_{region:00}_{ppe}_{date}.pdf");
            // An existing report is kept unless overwrite is set.
            if (File.Exists(file) && !overwrite)
                return;

            // The embedded Identity-H font lets the Cyrillic titles and headings be written.
            var font = new Font(BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
                BaseFont.IDENTITY_H, BaseFont.EMBEDDED), 10);
            using (var stream = File.Create(file))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph(title, new Font(font.BaseFont, 14, Font.BOLD)) { Alignment = Element.ALIGN_CENTER });
                document.Add(new Paragraph($"Регион: {region:00}   ППЭ: {ppe}   Дата экзамена: {date}", font));
                if (answers != null)
                    document.Add(new Paragraph($"Количество блоков с ответами: {answers}", font));
                var table = new PdfPTable(3) { WidthPercentage = 100, SpacingBefore = 10 };
                foreach (var head in new[] { "Папка экзамена", "Участников", "Записей" })
                    table.AddCell(new Phrase(head, font));
                foreach (var exam in exams)
                {
                    table.AddCell(new Phrase(exam.Folder, font));
                    // Participants are distinct Evvetia values and records are all entries, so two
                    // records of one person count as one participant and two records.
                    table.AddCell(new Phrase(exam.Header.Records.Select(x => x.Evvetia).Distinct().Count().ToString(), font));
                    table.AddCell(new Phrase(exam.Header.Records.Count.ToString(), font));
                }
                document.Add(table);
                // Closing the document before the stream is disposed writes the end of the PDF.
                document.Close();
            }
        }
    }
}
