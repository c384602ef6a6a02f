using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{    
    /// <summary>
    /// Tag 100 and KnownType let both serializers round-trip a VoiceEvvetiaItem through a EvvetiaHeader
    /// reference. Keep the two in step when adding subtypes.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(100,typeof(VoiceEvvetiaItem))]
    [KnownType(typeof(VoiceEvvetiaItem))]
    public class EvvetiaHeader
    {
        /// <summary>
        /// Selects the validation constant for this header.
        /// </summary>
        [DataMember]
        public EvvetiaValidationConst ValidationKey { get; set; }

        [DataMember]
        public EvvetiaNumbersCollection[] EvvetiaNumbers { get; set; }

        [DataMember]
        public int Region { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }
    }
}
