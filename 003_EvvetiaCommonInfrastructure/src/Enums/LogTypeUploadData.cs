/*
 * Upload log states, each with a display Description; values start at 1, so a default zero matches
 * no named member.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum LogTypeUploadData
    {
        [Description("Передан")]
        Send = 1,

        [Description("Cохранен")]
        SaveOk = 2,

        [Description("Передача")]
        InProgress = 3,

        [Description("Подтвержден")]
        RegionConfirm = 4,

        [Description("Отклонен")]
        RefuseRegion = 5,

        [Description("Удален в ППЭ")]
        DeleteClient = 6
    }
}
