using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    ///     Причина запроса КЛЮЧа
    /// </summary>
    public enum KeyRequestType
    {
        /// <summary>
        ///     Не определено
        /// </summary>
        [Description("Не выбрано")]
        None = -1,

        /// <summary>
        ///     Резервная станция
        /// </summary>
        [Description("Резервная станция")]
        ReserveStation = 1,

        /// <summary>
        ///     Резервный пакет
        /// </summary>
        [Description("Резервный пакет")]
        ReservePackage = 2,

        /// <summary>
        ///     Резервная станция для аудирования
        /// </summary>
        [Description("Резервная станция для аудирования")]
        ReserveStationListening = 4,

        /// <summary>
        ///     Резервная станция для КЕГЭ
        /// </summary>
        [Description("Резервная станция для КЕГЭ")]
        ReserveStationKege = 5,

        /// <summary>
        ///     ДБО2 для печати на уже задействованной станции
        /// </summary>
        [Description("ДБО2 для печати на уже задействованной станции")]
        ReserveKeyWithDbo2Only = 6,
    }
}
