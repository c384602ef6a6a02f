using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Результат операций с полным пакетом
    /// </summary>
    [Serializable]
    public enum FullPackageResult
    {
        /// <summary>
        /// Выполнено без ошибок
        /// </summary>
        [Description("Выполнено")]
        [EnumMember]
        OK = 1,
        /// <summary>
        /// ППЭ не найден
        /// </summary>
        [Description("ППЭ не найден")]
        [EnumMember]
        StationNotFound = 2,
        /// <summary>
        /// Экзамен с указанным кодом не найден в бд
        /// </summary>
        [Description("Экзамен не найден")]
        [EnumMember]
        ExamNotFound = 3,
        /// <summary>
        /// Проверяемый пакет уже существует в других активных заявках
        /// </summary>
        [Description("Наличие пакета в разных заявках")]
        [EnumMember]
        OneMorePackages = 4,
        /// <summary>
        /// Ошибка при сохранении заявки
        /// </summary>
        [Description("Ошибка при создании заявки")]
        [EnumMember]
        ErrorCreateInvoice = 5,
        /// <summary>
        /// Файлы с пакетами не найдены по пути пакета
        /// </summary>
        [Description("Файл пакета по заданному пути отсутствует")]
        [EnumMember]
        FileNotFound = 6,
        /// <summary>
        /// Файл пакета не прошел проверку
        /// </summary>
        [Description("Файл пакета не прошел проверку")]
        [EnumMember]
        PackageIncorrect = 7,
        /// <summary>
        /// Ошибка при запросе к пакету
        /// </summary>
        [Description("Ошибка при запросе к пакету")]
        [EnumMember]
        ErrorGetInvoicePackage = 8,
        /// <summary>
        /// Ошибка при запросе к заявке
        /// </summary>
        [Description("Ошибка при запросе к заявке")]
        [EnumMember]
        ErrorGetInvoice = 9,
        /// <summary>
        /// Ошибка при удалении заявки
        /// </summary>
        [Description("Ошибка при удалении заявки")]
        [EnumMember]
        ErrorDeleteInvoice = 10,
        /// <summary>
        /// Пакет отсутствует
        /// </summary>
        [Description("Пакет отсутствует")]
        [EnumMember]
        PackageNotFound = 11,
        /// <summary>
        /// Ошибка при отклонении заявки
        /// </summary>
        [Description("Ошибка при отклонении заявки")]
        [EnumMember]
        ErrorRejectInvoice = 12,
        /// <summary>
        /// Заявка успешно удалена
        /// </summary>
        [Description("Заявка удалена")]
        [EnumMember]
        InvoiceDeleted = 13
    }
}
