using System;

namespace Evvetia.Common.Observer
{
    /// <summary>
    /// Данные аудитории
    /// </summary>
    public class Auditory
    {
        /// <summary>
        /// GUID аудитории
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Код аудитории
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// Печатать бланки аудитории или нет.
        /// </summary>
        public int Printed { get; set; }

        /// <summary>
        /// Количество уч-ов в аудитории
        /// </summary>
        public int ParticipantCount { get; set; }
    }
}
