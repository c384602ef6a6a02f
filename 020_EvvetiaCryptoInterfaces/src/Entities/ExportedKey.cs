/*
 * Carries one exported session key with its container serial, thumbprint, public key and vector.
 * Setting SessionKey also recomputes SystemIdentity from the key's MD5 hash, so the identity
 * always matches the key last assigned.
 */
using ProtoBuf;
using System;
using System.Security.Cryptography;

namespace Evvetia.Crypto.Interfaces.Entities
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ExportedKey
    {
        /// <summary>
        /// Serial Number Container
        /// </summary>
        public  string    SerialNumber { get; set; }
        public  string    ThrumbPrint  { get; set; }

        public  byte[]    PublicKey    { get; set; }

        private byte[]    _sessionKey;
        public  byte[]    SessionKey
        {
            get => _sessionKey;
            set
            {
                _sessionKey    = value;
                SystemIdentity = _hash.GetMd5HashByte(value);
            }
        }
        public byte[] Vector { get; set; }

        public int SystemIdentity
        {
            get;
            private set;
        }
    }

    internal class _hash
    {
        internal static int GetMd5HashByte(byte[] input)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Takes the first four hash bytes as an Int32 in the machine's byte order.
                return BitConverter.ToInt32(md5.ComputeHash(input), 0);
            }
        }
    }

}
