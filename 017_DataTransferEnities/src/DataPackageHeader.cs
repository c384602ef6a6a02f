/*
 * Package metadata that DataPackageSerialiser writes as the header block; ProtoInclude 101 lets
 * DataPackage round-trip, and implicit fields are numbered alphabetically, so renaming or adding a
 * member changes the wire layout.
 */
using System;
using Evvetia.Common.Infrastructure.Enums;
using Scheduler.Core.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	[ProtoInclude(101, typeof(DataPackage))]
	public class DataPackageHeader
	{
		public TypeFile File { get; set; }
		public DateTime CreateDate { get; set; }
		public ExamType ExamType { get; set; }
		public string ExamDate { get; set; }
		public int SubjectCode { get; set; }
		public string SubjectName { get; set; }
		public int RegionCode { get; set; }
		public int MsuCode { get; set; }
		public int StationCode { get; set; }
		/// <summary>
		/// Overwritten on read by the hash taken from the slot before the header.
		/// </summary>
		public string Md5Hash { get; set; }
	}
}
