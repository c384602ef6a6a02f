/*
 * Codes for service-side log events, each with a Russian Description text for display. Numbering
 * starts at 1, so the zero default of an ActionLogTypes field matches no member.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum ActionLogTypes
    {
        [Description("Авторизовался")]
        Autorized = 1,
        [Description("Присутствует в расписании")]
        InSheduleExistShedule = 2,
        [Description("Ключ размещен")]
        KeyExist = 3,
        [Description("Ключ подходит")]
        CertificateInKey = 4,
        [Description("Ключ передан")]
        UploadKey = 5,
        [Description("Рцои передал адрес сервиса связи")]
        SendRcoiUrl = 6,
        [Description("Нет расписания для региона")]
        NoPlanning = 7,
        [Description("Загрузка полного комплекта")]
        DownloadFullPackage = 8,
        [Description("Загрузка сертификатов")]
        UploadCertificates = 9,
        [Description("Проверка резервного портала")]
        CheckReserve = 10
    }
}
