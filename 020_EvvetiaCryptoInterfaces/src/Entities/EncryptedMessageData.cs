/*
 * Encrypted payload together with the exported session keys that belong to it.
 */
namespace Evvetia.Crypto.Interfaces.Entities
{
    public class EncryptedMessageData
    {
        public byte[]        Data        { get; set; }
        public ExportedKey[] ExpordetKey { get; set; }
    }
}
