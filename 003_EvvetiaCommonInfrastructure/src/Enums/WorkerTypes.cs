using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Numbers do not follow the declaration order: StationWorker is 0 and Unknown is 2, so an
    /// unset field reads as StationWorker.
    /// </summary>
    public enum WorkerTypes
    {
        [Description("Неизвестный")]
        Unknown = 2,

        /// <summary>
        ///     Работник РЦОИ
        /// </summary>
        [Description("Работник РЦОИ")]
        RcoiWorker = 1,

        /// <summary>
        ///     Работник ППЭ
        /// </summary>
        [Description("Работник ППЭ")]
        StationWorker = 0,

        /// <summary>
        /// Работник ОГЭ
        /// </summary>
        [Description("Работник ОГЭ")]
        OgeWorker = 3
    }
}
