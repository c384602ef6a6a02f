/*
 * Integer counters stored in AuditoryPackage.SpecialSituations, labelled by the SitustionType
 * string; the counter names are used as they stand.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class SpecialSituation
    {
		public string SitustionType { get; set; }
		public int Answer { get; set; }
		public int Unknown { get; set; }
		public int Dubli { get; set; }
		public int Answer2Bad { get; set; }
		public int BackBad { get; set; }
		public int DopBad { get; set; }
	}
}
