/*
 * A value pair of a long Index and a long Size, copied by value and zero by default.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public struct Pointer
	{
		public long Index { get; set; }
		public long Size { get; set; }

	}
}
