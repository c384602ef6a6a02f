/*
 * A named file with its TypeFile kind and its raw contents as a byte array, serializable with
 * protobuf-net.
 */
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveFileItem
    {
		public  string Name { get; set; }
		public  TypeFile TypeFile { get; set; }
		public  byte[] Data { get; set; }
	}
}
