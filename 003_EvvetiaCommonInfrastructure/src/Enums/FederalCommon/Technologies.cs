using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    ///     Тип станции в ППЭ и тип формирования КИМ
    /// </summary>
    [Flags]
    public enum Technologies
    {
        /// <summary>
        /// Flags start at bit 1, so Print is 2, Voice 4, Scan 8 and Kege 16; bit 0 is never used,
        /// and the values do not match StationType.
        /// </summary>
        [Description("-")]
        None = 0x0,

        /// <summary>
        ///     Станция для печати
        /// </summary>
        [Description("Печать")]
        Print = 0x1 << 1,

        /// <summary>
        ///     Станция записи ответов
        /// </summary>
        [Description("Устная")]
        Voice = 0x1 << 2,

        /// <summary>
        ///     Станция штаба ППЭ - СКАНЕРЫ
        /// </summary>
        [Description("Сканирование")]
        Scan = 0x1 << 3,

        /// <summary>
        ///     Станция КЕГЭ
        /// </summary>
        [Description("КЕГЭ")]
        Kege = 0x1 << 4
    }
}
