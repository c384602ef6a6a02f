/*
 * Serializable passport of a station as carried inside an act: Number, Region and StationCode
 * identify it, the quality, noise, interop, volume and result values are plain strings, and
 * ComputerInfo describes the machine. It implements IPassport so
 * ReportExtensions.ConvertToPassport can turn any implementation into this class, so a property
 * added here has to be added to that copy too, or it stays empty in converted passports.
 */
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.ProtocolEntities.Interfaces;
using ProtoBuf;

namespace Evvetia.ProtocolEntities.Items
{
    /// <summary>
    /// Паспорт станции в акте
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Passport : IPassport
    {
        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public int Region { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public string QualityDisplay { get; set; }

        [DataMember]
        public string QualityMelody { get; set; }

        [DataMember]
        public string QualitySpeak { get; set; }

        [DataMember]
        public string Noise { get; set; }

        [DataMember]
        public string Interop { get; set; }

        [DataMember]
        public string Volume { get; set; }

        [DataMember]
        public string Result { get; set; }

        [DataMember]
        public string InvenraryNumber { get; set; }

        [DataMember]
        public string BackGroundMylody { get; set; }

        [DataMember]
        public ComputerInfo ComputerInfo { get; set; }
    }
}
