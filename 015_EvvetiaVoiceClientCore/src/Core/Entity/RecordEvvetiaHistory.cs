/*
 * Immutable pair of a number string and a record integer, with value equality over both fields.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.Entity
{
    public sealed class RecordEvvetiaHistory : IEquatable<RecordEvvetiaHistory>
    {
        private readonly string _evvetiaNumber;
        private readonly int _recordEvvetia;

        public RecordEvvetiaHistory(string number, int record)
        {
            _evvetiaNumber = number;
            _recordEvvetia = record;
        }

        public string EvvetiaNumber
        {
            get { return _evvetiaNumber; }
        }

        public int Record
        {
            get { return _recordEvvetia; }
        }

        /// <summary>
        /// Null never compares equal, and the same instance always does. Otherwise both the number
        /// (ordinal string ==) and the record must match, so separately built instances with equal
        /// values are equal.
        /// </summary>
        public bool Equals(RecordEvvetiaHistory other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return _evvetiaNumber == other.EvvetiaNumber && _recordEvvetia == other.Record;
        }
    }
}
