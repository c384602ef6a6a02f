namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    /// <summary>
    /// Result of exporting the recorded answers.
    /// </summary>
    public enum VoiceApiExport
    {
        /// <summary>Папка источник не найдена.</summary>
        DirectoryNotFound,
        /// <summary>Возникла стандартная ошибка</summary>
        OtherError,
        /// <summary>Экспорт выполнен успешно </summary>
        Done
    }
}
