using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Status of a full package. Zero is reserved as Error so that a default or unset value is
    /// never mistaken for a real state.
    /// </summary>
    [System.Serializable]
    public enum FullPackageStatuses
    {
        /// <summary>
        /// Description says the status must not be 0; a zero here means the value was never
        /// assigned.
        /// </summary>
        [Description("Статус не должен быть 0")]
        [EnumMember]
        Error = 0,

        /// <summary>
        ///     Подготовлен
        /// </summary>
        [Description("Подготовлен (локально)")]
        [EnumMember]
        New = 1,

        /// <summary>
        ///     Размещен
        /// </summary>
        [Description("Размещен")]
        [EnumMember]
        Available = 2,

        /// <summary>
        ///     Передача
        /// </summary>
        [Description("Передача")]
        [EnumMember]
        Downloading = 3,

        /// <summary>
        ///     В очереди
        /// </summary>
        [Description("В очереди")]
        [EnumMember]
        Stop = 4,

        /// <summary>
        ///     Передан
        /// </summary>
        [Description("Передан")]
        [EnumMember]
        Downloaded = 5,

        /// <summary>
        ///     Сохранен
        /// </summary>
        [Description("Сохранен")]
        [EnumMember]
        Saved = 6,

        /// <summary>
        ///     Экзамен прошел
        /// </summary>
        [Description("Экзамен прошел")]
        [EnumMember]
        Obsolete = 7,

        /// <summary>
        ///     Удалена
        /// </summary>
        [Description("Удалена")]
        [EnumMember]
        Deleted = 8,

        /// <summary>
        ///     Ошибка
        /// </summary>
        [Description("Ошибка")]
        [EnumMember]
        ErrorOnClient = 9,

        /// <summary>
        ///     Подтверждена
        /// </summary>
        [Description("Подтверждена")]
        [EnumMember]
        Confirmed = 10,

        /// <summary>
        ///     Перемещен с поделюченной сетевой папки
        /// </summary>
        [Description("Подготовлен (перемещен на сервер)")]
        [EnumMember]
        Moved = 11
    }
}
