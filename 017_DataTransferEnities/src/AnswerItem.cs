/*
 * One answer file record; StartTime, Duration and Size are nullable, so an unknown value stays
 * distinct from zero, and VoiceAuditoryPackage lists these in Answers.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AnswerItem
    {
		public string FileName { get; set; }
		public string ComputerNumber { get; set; }
		public string EvvetiaNumber { get; set; }
		public DateTime? StartTime { get; set; }
		public TimeSpan? Duration { get; set; }
		public int Number { get; set; }
		public long? Size { get; set; }
		public bool IsMissing { get; set; }
	}
}
