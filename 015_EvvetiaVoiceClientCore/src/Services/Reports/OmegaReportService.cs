/*
 * Overrides two report hooks: every subject requires four answers. In the PDF's package table,
 * each package shows its subject code once, beside one row per auditorium listing that
 * auditorium's file names, four-digit code and saved work count.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Data.Transfer.Enities;
using Evvetia.Voice.Client.Core.Utils;

namespace Evvetia.Voice.Client.Core.Services.Reports
{
    public class OmegaReportService : ReportService
    {
        protected override int GetRequiredAnswersCount(int subjectCode)
        {
            return 4;
        }

        protected override PdfPTable PackageInfo(Dictionary<string, DataPackage> packages)
        {
            PdfPTable packageInfoTable = new PdfPTable(4)
            {
                WidthPercentage = 80,
                SpacingBefore = 10f,
                SpacingAfter = 15f
            };

            // Widths are relative, so the file-name column gets 50/90 of the table's width.
            packageInfoTable.SetWidths(new int[] { 10, 50, 15, 15 });
            packageInfoTable.AddCell(new PdfPCell(new Phrase("Код предмета", _cellHeaderFont))
                .SetDefaultStyle(1, 1, 6));
            packageInfoTable.AddCell(new PdfPCell(new Phrase("Пакет", _cellHeaderFont))
                .SetDefaultStyle(1, 1, 6));
            packageInfoTable.AddCell(new PdfPCell(new Phrase("№ аудитории", _cellHeaderFont))
                .SetDefaultStyle(1, 1, 6));
            packageInfoTable.AddCell(new PdfPCell(new Phrase("Сохранено работ участников", _cellHeaderFont))
                .SetDefaultStyle(1, 1, 6));

            foreach (var package in packages)
            {
                // Only auditoriums of type VoiceAuditoryPackage are counted and shown; any others
                // in the list are skipped.
                List<VoiceAuditoryPackage> audiroiums = package.Value.Auditorium.OfType<VoiceAuditoryPackage>().ToList();

                int count = audiroiums.Count;
                // The subject cell spans as many rows as there are auditoriums, so each following
                // set of three cells fills the remaining columns of one row.
                packageInfoTable.AddCell(new PdfPCell(new Phrase($"{((DataPackageHeader)package.Value).SubjectCode}", _regularFont)) { Rowspan = count }
                    .SetCenterTopStyle());
                foreach (var auditory in audiroiums)
                {
                    // File names of package items whose AuditoryCode matches this auditorium,
                    // without their directories, one per line.
                    var str = string.Join(System.Environment.NewLine,
                                package.Value.DataPackageItem
                                .Where(i => i.AuditoryCode == ((AuditoryPackageBase)auditory).AuditoryCode)
                                .Select(i => Path.GetFileName(i.FileName)));

                    packageInfoTable.AddCell(new PdfPCell(new Phrase(str, _regularFont)) { Rowspan = 1 }
                        .SetCenterTopStyle());
                    // The 0000 format pads the code, so 12 prints as 0012.
                    packageInfoTable.AddCell(new PdfPCell(new Phrase($"{((AuditoryPackageBase)auditory).AuditoryCode:0000}", _regularFont))
                    {
                        NoWrap = true,
                        Rowspan = 1
                    }.SetDefaultStyle(1, 1, 4));

                    packageInfoTable.AddCell(new PdfPCell(new Phrase($"{auditory.WorksCount}", _regularFont))
                    {
                        NoWrap = true,
                        Rowspan = 1
                    }.SetDefaultStyle(1, 1, 4));
                }

            }

            // Five borderless empty cells follow the data; with four columns they fill one blank
            // row and start another.
            for (int i = 0; i < 5; i++)
            {
                packageInfoTable.AddCell(new PdfPCell() { Border = 0 });
            }
            return packageInfoTable;
        }
    }
}
