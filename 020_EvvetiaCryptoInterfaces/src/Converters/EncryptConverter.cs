/*
 * Packs encrypted message data into a single byte array and back. The layout is the payload length
 * as an Int32, then the payload bytes, then the exported keys as one JSON string. ToObject must
 * read the fields in the same order that ToBytes writes them.
 */
using Evvetia.Crypto.Interfaces.Entities;
using System.IO;
using System.Text.Json;

namespace Evvetia.Crypto.Interfaces.Converters
{
    public static class EncryptConverter
    {
        public static byte[] ToBytes(this EncryptedMessageData item)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The Int32 prefix tells ToObject how many payload bytes to read before the
                    // JSON.
                    bw.Write(item.Data.Length);
                    bw.Write(item.Data);
                    // BinaryWriter prefixes the string with its own encoded length, which
                    // ReadString reads back.
                    bw.Write(JsonSerializer.Serialize(item.ExpordetKey));
                    return ms.ToArray();
                }
            }
        }

        public static EncryptedMessageData ToObject(this byte[] item)
        {
            EncryptedMessageData encryptedMessageData = new EncryptedMessageData();

            using (MemoryStream ms = new MemoryStream(item))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    int c = br.ReadInt32();
                    encryptedMessageData.Data        = br.ReadBytes(c);
                    encryptedMessageData.ExpordetKey = JsonSerializer.Deserialize<ExportedKey[]>(br.ReadString());
                    return encryptedMessageData;
                }
            }
        }
    }
}
