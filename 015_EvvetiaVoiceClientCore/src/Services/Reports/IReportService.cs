using System.Collections.Generic;
using Data.Transfer.Enities;

namespace Evvetia.Voice.Client.Core.Services.Reports
{
    /// <summary>
    /// Предоставляет свойства и методы для генерации отчёта
    /// </summary>
    public interface IReportService
    {
        /// <summary>
        /// Генерирует отчет
        /// </summary>
        /// <param name="protocolModel">Данные для генерации отчета</param>
        /// <returns>Сгенерированный отчет</returns>
        byte[] GenerateReport(VoiceReportModel protocolModel);

        /// <summary>
        /// Writes the blank for the given packages to fileName.
        /// </summary>
        void GenerateVoiceBlank(Dictionary<string, DataPackage> packageInfo, string fileName);
    }
}
