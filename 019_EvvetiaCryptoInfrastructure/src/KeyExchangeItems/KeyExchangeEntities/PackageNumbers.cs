/*
 * Pairs a string number with a subject code as a protobuf-net message with value equality; Equals,
 * GetHashCode and both operators compare both fields, so instances with matching content collide
 * as dictionary keys.
 */
using ProtoBuf;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    /// <summary>
    /// protobuf-net assigns tags to the two public properties in alphabetical name order.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PackageNumbers
    {
        public string EvvetiaNumber { get; set; }

        public int SubjectCode { get; set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PackageNumbers);
        }

        /// <summary>
        /// string.Equals compares EvvetiaNumber ordinally and case-sensitively, and two null numbers
        /// are equal.
        /// </summary>
        protected bool Equals(PackageNumbers other)
        {
            return !ReferenceEquals(other, null) &&
                   string.Equals(this.EvvetiaNumber, other.EvvetiaNumber) && this.SubjectCode == other.SubjectCode;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null EvvetiaNumber hashes as 0, which keeps the hash consistent with
                // null-equals-null.
                return ((this.EvvetiaNumber != null ? this.EvvetiaNumber.GetHashCode() : 0) * 397) ^ this.SubjectCode;
            }
        }

        /// <summary>
        /// Routes through object.Equals, so two nulls are equal, one null is unequal, and otherwise
        /// the overridden Equals decides.
        /// </summary>
        public static bool operator ==(PackageNumbers left, PackageNumbers right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(PackageNumbers left, PackageNumbers right)
        {
            return !object.Equals(left, right);
        }
    }
}
