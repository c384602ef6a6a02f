/*
 * Summary of a full package: exam, subject, region, validation key, package count, hash and the
 * EVVETIA numbers it contains. Items is excluded from all three serializers and exists only in
 * memory. DataContractSerializer skips field initializers, so after it reads an instance Items is
 * null, not empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evvetia.Entities.Entity;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FullPackageMetadata
    {
        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public EvvetiaValidationConst Key { get; set; }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int PackageCount { get; set; }

        [DataMember]
        public string Md5Hash { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public string[] EvvetiaNumbers { get; set; }

        [DataMember]
        public bool IsReservePackage { get; set; }

        [NonSerialized, ProtoIgnore, XmlIgnore]
        public List<PackageMetadata> Items = new List<PackageMetadata>();
    }
}
