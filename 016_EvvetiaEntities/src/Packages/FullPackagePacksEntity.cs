/*
 * One entry in FullPackageEntity.Packs. Tags are alphabetical by member name, so renames change
 * the format.
 */
using System;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FullPackagePacksEntity
    {
        public Guid PackageId { get; set; }
        public PackageType PackageType { get; set; }
        public int PackId { get; set; }
    }
}
