/*
 * Describes a single package for one station, with its count, number, type and hash. Each new
 * instance gets a fresh PackageId, which a serializer replaces when reading stored data. The
 * PackageEvvetia file list is never serialized and is null unless it is set in memory.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PackageMetadata
    {
        public PackageMetadata()
        {
            PackageId = Guid.NewGuid();
        }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public int EvvetiaCount { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public PackageType PackageType { get; set; }

        [DataMember]
        public Guid PackageId { get; set; }

        [DataMember]
        public string Md5Hash { get; set; }

        /// <summary>
        /// This holds the files whose metadata this object describes. Code that needs the files
        /// must fill it after deserialization.
        /// </summary>
        [NonSerialized, ProtoIgnore, XmlIgnore] public List<PackageEvvetia> PackageEvvetia;
    }
}
