/*
 * Carries encrypted EVVETIA bytes and an encrypted hash. It inherits the plain EvvetiaHeader from
 * CryptoEvvetiaHeader, whose tag 106 selects this subtype.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{    
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CryptoEvvetia : CryptoEvvetiaHeader
    {
        [DataMember(Order = 1)]
        public byte[] EncryptedEvvetia { get; set; }

        [DataMember(Order = 2)]
        public byte[] EncryptedHash { get; set; }        
    }
}
