namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    /// <summary>
    /// The explicit values must stay stable if they are stored or compared.
    /// </summary>
    public enum CheckState
    {
        /// <summary>
        /// Идет процесс проверки.
        /// </summary>
        Process=0,

        /// <summary>
        /// Проверка завершена успешно
        /// </summary>
        Success=1,

        /// <summary>
        /// Проверка завершена с ошибкой
        /// </summary>
        Error=2
    }
}
