using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    /// <summary>
    /// The Description strings are displayed. None and BrokenError share the same summary but have
    /// different descriptions.
    /// </summary>
    public enum ProtokolState
    {
        /// <summary>
        /// Проверка успешно завершена
        /// </summary>
        [Description("Успешно")]
        Success=0,

        /// <summary>
        /// Не совпадает хеш файла, но можно играть
        /// </summary>
        [Description("Хеш-header не совпал")]
        Warning=1,

        /// <summary>
        /// Не совпадает хеш файла, играть нельзя
        /// </summary>
        [Description("Хеш-audio не совпал")]
        Error=2,

        /// <summary>
        /// Файл для проверки не найден.
        /// </summary>
        [Description("Хеш-файл не найден")]
        None = 3,

        /// <summary>
        /// Файл для проверки не найден.
        /// </summary>
        [Description("Файл не найден")]
        BrokenError=4
    }
}
