using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Evvetia.Crypto.Interfaces.Entities
{
    /// <summary>
    /// Marked for both DataContract and protobuf; public properties become protobuf fields in
    /// declaration order, so adding members anywhere but the end changes field numbers.
    /// </summary>
    [DataContract]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class KeysDto
    {
        /// <summary>
        /// Код региона
        /// </summary>
        public int      RegionCode        { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime ExamDate          { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int?     SubjectCode       { get; set; }

        /// <summary>
        /// ПАроль
        /// </summary>
        public string   Password          { get; set; }


        /// <summary>
        /// Id шифрования ключа
        /// </summary>
        public Guid?    Id                { get; set; }

        /// <summary>
        /// Дата создания ключа
        /// </summary>
        public DateTime?     CreateDate        { get; set; }

        /// <summary>
        /// Id сессии в которой создавался ключ
        /// </summary>
        public int          CreateInSessionId { get; set; }




    }
}
