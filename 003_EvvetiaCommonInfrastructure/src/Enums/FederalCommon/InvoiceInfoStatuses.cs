using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    ///     Состояние(и) полного пакета
    /// </summary>
    public enum InvoiceInfoStatuses
    {
        /// <summary>
        ///     Новая
        /// </summary>
        [Description("Новая")]
        [EnumMember]
        New = 1,

        /// <summary>
        ///     Подтверждена. Сопоставлен ППЭ, экзамен в актуальном состоянии
        /// </summary>
        [Description("Подтверждена")]
        [EnumMember]
        Confirmed = 2,

        /// <summary>
        ///     Пакеты в постоянном хранилище на региональном сервере
        /// </summary>
        [Description("Пакеты размещены")]
        [EnumMember]
        Transfered = 3,

        /// <summary>
        ///     Пакеты загружены станцией
        /// </summary>
        [Description("Пакеты скачаны")]
        [EnumMember]
        Downloaded = 4,

        /// <summary>
        ///     Пакеты Сохранены
        /// </summary>
        [Description("Пакеты сохранены")]
        [EnumMember]
        Saved = 5,

        /// <summary>
        ///     Экзамен прошел
        /// </summary>
        [Description("Экзамен завершён")]
        [EnumMember]
        Obsolete = 6,

        /// <summary>
        ///     Удалена сотрудником ППЭ
        /// </summary>
        [Description("Удалена")]
        [EnumMember]
        Deleted = 7,

        /// <summary>
        ///     Отклонена сотрудником Рособрнадзора
        /// </summary>
        [Description("Отклонена")]
        [EnumMember]
        Reject = 8,

        /// <summary>
        ///     пакеты еще не скачаны
        /// </summary>
        [Description("Пакеты скачиваются")]
        [EnumMember]
        Downloading = 9,

        /// <summary>
        /// Numbering differs from FullPackageStatuses: Downloading is 9 and ErrorOnClient is 10, so
        /// values cannot be cast between the two enums.
        /// </summary>
        [Description("Ошибка")]
        [EnumMember]
        ErrorOnClient = 10
    }
}
