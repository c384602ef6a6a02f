/*
 * DataPackageItem subtype adding a subject full name and an IsBroken flag; it round-trips through
 * base tag 101.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VoicePackageItem : DataPackageItem
	{
		public string SubjectFullName { get; set; }
		public bool IsBroken { get; set; }
	}
}
