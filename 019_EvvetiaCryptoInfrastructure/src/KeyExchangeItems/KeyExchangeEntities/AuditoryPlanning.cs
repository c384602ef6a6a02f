/*
 * Carries one planning record of codes, counts, flags and an optional date for protobuf-net, and
 * gives it value equality. Equals, GetHashCode and both operators rest on the same eleven fields,
 * so matching instances act as one key in sets and dictionaries.
 */
using System;
using ProtoBuf;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    /// <summary>
    /// With AllPublic, protobuf-net numbers the public properties by name in alphabetical order, so
    /// renaming or adding one can shift the wire tags of others.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AuditoryPlanning
    {
        public int SubjectCode { get; set; }

        public int AuditoryCode { get; set; }

        public int ParticipantCount { get; set; }

        /// <summary>
        /// SeatingDate is serialized but takes no part in Equals or GetHashCode, so records that
        /// differ only in this date compare equal.
        /// </summary>
        public DateTime? SeatingDate { get; set; }

        public int StationCode { get; set; }

        public bool IsPreparation { get; set; }

        public int PlacesCount { get; set; }

        public int VoicePlacesCount { get; set; }

        public int AuditoryType { get; set; }

        public int AppointPlaceCount { get; set; }

        public int LimitPotencial { get; set; }

        public bool NoPrintEvvetia { get; set; }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, which the protected overload
            // turns into false.
            return this.Equals(obj as AuditoryPlanning);
        }

        protected bool Equals(AuditoryPlanning other)
        {
            return !ReferenceEquals(other, null) &&
                   this.SubjectCode == other.SubjectCode && this.AuditoryCode == other.AuditoryCode &&
                   this.ParticipantCount == other.ParticipantCount && this.StationCode == other.StationCode &&
                   this.IsPreparation == other.IsPreparation && this.PlacesCount == other.PlacesCount &&
                   this.VoicePlacesCount == other.VoicePlacesCount && this.AuditoryType == other.AuditoryType &&
                   this.AppointPlaceCount == other.AppointPlaceCount &&
                   this.LimitPotencial == other.LimitPotencial && this.NoPrintEvvetia == other.NoPrintEvvetia;
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 and XORs the next field, wrapping on overflow; for
                // example SubjectCode 1 and AuditoryCode 2 give 397 ^ 2 = 399.
                var hashCode = this.SubjectCode;
                hashCode = (hashCode * 397) ^ this.AuditoryCode;
                hashCode = (hashCode * 397) ^ this.ParticipantCount;
                hashCode = (hashCode * 397) ^ this.StationCode;
                hashCode = (hashCode * 397) ^ this.IsPreparation.GetHashCode();
                hashCode = (hashCode * 397) ^ this.PlacesCount;
                hashCode = (hashCode * 397) ^ this.VoicePlacesCount;
                hashCode = (hashCode * 397) ^ this.AuditoryType;
                hashCode = (hashCode * 397) ^ this.AppointPlaceCount;
                hashCode = (hashCode * 397) ^ this.LimitPotencial;
                hashCode = (hashCode * 397) ^ this.NoPrintEvvetia.GetHashCode();
                return hashCode;
            }
        }
        /// <summary>
        /// object.Equals is true for one reference or two nulls, false when only one side is null,
        /// and otherwise calls the overridden Equals.
        /// </summary>
        public static bool operator ==(AuditoryPlanning left, AuditoryPlanning right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(AuditoryPlanning left, AuditoryPlanning right)
        {
            return !object.Equals(left, right);
        }
    }
}
