using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    ///     Тип файла
    /// </summary>
    [Flags]            
    [Serializable]
    public enum TypeFile : byte
    {
        /// <summary>
        ///     Пусто
        /// </summary>
        [Description("-")] None = 0,

        /// <summary>
        ///     Бланк регистрации
        /// </summary>
        [Description("Бланки")]
        Blank = 1,

        /// <summary>
        ///     Kege
        /// </summary>
        [Description("КЕГЭ")]
        Kege = 2,

        /// <summary>
        ///     ТЕСТ
        /// </summary>
        [Description("Тест")]
        TestScan = 4,

        /// <summary>
        ///     Голос
        /// </summary>
        [Description("Аудио")]
        Voice = 8
    }
}
