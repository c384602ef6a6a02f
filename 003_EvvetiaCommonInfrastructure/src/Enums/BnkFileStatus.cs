/*
 * Status codes for a file's transfer toward the regional processing centre, 0 to 8 in the order
 * listed, each with a Russian label. Error is 0, so an unset status field reads as Error.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum BnkFileStatus
    {
        [Description("Ошибка")]
        Error = 0,
        [Description("Обработка")]
        Processing = 1,
        [Description("Подготовлен для передачи в РЦОИ")]
        Prepared = 2,
        [Description("Направлен в РЦОИ")]
        RedirectToRcoi = 3,
        [Description("Передача")]
        Downloading = 4,
        [Description("Передан")]
        Downloaded = 5,
        [Description("Сохранен")]
        Saved = 6,
        [Description("Отклонен")]
        Aborted = 7,
        [Description("Подтвержден")]
        Confirmed = 8
    }
}
