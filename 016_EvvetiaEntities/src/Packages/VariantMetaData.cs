/*
 * Per-variant metadata that goes with an EvvetiaItem: region, exam date, variant and subject
 * codes, and the raw bytes of each blank form. OrderNumber places the variant within its package.
 * BlankNumbers lists the barcodes for each EVVETIA number of this variant; its entries compare by
 * number and barcodes, never by Order.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VariantMetaData
    {
        [DataMember]
        public int RegionCode { get; set; }
        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public int VariantCode { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public byte[] BlankR { get; set; }
        [DataMember]
        public byte[] Blank1 { get; set; }
        [DataMember]
        public byte[] Blank2 { get; set; }
        [DataMember]
        public byte[] BlankDop { get; set; }
        [DataMember]
        public byte[] CheckPage { get; set; }
        [DataMember]
        public byte[] BlankDbo2 { get; set; }

        [DataMember]
        public int OrderNumber { get; set; }

        [DataMember]
        public BlankNumbers[] BlankNumbers { get; set; }
    }
}
