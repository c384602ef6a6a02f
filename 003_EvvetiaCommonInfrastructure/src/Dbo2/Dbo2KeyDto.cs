/*
 * Protobuf-net contracts for a key message: region and station codes, a computer hash string, a
 * wave-type flag and an array of numbered entries, each tagged with a BlankKind. With
 * ImplicitFields.AllPublic, protobuf-net numbers the public members itself, so renaming or adding
 * one can change the numbers that existing data relies on.
 */
using System.Xml.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.Common;
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.Dbo2
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Dbo2KeyDto
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public string ComputerUniqueHash { get; set; }

        public bool IsStandartWaveType { get; set; }

        /// <summary>
        /// Can be null or empty when a message carries no numbers.
        /// </summary>
        public Dbo2NumbersDto[] Dbo2NumbersDto { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Dbo2NumbersDto
    {
        public string Number { get; set; }
        public BlankKind BlankKind { get; set; }
    }
}
