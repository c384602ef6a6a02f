/*
 * Report kinds; each Description holds the Russian display text, while the member name itself
 * begins the file name built by GetReportName, so renaming a member changes file names.
 */
using System.ComponentModel;

namespace Evvetia.ProtocolEntities.Enums
{
    /// <summary>
    /// Вид отчета станции
    /// </summary>
    public enum ReportTypes
    {
        [Description("Акт станции КЕГЭ")]
        KegeAct,

        [Description("Акт станции печати")]
        PrintAct,

        [Description("Акт станции записи ответов")]
        VoiceAct,

        [Description("Акт станции сканирования")]
        ScannerAct,

        [Description("Акт клиентской станции")]
        StationClientAct,

        [Description("Протокол станции записи ответов")]
        VoiceProtocol
    }
}
