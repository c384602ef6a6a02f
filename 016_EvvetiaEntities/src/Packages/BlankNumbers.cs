/*
 * Holds the EVVETIA number and blank barcodes for one variant, with value equality over the five
 * string fields. Order is left out of both Equals and GetHashCode, so two entries that differ only
 * in Order are equal, and a HashSet keeps just one of them.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlankNumbers
    {
        [DataMember]
        public string EvvetiaNumber { get; set; }
        [DataMember]
        public string BarcodeR { get; set; }
        [DataMember]
        public string BarcodeAB { get; set; }
        [DataMember]
        public string BarcodeC { get; set; }
        [DataMember]
        public string BarcodeC2 { get; set; }

        [DataMember]
        public int Order { get; set; }
        public override bool Equals(object obj)
        {
            var equals = obj as BlankNumbers;
            return equals != null && Equals(equals);
        }

        /// <summary>
        /// static string.Equals is ordinal and treats two nulls as equal, so an entry with all
        /// fields null equals another with all fields null.
        /// </summary>
        protected bool Equals(BlankNumbers other)
        {
            return string.Equals(EvvetiaNumber, other.EvvetiaNumber) && string.Equals(BarcodeR, other.BarcodeR) && string.Equals(BarcodeAB, other.BarcodeAB) && string.Equals(BarcodeC, other.BarcodeC) && string.Equals(BarcodeC2, other.BarcodeC2);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 chain wrap on overflow instead of throwing. A
            // null field adds 0. Changing any field after the object goes into a hash set breaks
            // lookup.
            unchecked
            {
                var hashCode = (EvvetiaNumber != null ? EvvetiaNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BarcodeR != null ? BarcodeR.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BarcodeAB != null ? BarcodeAB.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BarcodeC != null ? BarcodeC.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BarcodeC2 != null ? BarcodeC2.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(BlankNumbers left, BlankNumbers right)
        {
            // This resolves to object.Equals(object, object). It returns true when both sides are
            // null, false when only one is, and otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(BlankNumbers left, BlankNumbers right)
        {
            return !Equals(left, right);
        }
    }
}
