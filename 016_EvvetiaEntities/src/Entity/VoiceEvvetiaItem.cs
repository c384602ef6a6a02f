using System.Runtime.Serialization;
using Evvetia.Entities.Packages;
using Evvetia.Integrations;
using Evvetia.Integrations.EvvetiaInterface;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VoiceEvvetiaItem: EvvetiaHeader,IVoiceEvvetiaItem
    {
        /// <summary>
        /// Empty arrays, not null, so consumers can enumerate the arrays straight after
        /// construction.
        /// </summary>
        public VoiceEvvetiaItem()
        {
            RegistrationNumbers = new VoiceEvvetiaRegistration[] { };
            VoiceEvvetiaWav = new VoiceEvvetiaWav[] { };
        }

        /// <summary>
        /// The property type is an interface, so the serializer has to be able to resolve the
        /// concrete VoiceEvvetiaRegistration.
        /// </summary>
        [DataMember]
        public IVoiceEvvetiaRegistration[] RegistrationNumbers { get; set; }        

        [DataMember]
        public int VariantCode { get; set; }

        [DataMember]
        public byte[] Metadata { get; set; }

        [DataMember]
        public byte[] PdfEvvetia { get; set; }

        /// <summary>
        /// Interface-typed like RegistrationNumbers, with each element expected to be a
        /// VoiceEvvetiaWav.
        /// </summary>
        [DataMember]
        public IVoiceEvvetiaWav[] VoiceEvvetiaWav { get; set; }
        
    }
}
