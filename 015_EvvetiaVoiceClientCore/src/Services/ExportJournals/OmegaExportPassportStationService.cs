/*
 * Passport variant with its own header that adds a package line to the PDF. The line is added only
 * when Events.IsInternet() reports a connection and the exam has a package file name. The rest of
 * the layout comes from OgeExportPassportStationService, and no XML copy is written.
 */
using System.IO;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using Evvetia.Print.PdfHelper;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    public class OmegaExportPassportStationService : OgeExportPassportStationService
    {
        protected override string Header => "Паспорт станции записи ответов ОГЭ";

        protected override bool WritePassportXmlVersion => false;

        public OmegaExportPassportStationService(IVersionConfiguration versionConfiguration,
            IBSerializer serializer, ILogger logger, IWmiService wmiService, IComputerRequirements computerRequirements) 
            : base(versionConfiguration, serializer, logger, wmiService, computerRequirements)
        {
        }

        protected override void FillPackageInfo(ExamInfo ei, PdfTextWriter writer)
        {
            // Both conditions must hold; with no connection or an empty file name, the package
            // section stays empty.
            if (Events.IsInternet() && !string.IsNullOrEmpty(ei.EvvetiaPackageFileName))
            {
                writer.AddText("КИМ успешно загружен:", 11, FontType.Plain, 0);
                // Only the file name is printed, so a path like "C:\kim\pack.zip" shows as
                // "pack.zip".
                writer.AddText($"{Path.GetFileName(ei.EvvetiaPackageFileName)}", 10, 20, FontType.Italic, 0);
            }
        }
    }
}
