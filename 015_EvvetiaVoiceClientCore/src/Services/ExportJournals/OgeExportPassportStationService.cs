/*
 * Builds a PDF station passport and, optionally, an XML copy of the same passport data.
 * CreateDocument opens a PdfTextWriter on the target file and writes the header and twelve
 * numbered fields from PassportData and ExamInfo. It then awaits FillComputerInfo on the same
 * writer, adds the specialist's conclusion, calls the overridable FillPackageInfo hook, and ends
 * with a signature table and a timestamp. The writer is disposed before the optional XML copy is
 * written next to the PDF. Subclasses change the output through Header, WritePassportXmlVersion
 * and FillPackageInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using iTextSharp.text;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using Evvetia.Print.PdfHelper;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    public class OgeExportPassportStationService : ExportPassportStationService
    {
        /// <summary>
        /// False here, so the XML copy is written only by a subclass that overrides this to return
        /// true.
        /// </summary>
        protected virtual bool WritePassportXmlVersion => false;

        protected override string Header => "Паспорт станции записи ответов (ГИА-9)";

        public OgeExportPassportStationService(IVersionConfiguration versionConfiguration,
            IBSerializer serializer, ILogger logger, IWmiService wmiService, IComputerRequirements computerRequirements) 
            : base(versionConfiguration, serializer, logger, wmiService, computerRequirements)
        {
        }

        /// <summary>
        /// Writes the whole passport into fileName in one pass; the order of the calls below is the
        /// order of the content in the PDF. Any exception is rethrown after the writer has been
        /// disposed.
        /// </summary>
        protected override async Task CreateDocument(string fileName, PassportData passportData, ExamInfo ei)
        {
            // Declared outside the try so the catch block can still dispose a writer that was
            // opened before the failure.
            PdfTextWriter writer = null;
            try
            {
                writer = new PdfTextWriter(FontName.Arialuni, fileName);
                writer.AddText($"{Header}\n№ {passportData.Number}", 14, FontType.Bold, 1);
                writer.AddElement(new Paragraph
                {
                    new Phrase("1. Код и наименование субъекта Российской Федерации: ", writer.GetFont(10)),
                    new Phrase(passportData.RegionName, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("2. Код ППЭ: ", writer.GetFont(10)),
                    new Phrase(passportData.StationCode.ToString("0000"), writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("3. Аудитория: ", writer.GetFont(10)),
                    new Phrase(ei.AuditoriumInfo.IsReserve ? "Резерв" : ei.AuditoriumInfo.AuditoriumCode.ToString("0000"), 
                        writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("4. Номер компьютера: ", writer.GetFont(10)),
                    new Phrase(ei.AuditoriumInfo.PositionNumber.ToString("000"), writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("5. Тип установки: ", writer.GetFont(10)),
                    new Phrase(passportData.IsOvz ? "Версия для участников с ОВЗ (стандартные настройки)" : "Стандартная", 
                        writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("6. Инвентарный номер: ", writer.GetFont(10)),
                    new Phrase(!string.IsNullOrEmpty(passportData.InvenraryNumber) ? passportData.InvenraryNumber : "Не указан", 
                        writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("7. Отображение тестового КИМ: ", writer.GetFont(10)),
                    new Phrase(passportData.StrQualityDisplay, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("8. Качество звучания голоса диктора: ", writer.GetFont(10)),
                    new Phrase(passportData.StrQualitySpeak, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("9. Наличие фоновых шумов в ответе: ", writer.GetFont(10)),
                    new Phrase(passportData.StrNoise, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("10. Наличие прерываний в ответе: ", writer.GetFont(10)),
                    new Phrase(passportData.StrInterop, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("11. Громкость записи ответа: ", writer.GetFont(10)),
                    new Phrase(passportData.StrVolume, writer.GetFont(10, FontType.Italic))
                });
                writer.AddElement(new Paragraph
                {
                    new Phrase("12. Соответствие техническим требованиям: ", writer.GetFont(10)),
                    new Phrase(passportData.TechnicalAllow, writer.GetFont(10, FontType.Italic))
                });
                writer.NEWLINE();
                writer.NEWLINE();
                // Computer details are written after the twelve fields and before the conclusion
                // caption, so this awaited call fixes their place in the PDF.
                await FillComputerInfo(writer);

                string strStationResultCaption = "Заключение технического специалиста о возможности " +
                    $"использования рабочей станции для проведения основного государственного экзамена по устным иностранным языкам";
                writer.AddText(strStationResultCaption, 11, FontType.Bold, 0);
                writer.AddText(passportData.StrResult, 11, 20, FontType.Bold, 0);
                
                // Hook for exam package details; it writes nothing in this class, and subclasses
                // may add lines here.
                FillPackageInfo(ei, writer);

                writer.NEWLINE();
                writer.NEWLINE();
                
                // Twelve cells filled row by row into the three-column table below, which gives
                // four rows. Each signer gets a row with the role and two slash cells, then a
                // small caption row with an empty 200-wide cell, "ФИО" and "Подпись".
                var sign = new List<PdfTableWriter>
                {
                    new PdfTableWriter { Content = "Руководитель образовательной организации", Aligment = Aligment.LEFT, FontSize = 11, NoWrap = true },
                    new PdfTableWriter { Content = "/", Aligment = Aligment.RIGHT, FontSize = 11 },
                    new PdfTableWriter { Content = "/", Aligment = Aligment.RIGHT, FontSize = 11 },
                    new PdfTableWriter { Content = "", FontSize = 6, Width = 200 },
                    new PdfTableWriter { Content = "ФИО", Aligment = Aligment.LEFT, FontSize = 6 },
                    new PdfTableWriter { Content = "Подпись", Aligment = Aligment.CENTER, FontSize = 6 },

                    new PdfTableWriter { Content = "Технический специалист", Aligment = Aligment.LEFT, FontSize = 11, Width = 200, NoWrap = true },
                    new PdfTableWriter { Content = "/", Aligment = Aligment.RIGHT, FontSize = 11 },
                    new PdfTableWriter { Content = "/", Aligment = Aligment.RIGHT, FontSize = 11 },
                    new PdfTableWriter { Content = "", FontSize = 6, Width = 200 },
                    new PdfTableWriter { Content = "ФИО", Aligment = Aligment.LEFT, FontSize = 6 },
                    new PdfTableWriter { Content = "Подпись", Aligment = Aligment.CENTER, FontSize = 6 },
                };
                // Relative column widths 600:70:70 give the first column most of the width for the
                // role titles.
                writer.AddTable(new float[] { 600, 70, 70 }, sign, 11, FontType.Plain);
                // Stamped with the local time when the document is built, formatted as
                // day.month.year hours:minutes.
                writer.AddText($"Дата: {DateTime.Now.ToString("dd.MM.yyyy HH:mm")}", 11, 20, FontType.Italic, 0);
                // The PDF is closed here, before the XML step, so a failure while writing the XML
                // does not leave the PDF writer open.
                writer.Dispose();

                if (WritePassportXmlVersion)
                {
                    WritePassportAsXml(fileName, passportData);
                }
            }
            catch (Exception e)
            {
                // Null-conditional because the PdfTextWriter constructor itself may be the call
                // that threw.
                writer?.Dispose();
                throw e;
            }
        }

        /// <summary>
        /// Serializes passportData and saves it next to the PDF under the same name with an .xml
        /// extension, so "passport.pdf" becomes "passport.xml".
        /// </summary>
        private void WritePassportAsXml(string fileName, PassportData passportData)
        {
            var data = XSerializer.Serialize(passportData);
            using (var stream = new FileStream(Path.ChangeExtension(fileName, ".xml"), FileMode.OpenOrCreate))
            {
                // OpenOrCreate keeps an existing file's bytes. Without truncation, a shorter new
                // payload would leave the tail of an older XML behind it.
                stream.SetLength(0);
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Left empty so this variant's passport has no package section.
        /// </summary>
        protected override void FillPackageInfo(ExamInfo ei, PdfTextWriter writer)
        {
        }
    }
}
