/*
 * One audio entry of a voice item's VoiceEvvetiaWav array. FileId is nullable, so an entry can
 * hold Name and Data without a file id.
 */
using System.Runtime.Serialization;
using Evvetia.Integrations.EvvetiaInterface;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VoiceEvvetiaWav : IVoiceEvvetiaWav
    {
        [DataMember]    
        public int? FileId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
