namespace Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText
{
    public interface IApplicationText
    {
        /// <summary>
        /// Вывод на экран о программе
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// Текст для подтверждения смены
        /// аудитории
        /// </summary>
        string AuditoriumInfoDescription { get; }

        /// <summary>
        /// Текст в окошке аудиторий
        /// </summary>
        string AuditoriumInfoText { get; }

        /// <summary>
        /// Вывод на экран "Экспорт отчетов"
        /// </summary>
        string ExportViewDescription { get; }

        /// <summary>
        /// Вывод на экран окна записи экзамена
        /// </summary>
        string RecordWriteViewInfo { get; }

        /// <summary>
        /// Вывод на экран окна ввода регистрационного номера
        /// </summary>
        string RegNumberViewTitle { get; }

        /// <summary>
        /// Вывод на экран окна ввода регистрационного номера
        /// </summary>
        string RegNumberViewActionText { get; }

        /// <summary>
        /// Текст в окошке с уровнем записи
        /// </summary>
        string VolumeLevelViewInfoText { get; }

        /// <summary>
        /// Сообщение подтверждения старта экспорта.
        /// </summary>
        string GoToExportConfirmation { get; }

        /// <summary>
        /// Сообщение подтверждения записи.
        /// </summary>
        string ExportConfirmationText { get; }
    }
}
