using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    ///     Тип станции в ППЭ
    /// </summary>
    public enum StationType
    {
        /// <summary>
        ///     Станция для печати
        /// </summary>
        [Description("Станция для печати")]
        PrintStation = 1,

        /// <summary>
        ///     Станция записи ответов
        /// </summary>
        [Description("Станция записи ответов")]
        VoiceStation = 2,

        /// <summary>
        ///     Станция авторизации
        /// </summary>
        [Description("Станция авторизации")]
        AuthorizationStation = 3,

        /// <summary>
        ///     Станция штаба
        /// </summary>
        [Description("Станция штаба ППЭ")]
        ScannerStation = 4,

        /// <summary>
        ///     Станция КЕГЭ
        /// </summary>
        [Description("Станция КЕГЭ")]
        KegeStation = 5,

        /// <summary>
        ///     Станция с ЭМ на компакт-диске
        /// </summary>
        [Description("Станция с ЭМ на компакт-диске")]
        CDStation = 6,

        /// <summary>
        ///     Имя станции записи ответов, которым ее называет клиент станции
        /// </summary>
        [Description("Станция записи ответов")]
        ExamRecorder = VoiceStation
    }
}
