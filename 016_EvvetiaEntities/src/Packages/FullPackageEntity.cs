/*
 * Describes one full package for a station, with its own id, type and pack number, plus a Packs
 * list of the same three values for each pack. The class has no DataMember orders, so protobuf-net
 * assigns tags alphabetically, and renaming or adding a property shifts the wire format.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using Scheduler.Core.Enums;

namespace Evvetia.Entities.Packages
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FullPackageEntity
    {
        public double TimeZone { get; set; }
        public int StationId { get; set; }

        public int RegionCode { get; set; }
        public int StationCode { get; set; }

        public SubjectType SubjectType { get; set; }
        public int SubjectCode { get; set; }

        public string ComputerUniqueHash { get; set; }
        public Guid _PackageId { get; set; }
        public PackageType _PackageType { get; set; }

        public int _PackId { get; set; }

        public IEnumerable<FullPackagePacksEntity> Packs { get; set; }
    }
}
