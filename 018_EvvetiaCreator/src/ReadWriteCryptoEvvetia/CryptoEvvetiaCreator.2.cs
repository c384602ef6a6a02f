/*
 * Builds and parses the container that pairs an EvvetiaHeader with an encrypted payload.
 * CreateCryptoEvvetia stores the payload's MD5 as EncryptedHash, which EvvetiaCreator's header
 * readers recompute and compare. ReadCryptoEvvetiaHeader deserializes the bytes as a
 * CryptoEvvetiaHeader instead.
 */
using Evvetia.Entities.Entity;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;

namespace Evvetia.Creator.ReadWriteCryptoEvvetia
{
    /// <inheritdoc />
    public class CryptoEvvetiaCreator : ICryptoEvvetiaCreator
    {
        private readonly IBSerializer _serializer;

        public CryptoEvvetiaCreator(IBSerializer serializer)
        {
            _serializer = serializer;
        }

        public byte[] CreateCryptoEvvetia(EvvetiaHeader header, byte[] encryptedEvvetia)
        {
            // The hash is taken from encryptedEvvetia exactly as passed, so if the payload changes
            // afterwards, the readers will reject the container.
            return _serializer.Serialize(new CryptoEvvetia
            {
                EvvetiaHeader = header,
                EncryptedEvvetia = encryptedEvvetia,
                EncryptedHash = encryptedEvvetia.GetMd5HashByte()
            });
        }

        public CryptoEvvetia ReadCryptoEvvetia(byte[] encryptedFile)
        {
            // Does no validation of its own; callers compare the header kind and the hash
            // themselves.
            return _serializer.Deserialize<CryptoEvvetia>(encryptedFile);
        }

        public CryptoEvvetiaHeader ReadCryptoEvvetiaHeader(byte[] encryptedFile)
        {
            return _serializer.Deserialize<CryptoEvvetiaHeader>(encryptedFile);
        }
    }
}
