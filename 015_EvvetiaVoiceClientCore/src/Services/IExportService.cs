using System;
using System.IO;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.ExportEventArgs;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет методы для работы с записями
    /// </summary>
    public interface IExportService
    {
        /// <summary>
        /// Событие, возникающее при успешном окончании записи экзамена на диск
        /// </summary>
        event EventHandler<ExportCompletedEventArgs> ExportCompleted;

        /// <summary>
        /// Событие, возникающее по мере успешного прогресса записи
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Событие, возникающее при успешном окончании проверки диска
        /// </summary>
        event EventHandler<CheckStateEventArgs> CheckCompleted;

        /// <summary>
        /// Событие, возникающее по мере успешного прогресса проверки диска
        /// </summary>
        event EventHandler<CheckDiskProgressEventArgs> CheckProgressChanged;

        /// <summary>
        /// Производит экспорт ответов участника на носитель
        /// </summary>
        /// <param name="exportParams">Параметры экспорта</param>
        void Export(ExportParams exportParams);

        /// <summary>
        /// Проверка диска для экспорта.
        /// </summary>
        void CheckWorks(ExamInfo exam, DriveInfo drive);

        /// <summary>
        /// Builds the export folder path from the drive, region, point number and exam date.
        /// </summary>
        string GetExportFolderFullPath(DriveInfo drive, int region, int ppe, DateTime examDate);
    }
}
