/*
 * One file carried in a package as raw bytes, with flags for encryption and zipping; tag 101
 * restores VoicePackageItem subtypes.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	[ProtoInclude(101, typeof(VoicePackageItem))]
    public class DataPackageItem
	{
		public bool WithEncryption { get; set; }
		public string FileName { get; set; }
		public byte[] Data { get; set; }
		public bool IsZip { get; set; }
		public int AuditoryCode { get; set; }
		public int SubjectCode { get; set; }
	}
}
