/*
 * Answer-recording station protocol sent as one report: the BaseReport header plus place, key
 * upload and record export times, audio device, exam end reason, loaded reserve packs and
 * participants. Its kind defaults to VoiceProtocol, and BaseReport's ProtoInclude lets protobuf
 * restore it as this subtype.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Interfaces;
using Evvetia.ProtocolEntities.Items;
using ProtoBuf;

namespace Evvetia.ProtocolEntities.Protocols
{
    /// <summary>
    /// Протокол (журнал) станции записи ответов: участники и их записи
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ProtocolVoiceReport : BaseReport, IPlaceReport, IKeyUploadDate
    {
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.VoiceProtocol;

        [DataMember] public string Place { get; set; }
        [DataMember] public DateTime KeyUploadDate { get; set; }
        [DataMember] public DateTime DateTimeExportRecords { get; set; }
        [DataMember] public string AudioDevice { get; set; }
        [DataMember] public EndExamReason Reason { get; set; }
        /// <summary>
        /// Unlike Participants, ReservePacks starts as null, so readers must allow for a missing
        /// list.
        /// </summary>
        [DataMember] public List<ReservePack> ReservePacks { get; set; }
        [DataMember] public List<Participant> Participants { get; set; } = new List<Participant>();
    }
}
