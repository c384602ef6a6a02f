/*
 * Builds a station passport for an exam workstation in two forms: a PDF document and a serialized
 * act file. Export calls CreateDocument first and CreateAct second, so a failure while building
 * the PDF leaves no act. CreateDocument writes the numbered passport items, then a hardware table
 * from FillComputerInfo, then the conclusion, the optional package lines from FillPackageInfo, and
 * the signature block. CreateAct collects the same passport data with certificate, package and
 * hardware details into an ActVoiceReport and saves it. Computer information is queried once for
 * each output. The PDF file name is built by CreateNameFile and PassportName.
 */
using Autofac;
using CommonServiceLocator;
using Files.Core;
using iTextSharp.text;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.WMI;
using Evvetia.Print.PdfHelper;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Extensions;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Exam;
using Evvetia.Voice.Datasource.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    /// <summary>
	/// Сервис формирования паспорта станции записи ответов
	/// </summary>
	[SuppressMessage("Usage", "CC0022:Should dispose object", Justification = "<Ожидание>")]
    public class ExportPassportStationService : ExportJournalsBaseService, IExportPassportStation
    {
        /// <summary>
        /// Collaborators injected through the constructor; VersionConfiguration is also handed to
        /// the base class, and CreateNameFile reads its ConfigurationName.
        /// </summary>
        protected readonly IVersionConfiguration VersionConfiguration;
        protected readonly IBSerializer Serializer;
        protected readonly ILogger Logger;
        protected readonly IWmiService WmiService;
        protected readonly IComputerRequirements ComputerRequirements;

        /// <summary>
        /// Title shown on the first PDF line, followed by a line with the passport number; virtual
        /// so a subclass can replace the title text.
        /// </summary>
        protected virtual string Header => "Паспорт станции записи ответов";

        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="versionConfiguration"></param>
		/// <param name="serializer"></param>
		/// <param name="logger"></param>
		/// <param name="wmiService"></param>
		/// <param name="computerRequirements"></param>
		public ExportPassportStationService(
            IVersionConfiguration versionConfiguration,
            IBSerializer serializer,
            ILogger logger,
            IWmiService wmiService,
            IComputerRequirements computerRequirements) : base(versionConfiguration)
        {
            // The constructor only stores the dependencies and does no other work.
            VersionConfiguration = versionConfiguration;
            Serializer = serializer;
            Logger = logger;
            WmiService = wmiService;
            ComputerRequirements = computerRequirements;
        }

        /// <summary>
        /// Сохранить журнал
        /// </summary>
        /// <param name="passportData"></param>
        /// <param name="examInfo"></param>
        /// <param name="baseFolder"></param>
        /// <returns></returns>
        public async Task Export(PassportData passportData, ExamInfo examInfo, string baseFolder)
        {
            // The PDF path and the act folder both come from base-class helpers given the same
            // baseFolder and examInfo.
            var fileName = CreateFullFilePath(baseFolder, examInfo);
            // Awaited before the act is built, so an exception here propagates and CreateAct never
            // runs.
            await CreateDocument(fileName, passportData, examInfo);

            var folder = CreateFolderPath(baseFolder, examInfo);
            // Errors while saving the act are logged inside CreateAct rather than thrown, but
            // errors raised before the save, such as the hardware query, still reach the caller.
            await CreateAct(folder, passportData, examInfo);
        }

        /// <summary>
        /// Writes items 1–14 in fixed order, then the hardware table, the conclusion, the package
        /// info and the signature table, and stamps the time of generation at the end.
        /// </summary>
        protected virtual async Task CreateDocument(string fileName, PassportData passportData,
            ExamInfo ei)
        {
            // Declared outside the try so the catch can dispose a writer that was already created.
            PdfTextWriter writer = null;
            try
            {
                // Each value phrase below uses writer.GetFont(10) with the default style, and each
                // label uses the explicit NORMAL style, so values and labels can differ in style.
                writer = new PdfTextWriter(
                    FontName.ARIAL,
                    fileName
                );
                // Заголовок
                writer.AddText($"{Header}\n№ {passportData.Number}", 14, FontType.BOLD, 1);
                // Codes below are zero-padded: StationCode 42 prints as "0042", and PositionNumber
                // 7 prints as "007". For a reserve auditorium, the word "Резерв" replaces the
                // auditorium code.
                writer.NEWLINE();
                // Регион
                writer.AddElement(new Paragraph
                    {
                    new Phrase("1. Код и наименование субъекта Российской Федерации: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase(passportData.RegionName, writer.GetFont(10))
                        }
                    );
                // Станция
                writer.AddElement(new Paragraph
                    {
                    new Phrase("2. Код ППЭ: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase(passportData.StationCode.ToString("0000"), writer.GetFont(10))
                        }
                );

                // Аудитория
                writer.AddElement(new Paragraph
                    {
                    new Phrase("3. Аудитория: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{(ei.AuditoriumInfo.IsReserve ? "Резерв" : ei.AuditoriumInfo.AuditoriumCode.ToString("0000"))}", writer.GetFont(10))
                    }
                );

                // Номер рабочей станции
                writer.AddElement(new Paragraph
                    {
                    new Phrase("4. Номер компьютера: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{ei.AuditoriumInfo.PositionNumber:000}", writer.GetFont(10))
                    }
                );
                // Тип установки станции
                writer.AddElement(new Paragraph
                    {
                    new Phrase("5. Тип установки: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase(passportData.IsOvz ? "Версия для участников с ОВЗ (стандартные настройки)" : "Стандартная", writer.GetFont(10))
                    }
                );

                // Инвентарный номер рабочей станции
                writer.AddElement(new Paragraph
                    {
                    new Phrase("6. Инвентарный номер: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase(!string.IsNullOrEmpty(passportData.InvenraryNumber) ? passportData.InvenraryNumber : "Не указан", writer.GetFont(10))
                    }
                );


                // Отображение тестового КИМ
                writer.AddElement(new Paragraph
                    {
                    new Phrase("7. Отображение тестового КИМ: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrQualityDisplay}", writer.GetFont(10))
                    }
                );
                // Качество звучания фоновой мелодии
                writer.AddElement(new Paragraph
                    {
                    new Phrase("8. Качество звучания фоновой мелодии: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrQualityMelody}", writer.GetFont(10))
                    }
                );

                // Качество звучанияя голоса диктора
                writer.AddElement(new Paragraph
                    {
                    new Phrase("9. Качество звучания голоса диктора: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrQualitySpeak}", writer.GetFont(10))
                    }
                );

                // Наличие фоновых шумов в ответе
                writer.AddElement(new Paragraph
                    {
                    new Phrase("10. Наличие фоновых шумов в ответе: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrNoise}", writer.GetFont(10))
                    }
                );

                // Наличие прерываний в ответе
                writer.AddElement(new Paragraph
                    {
                    new Phrase("11. Наличие прерываний в ответе: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrInterop}", writer.GetFont(10))
                    }
                );

                // Громкость записи ответа 
                writer.AddElement(new Paragraph
                    {
                    new Phrase("12. Громкость записи ответа: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrVolume}", writer.GetFont(10))
                    }
                );
                // Влияние фоновой мелодии на качество записи
                writer.AddElement(new Paragraph
                    {
                    new Phrase("13. Влияние фоновой мелодии на качество записи: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase($"{passportData.StrBackGroundMylody}", writer.GetFont(10))
                    }
                );

                // Соответствие техническим требованиям
                writer.AddElement(new Paragraph
                    {
                    new Phrase("14. Соответствие техническим требованиям: ", writer.GetFont(10, FontType.NORMAL)),
                    new Phrase(passportData.TechnicalAllow, writer.GetFont(10))
                    }
                );

                // Two blank lines separate the numbered items from the hardware table.
                writer.NEWLINE();
                writer.NEWLINE();
                // Awaits a WMI query, so this step's time depends on the hardware lookup.
                await FillComputerInfo(writer);


                var strTitle = $"Заключение технического специалиста о возможности использования рабочей станции для проведения единого государственного экзамена по устным иностранным языкам";
                writer.AddText(strTitle, 11, FontType.BOLD, 0);
                // The result text uses the same size and bold style as the title, through the
                // AddText overload with the extra numeric argument that the package and date lines
                // also use.
                writer.AddText(passportData.StrResult, 11, 20, FontType.BOLD, 0);
                // Writes nothing unless the package conditions in FillPackageInfo hold.
                FillPackageInfo(ei, writer);

                writer.NEWLINE();
                writer.NEWLINE();

                // Eight cells are laid into the two-column table below, giving four rows. Each
                // signer gets a row with a label and a signature line, then a row with an empty
                // cell and the small captions under that line.
                var cells = new List<PdfTableWriter>
                {
                    new PdfTableWriter
                    {
                        Content = "Руководитель образовательной организации",
                        Aligment = Aligment.LEFT,
                        FontSize = 11,
                        NoWrap = true
                    },
                    new PdfTableWriter
                    {
                        Content = "____________________/____________________/",
                        Aligment = Aligment.RIGHT,
                        FontSize = 11
                    },
                    new PdfTableWriter
                    {
                        Content = "",
                        FontSize = 6,
                        Width = 200,
                        NoWrap = true
                    },
                    new PdfTableWriter
                    {
                        Content = "(подпись)                                                             (ФИО)",
                        Aligment = Aligment.RIGHT,
                        FontSize = 6
                    },
                    new PdfTableWriter
                    {
                        Content = "Технический специалист",
                        Aligment = Aligment.LEFT,
                        FontSize = 11,
                        Width = 200,
                        NoWrap = true
                    },
                    new PdfTableWriter
                    {
                        Content = "____________________/____________________/",
                        Aligment = Aligment.RIGHT,
                        FontSize = 11
                    },
                    new PdfTableWriter
                    {
                        Content = "",
                        FontSize = 6,
                        Width = 200,
                        NoWrap = true
                    },
                    new PdfTableWriter
                    {
                        Content = "(подпись)                                                             (ФИО)",
                        Aligment = Aligment.RIGHT,
                        FontSize = 6
                    }
                };
                // Two equal column widths, so the label and signature columns share the row
                // evenly.
                writer.AddTable(new float[] { 400, 400 }, cells, 11, FontType.NORMAL);

                // Uses local time at generation, formatted with minutes but no seconds.
                writer.AddText($"Дата: {DateTime.Now:dd.MM.yyyy HH:mm}", 10, 20, FontType.ITALIC, 0);
                // Dispose runs here on success and in the catch on failure, so the writer is
                // released on both paths.
                writer.Dispose();
            }
            catch (Exception ex)
            {
                writer?.Dispose();
                // The writer is disposed before the exception is rethrown to Export.
                throw ex;
            }
        }

        /// <summary>
        /// Adds a three-column table that compares the actual hardware with the minimum
        /// requirements from ComputerRequirements, followed by a blank line.
        /// </summary>
        protected async Task FillComputerInfo(PdfTextWriter writer)
        {
            // Relative column widths that sum to 1.0, giving the widest share to the requirements
            // column.
            IEnumerable<float> tr = new[] { 0.2f, 0.35f, 0.45f };
            var tempTable = new CreateTable(3, tr);
            tempTable.HeaderTable("Компонент", "Xарактеристики рабочей станции", "Минимальные требования");

            // Uses the injected WmiService. CreateAct later resolves its own instance from the
            // container and queries again.
            var computerInfo = await WmiService.GetComputerInfo();

            // Each cell holds two lines, for example the processor name on one line and the core
            // count on the next.
            var procInfo = $"{computerInfo.Processor}\n Количество ядер: {computerInfo.Cores}";
            var memIfno = $"Всего: {computerInfo.Memory} МБ\n Доступно: {computerInfo.PhysicalMemoryFree} МБ";
            // Twelve strings fill four rows of three columns in order: component label, measured
            // value, requirement. Keep them in triples when adding a row.
            tempTable.AddCells(
                    "Операционная система:", computerInfo.Os, ComputerRequirements.OS,
                    "Процессор:", procInfo, ComputerRequirements.Processor,
                    "Оперативная память:", memIfno, ComputerRequirements.Memory,
                    "Экран:", $"Разрешение {computerInfo.ScreenWidth} x {computerInfo.ScreenHeight}", ComputerRequirements.Screen
                );
            writer.AddTable(tempTable);
            writer.NEWLINE();
        }


        /// <summary>
        /// Virtual hook that lists the loaded internet package.
        /// </summary>
        protected virtual void FillPackageInfo(ExamInfo ei, PdfTextWriter writer)
        {
            // The lines appear only when Events.IsInternet() reports true and a package is
            // present; otherwise the PDF has no package section.
            if (Events.IsInternet() && ei.FullPackage != null)
            {
                writer.AddText("Интернет-пакет успешно загружен:", 11, FontType.NORMAL, 0);
                writer.AddText(ei.FullPackage.FullPackageFileName, 10, 20, FontType.ITALIC, 0);
                // The package load time includes seconds, unlike the signature date line.
                writer.AddText(ei.FullPackage.Date.ToString("dd.MM.yyyy HH:mm:ss"), 10, 20, FontType.ITALIC, 0);
            }
        }


        /// <summary>
        /// Assembles an ActVoiceReport and writes it into the folder under the name from
        /// act.GetReportName().
        /// </summary>
        protected virtual async Task CreateAct(string folder, PassportData data, ExamInfo exam)
        {
            var ai = exam.AuditoriumInfo;
            // Returns the hash and passes the underlying value out; the act stores both.
            var uniqueHash = WmiUtility.GetNewUniqueHash(out var uniqueValue);
            // The certificate package is looked up by the auditorium's region code through the
            // service locator. If the lookup returns null, its hash and creation time in the act
            // stay null.
            var certPackage = ServiceLocator.Current.GetInstance<ICertificatePackageService>().GetCertPackage(ai.RegionCode);
            // When no container is selected, CertificateInfo is still created, but all three of
            // its fields are null.
            var certInfo = Events.CspContainerSelected;
            // StationVersion comes from the static configuration flag, while the PDF's
            // installation type uses passportData.IsOvz. Place holds the padded form of
            // PositionNumber, for example "007", next to the raw number.
            var act = new ActVoiceReport
            {
                CertificateInfo = new CertificateInfo
                {
                    RegNumber = certInfo?.RegNumber,
                    SerialNumber = certInfo?.SerialNumber,
                    Thumbprint = certInfo?.Thumbprint
                },
                CertificatePackageHash = certPackage?.Md5,
                CertificatePackageCreateTime = certPackage?.PackageDateTime,
                Passport = data.ConvertToPassport(),
                AuditoryCode = ai.AuditoriumCode,
                RegionCode = ai.RegionCode,
                WaveCode = exam.WaveCode,
                SubjectCode = exam.SubjectCode.SubjectCode,
                SubjectName = exam.SubjectCode.SubjectName,
                StationCode = ai.StationCode,
                Place = $"{ai.PositionNumber:000}",
                ExamDate = exam.ExamDateDate,
                AudioDevice = exam.AudioDeviceRecorder,
                SoftVersion = VersionHelper.ApplicationVersionFull(Assembly.GetEntryAssembly()),
                ComputerUniqueValue = uniqueValue,
                ComputerUniqueHash = uniqueHash,
                ComputerInfo = await AutofacBuilder.Get<IWmiService>().GetComputerInfo(),
                IsReserve = ai.IsReserve,
                PositionNumber = ai.PositionNumber,
                FullPackageFileName = exam.FullPackage?.FullPackageFileName,
                FullPackageLoadDate = exam.FullPackage?.Date,
                FullPackageFileHash = exam.FullPackage?.FileMd5Hash,
                StationVersion = Core.VersionConfiguration.VersionConfiguration.IsOvz
                        ? StationVersion.VOICE_OVZ_IP99
                        : StationVersion.VOICE,
                ExamType = ConfigurationService.ConfigurationItem.ExamType
            };
            try
            {
                // The serialized act is saved under folder combined with the act's own report
                // name.
                global::Files.Core.FileManager.SaveFile(Path.Combine(folder, act.GetReportName()), Serializer.Serialize(act));
            }
            catch (Exception ex)
            {
                // Save failures are only logged, so Export completes even when no act file is
                // written.
                Logger.Error(ex);
            }

        }

        public override string CreateNameFile(ExamInfo examInfo)
        {
            // For example, the configuration name "X" with a passport name P gives
            // "PASSPORT_VOICE_X_P.pdf". With null examInfo, the name ends in "_.pdf".
            return "PASSPORT_VOICE_" + VersionConfiguration.ConfigurationName + "_" + PassportName(examInfo) +
                   ".pdf";
        }

        /// <summary>
        /// Builds the variable part of the PDF file name from the exam and auditorium data.
        /// </summary>
        public virtual string PassportName(ExamInfo examInfo)
        {
            // Null exam info yields an empty name and skips all formatting below.
            if (examInfo == null)
            {
                return string.Empty;
            }
            // Subject code 3 with the name "English" gives "03-ENG": the code is padded to two
            // digits, and the first three letters of the name are upper-cased.
            var subjectInfo = $"{examInfo.SubjectCode.SubjectCode:00}-{examInfo.SubjectCode.SubjectName.Substring(0, 3).ToUpper()}";
            // The auditorium part is omitted when the code is 0 or 7777; otherwise code 12 gives
            // "_0012".
            var audInfo = $"{(examInfo.AuditoriumInfo.AuditoriumCode != 0 && examInfo.AuditoriumInfo.AuditoriumCode != 7777 ? $"_{examInfo.AuditoriumInfo.AuditoriumCode:0000}" : string.Empty)}";
            // A reserve auditorium appends "_Резерв" at the very end.
            var res = $"{(examInfo.AuditoriumInfo.IsReserve ? $"_Резерв" : "")}";
            // Region 5, station 123, subject part "03-ENG", auditorium 12, position 7 and no
            // reserve give "05_0123_<yyyyMMdd>_03-ENG_0012_007".
            return $"{examInfo.AuditoriumInfo.RegionCode:00}_{examInfo.AuditoriumInfo.StationCode:0000}_{examInfo.ExamDateDate:yyyyMMdd}_{subjectInfo}{audInfo}_{examInfo.AuditoriumInfo.PositionNumber:000}{res}";
        }
    }
}
