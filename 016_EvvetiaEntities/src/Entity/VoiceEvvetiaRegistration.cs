using System.Runtime.Serialization;
using Evvetia.Integrations;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{
    /// <summary>
    /// Links a registration number to a EVVETIA number and a variant.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VoiceEvvetiaRegistration : IVoiceEvvetiaRegistration
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string RegistrationNumber { get; set; }
        [DataMember]
        public string EvvetiaNumber { get; set; }
        [DataMember]
        public int Variant { get; set; }
    }
}
