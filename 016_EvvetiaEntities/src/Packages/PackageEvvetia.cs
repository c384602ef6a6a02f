using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.Entities.Packages
{
    /// <summary>
    /// The parameterless constructor is kept for deserializers. Evvetia holds the raw file bytes and
    /// FileName holds its name.
    /// </summary>
    [DataContract,ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PackageEvvetia
    {
        public PackageEvvetia()
        {            
        }

        public PackageEvvetia(string fileName, byte[] evvetia)
        {
            FileName = fileName;
            Evvetia = evvetia;
        }

        [DataMember]
        public byte[] Evvetia { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
