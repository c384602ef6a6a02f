/*
 * Certificate statuses with Russian labels, numbered from 1. EnumMapperattribute stores the table
 * name "CertificateStatuses" with the type. Zero has no member.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    [EnumMapperattribute("CertificateStatuses")]
    public enum CertificateStatus
    {
        [Description("Загружен")]
        Load = 1,
        [Description("Получен РЦОИ")]
        RecieveInRcoi = 2,
        [Description("Привязан")]
        Connected = 3,
        [Description("Распечатана ведомость")]
        VedomostPrinted = 4,
        [Description("Выдан")]
        Issue = 5,
        [Description("Утерян/Скомпрометирован/Сломан")]
        Broken = 6
    }
}
