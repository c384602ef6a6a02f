using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    ///     Статусы передачи данных
    /// </summary>
    public enum UploadedDataStatus
    {
        /// <summary>
        ///     Передан
        /// </summary>
        [Description("Передан")]
        Uploaded = 1,

        /// <summary>
        ///     Ожидает обработки
        /// </summary>
        [Description("Ожидает обработки")]
        Wait = 2,

        /// <summary>
        ///     Ошибка передачи
        /// </summary>
        [Description("Ошибка при передаче")]
        Error = 3
    }
}
