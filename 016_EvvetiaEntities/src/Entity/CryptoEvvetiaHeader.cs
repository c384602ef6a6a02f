using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{    
    /// <summary>
    /// Tag 106 marks CryptoEvvetia as the subtype. Changing it breaks deserialization of stored
    /// CryptoEvvetia data.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(106,typeof(CryptoEvvetia))]
    public class CryptoEvvetiaHeader
    {
        [DataMember(Order = 4)] public EvvetiaHeader EvvetiaHeader { get; set; }
    }
}
