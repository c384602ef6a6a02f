/*
 * Describes one preparation step of a question: its number, duration, page, audio name and the
 * answers that belong to it.
 */
namespace Evvetia.Integrations.DataService
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Класс подготовки ответов на задание
    /// </summary>
    public class KegeMetaDataPreparation : IKegeMetaDataPreparation, IEquatable<KegeMetaDataPreparation>
    {
        private IList<IMetaDataAnswer> _answers;

        public int Number { get; set; }
        public int Duration { get; set; }
        public int PageNumber { get; set; }

        public IList<IMetaDataAnswer> Answers
        {
            // Never returns null: the list is created on first read, and after a null assignment
            // the next read creates a fresh list.
            get => _answers ?? (_answers = new List<IMetaDataAnswer>());
            set => _answers = value;
        }

        public string WavName { get; set; }

        /// <summary>
        /// Two preparations are equal when their Number matches; other fields are ignored, and null
        /// gives false.
        /// </summary>
        public bool Equals(KegeMetaDataPreparation other)
        {
            if (other == null)
            {
                return false;
            }

            return Number == other.Number;
        }
    }
}
