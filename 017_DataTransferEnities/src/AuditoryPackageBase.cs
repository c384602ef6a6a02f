/*
 * Fields common to all auditorium packages; ProtoInclude tags 101 to 103 let protobuf-net rebuild
 * the concrete subtype from DataPackage.Auditorium, so those numbers must stay fixed.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	[ProtoInclude(101, typeof(AuditoryPackage))]
	[ProtoInclude(102, typeof(KegeAuditoryPackage))]
	[ProtoInclude(103, typeof(VoiceAuditoryPackage))]
	public abstract class AuditoryPackageBase
	{
		public int AuditoryCode { get; set; }
		
		public int SubjectCode { get; set; }
		
		public string SubjectName { get; set; }
		
		public int RegionCode { get; set; }
		
		public int MsuCode { get; set; }
		
		public int StationCode { get; set; }
		
		public string ExamDate { get; set; }
	}
}
