/*
 * Auditorium payload with scanned document entries, special-situation counters, expected counts
 * and participant tallies; it travels in DataPackage.Auditorium as the subtype under tag 101.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class AuditoryPackage : AuditoryPackageBase
	{
		public Pointer IndexPointer { get; set; }

		/// <summary>
		/// Both lists start empty, so callers can add entries without null checks.
		/// </summary>
		public AuditoryPackage()
		{
			ScanDocuments = new List<ScanDocumentPackage>();
			SpecialSituations = new List<SpecialSituation>();
		}
		
		public List<ScanDocumentPackage> ScanDocuments { get; set; }
		public List<SpecialSituation> SpecialSituations { get; set; }
		public int BrExpected { get; set; }
		public int A1Expected { get; set; }
		public int A2Sh1Expected { get; set; }
		public int A2Sh2Expected { get; set; }
		public int DopExpected { get; set; }
		public int ParticipantCount { get; set; }
		public int Absence { get; set; }
		public int Aborted { get; set; }
		public int Deleted { get; set; }
	}
}
