/*
 * Carries one key record's region, exam date, optional subject, password, id, type and creation
 * details for protobuf serialization.
 */
using Evvetia.Crypto.Infrastructure;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Evvetia.Crypto.Domain
{
    /// <summary>
    /// Protobuf tags follow alphabetical property names, so renaming or adding a property can
    /// renumber existing wire fields.
    /// </summary>
    [DataContract]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class KeysDto
    {
        public int RegionCode { get; set; }
        public DateTime ExamDate { get; set; }
        public int? SubjectCode { get; set; }
        public string Password { get; set; }
        public Guid? Id { get; set; }
        public KeyType KeyType { get; set; }
        public DateTime? CreateDate { get; set; }
        public int CreateInSessionId { get; set; }
    }
}
