/*
 * Holds one key exchange package as a protobuf contract: package identity, IV, sender public key,
 * receiver list, station hash, creation time and number lists. Equality and hashing use only the
 * identity fields (PackageId, SubjectCode, AuditoryCode, ComputerUniqueHash, CreateDate), so two
 * packages with different keys or receivers can still compare equal.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class KeyExchange
    {
        public KeyExchange()
        {
            // Receivers starts as an empty list, so callers can add to it without a null check;
            // the public setter can still replace it with null.
            this.Receivers = new List<KeyExchangeItem>();
        }

        public Guid PackageId { get; set; }

        public int SubjectCode { get; set; }

        public int AuditoryCode { get; set; }

        /// <summary>
        /// Вектор инициализации
        /// </summary>
        public byte[] IV { get; set; }

        /// <summary>
        /// Открытый ключ для расшифровки
        /// </summary>
        public byte[] SenderPublicKey { get; set; }

        /// <summary>
        /// Список пользователей 
        /// </summary>
        public List<KeyExchangeItem> Receivers { get; set;  }

        /// <summary>
        /// Хэш кода станции отправителя
        /// </summary>
        public string ComputerUniqueHash { get; set;  }

        /// <summary>
        /// Дата создания обменного пакета
        /// </summary>
        public DateTime CreateDate { get; set; }

        public bool IsReserveKey { get; set; }

        public PackageNumbers[] PackageNumbers { get; set; }

        public string[] Dbo2Numbers { get; set; }

        public override bool Equals(object obj)
        {
            // For a non-KeyExchange argument the cast gives null, which the protected overload
            // rejects.
            return this.Equals(obj as KeyExchange);
        }

        protected bool Equals(KeyExchange other)
        {
            // IV, SenderPublicKey, Receivers, IsReserveKey and the number arrays take no part in
            // equality.
            return !ReferenceEquals(other, null) &&
                   this.PackageId.Equals(other.PackageId) && this.SubjectCode == other.SubjectCode && this.AuditoryCode == other.AuditoryCode &&
                   string.Equals(this.ComputerUniqueHash, other.ComputerUniqueHash) && this.CreateDate.Equals(other.CreateDate);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // A set PackageId alone is the hash. This agrees with Equals, because equal
                // objects share the same PackageId, so both take the same branch.
                if (this.PackageId != Guid.Empty)
                {
                    return this.PackageId.GetHashCode();
                }

                // PackageId is empty here, so its hash is a constant. The multiply-by-397-and-xor
                // steps mix in the other identity fields, and unchecked lets the products wrap
                // instead of throwing.
                var hashCode = this.PackageId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.SubjectCode;
                hashCode = (hashCode * 397) ^ this.AuditoryCode;
                hashCode = (hashCode * 397) ^ (this.ComputerUniqueHash != null ? this.ComputerUniqueHash.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.CreateDate.GetHashCode();
                return hashCode;
            }
        }
    }
}
