/*
 * Describes one answer file listed in KegeAuditoryPackage.AnswerPackages: its name, identifiers,
 * AnswersCount, a CheckSum string and a non-nullable byte Size.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AnswerPackage
    {
		public string FileName { get; set; }
		public string ComputerNumber { get; set; }
		public string EvvetiaNumber { get; set; }
		public int AnswersCount { get; set; }
		public string CheckSum { get; set; }
		public long Size { get; set; }
	}
}
