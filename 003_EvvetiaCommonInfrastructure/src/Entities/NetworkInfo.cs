/*
 * Holds one network adapter's name, status, speed and IP as plain strings, with value equality.
 * Two instances are equal when all four strings match, and the hash code is built from the same
 * four fields so the object can serve as a dictionary or set key.
 */
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.Entities
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class NetworkInfo
    {
        public string Name { get; set; }
        public string Status { get; set; }
        public string Speed { get; set; }
        public string Ip { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Comparing exact runtime types means an instance of a subclass never equals a base
            // NetworkInfo, even with identical fields.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((NetworkInfo)obj);
        }

        protected bool Equals(NetworkInfo other)
        {
            // The static string.Equals is ordinal and treats two nulls as equal, so adapters with
            // a missing IP can still compare equal.
            return string.Equals(Name, other.Name) && string.Equals(Status, other.Status) && string.Equals(Speed, other.Speed) && string.Equals(Ip, other.Ip);
        }

        /// <summary>
        /// Each field is mixed in by multiplying the running value by 397 and XOR-ing the next
        /// hash, with null counting as 0. The unchecked block lets the multiplication wrap instead
        /// of throwing. Because the properties are mutable, an instance must not be changed while
        /// it sits in a hash set or serves as a dictionary key.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Status != null ? Status.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Speed != null ? Speed.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Ip != null ? Ip.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
