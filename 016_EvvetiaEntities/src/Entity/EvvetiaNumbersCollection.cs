using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{
    /// <summary>
    /// Links a EVVETIA number to its position through Order.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EvvetiaNumbersCollection
    {
        [DataMember]
        public int Order { get; set; }
        [DataMember]
        public string EvvetiaNumber { get; set; }
    }
}
