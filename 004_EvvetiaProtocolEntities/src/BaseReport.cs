/*
 * Abstract header shared by station reports, holding place codes, exam data and the computer and
 * software that produced the report. Both the DataContract and protobuf serializers see every
 * public property. The ProtoInclude tags 100 and 101 let protobuf store and restore the concrete
 * ActReport or ProtocolVoiceReport subtype, so those numbers are part of the stored format.
 */
using System;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;
using ProtoBuf;
using Scheduler.Core.Enums;

namespace Evvetia.ProtocolEntities
{
    /// <summary>
    /// Общие сведения отчетов станции: место, экзамен и компьютер
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(100, typeof(ActReport))]
    [ProtoInclude(101, typeof(Protocols.ProtocolVoiceReport))]
    public abstract class BaseReport
    {
        /// <summary>
        /// Abstract so each concrete report supplies its own default kind; GetReportName writes
        /// this value first in the file name.
        /// </summary>
        [DataMember]
        public abstract ReportTypes ReportTypes { get; set; }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public int AuditoryCode { get; set; }

        [DataMember]
        public int PositionNumber { get; set; }

        [DataMember]
        public bool IsReserve { get; set; }

        [DataMember]
        public int WaveCode { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public string SubjectName { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public ExamType ExamType { get; set; }

        [DataMember]
        public StationVersion StationVersion { get; set; }

        [DataMember]
        public string SoftVersion { get; set; }

        [DataMember]
        public string ComputerUniqueValue { get; set; }

        [DataMember]
        public string ComputerUniqueHash { get; set; }

        [DataMember]
        public ComputerInfo ComputerInfo { get; set; }
    }
}
