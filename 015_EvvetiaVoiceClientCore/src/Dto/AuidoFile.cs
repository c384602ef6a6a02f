using System;

namespace Evvetia.Voice.Client.Core.Dto
{
    /// <summary>
    /// StartTime and Duration are nullable, so consumers must handle recordings that have no
    /// timing.
    /// </summary>
    public class AuidoFile : File
    {
        /// <summary>
        /// ККИМ
        /// </summary>
        public string Evvetia { get; set; }

        /// <summary>
        /// Порядок
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Таймлайн
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Продолжительность
        /// </summary>
        public TimeSpan? Duration { get; set; }

        /// <summary>
        /// Отсутствует ли фаила
        /// </summary>
        public bool IsMissing { get; set; }
    }
}
