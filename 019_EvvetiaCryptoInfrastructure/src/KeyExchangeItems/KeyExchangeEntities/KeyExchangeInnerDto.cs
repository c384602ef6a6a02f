/*
 * Defines the protobuf-net contracts for a key-exchange package: the inner record with its
 * station, exam and per-receiver session keys, the receiver entry, and a metadata header.
 * KeyExchangeInnerDto also carries XML attributes, so the same type can be written by
 * XmlSerializer. Clone gives a copy whose receiver list and entries are new objects, while its
 * other reference values stay shared with the original.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Evvetia.ProtocolEntities.Enums;
using ProtoBuf;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    /// <summary>
    /// SkipConstructor means deserialization does not run the constructor, so ActiveKey is not set
    /// to true first, and a value missing from the data stays false. Implicit fields take their
    /// tags from the public members, so adding or renaming one can change the wire layout.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = true)]
    public class KeyExchangeInnerDto
    {
        public KeyExchangeInnerDto()
        {
            ActiveKey = true;
        }

        public ReportTypes ReportType { get; set; }

        public bool IsReserveKey { get; set; }

        public Double TimeZone { get; set; }
        public bool ActiveKey { get; set; }
        public int RegionCode { get; set; }
        public int StationCode { get; set; }
        public Guid PackageId { get; set; }

        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }

        public DateTime CreateDate { get; set; }
        public List<KeyExchangeItem> Receivers { get; set; }

        public byte[] IV { get; set; }
        public byte[] SenderPublicKey { get; set; }

        public int AuditoryCode { get; set; }

        public string ComputerUniqueHash { get; set; }
        public int ParticipantCount { get; set; }
        public AuditoryPlanning[] AuditoryPlanning { get; set; }
        public PackageNumbers[] PackageNumbers { get; set; }
        /// <summary>
        /// XmlSerializer cannot write interface-typed members, so the sequence is hidden here and
        /// exposed as a List through Dbo2NumbersList.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> Dbo2Numbers { get; set; }

        [XmlElement]
        public List<string> Dbo2NumbersList
        {
            get
            {
                // Builds a fresh list on each read, or returns null when Dbo2Numbers is null.
                var result = Dbo2Numbers;
                if (result == null)
                    return null;
                return result.ToList();
            }
        }

        public KeyExchangeInnerDto Clone()
        {
            KeyExchangeInnerDto result = new KeyExchangeInnerDto
            {
                ReportType = ReportType,
                IsReserveKey = IsReserveKey,
                TimeZone = TimeZone,
                ActiveKey = ActiveKey,
                RegionCode = RegionCode,
                StationCode = StationCode,
                PackageId = PackageId,
                ExamDate = ExamDate,
                SubjectCode = SubjectCode,
                CreateDate = CreateDate,
                AuditoryCode = AuditoryCode,
                ComputerUniqueHash = ComputerUniqueHash,
                ParticipantCount = ParticipantCount,
                IV = IV,
                SenderPublicKey = SenderPublicKey,
                PackageNumbers = this.PackageNumbers,
                Dbo2Numbers = Dbo2Numbers
            };

            // Receivers get new KeyExchangeItem objects, but the SerialNumber strings and
            // SessionKey arrays are the same references as in the original, as are IV,
            // SenderPublicKey, PackageNumbers and Dbo2Numbers above.
            result.Receivers = new List<KeyExchangeItem>();
            foreach (var r in Receivers)
            {
                result.Receivers.Add(new KeyExchangeItem {SerialNumber = r.SerialNumber, SessionKey = r.SessionKey});
            }

            return result;
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class KeyExchangeItem
    {
        public string SerialNumber { get; set; }
        public byte[] SessionKey { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class KeyExchangeMetadata
    {
        public KeyExchangeMetadata()
        {
            // Stamped with local time at construction; deserialized data overwrites it when the
            // field is present.
            FileCreateDate = DateTime.Now;
        }

        public int RegionCode { get; set; }
        public double TimeZone { get; set; }
        public DateTime ExamDate { get; set; }
        public int StationCode { get; set; }
        public AuditoryPlanning[] AuditoiesInfo { get; set; }
        public KeyExchange[] KeyExchanges { get; set; }
        public DateTime FileCreateDate { get; set; }
    }
}
