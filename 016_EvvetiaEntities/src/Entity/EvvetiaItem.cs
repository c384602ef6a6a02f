using System.Runtime.Serialization;
using Evvetia.Entities.Entity;
using Evvetia.Entities.Packages;
using ProtoBuf;

namespace Evvetia.Entities.Entity
{
    /// <summary>
    /// Pairs the raw EVVETIA bytes with the variant metadata that describes them.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EvvetiaItem
    {
        [DataMember] public byte[] Evvetia { get; set; }

        [DataMember] public VariantMetaData MetaData { get; set; }
    }
}
