/*
 * Auditorium subtype carrying per-file AnswerItem entries, a works count and an optional
 * participant count that is null when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class VoiceAuditoryPackage : AuditoryPackageBase
	{
		public int WorksCount { get; set; }

		public List<AnswerItem> Answers { get; set; }

		public int? ParticipantCount { get; set; }
	}
}
