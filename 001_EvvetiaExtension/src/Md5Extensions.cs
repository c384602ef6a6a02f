/*
 * Computes MD5 hashes of byte arrays, UTF-8 text and streams, as raw bytes or as lowercase hex.
 * The text overload encodes to bytes and reuses the byte overload, and the stream overload seeks
 * and then hashes. All hex output passes through ToHex.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evvetia.Extension
{
    /// <summary>
    /// MD5 хеши: байты, строка в шестнадцатеричном виде (32 символа)
    /// </summary>
    public static class Md5Extensions
    {
        public static byte[] GetMd5HashByte(this byte[] data)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(data);
        }

        public static string GetMd5Hash(this byte[] data)
        {
            return ToHex(data.GetMd5HashByte());
        }

        public static string GetMd5Hash(this string text)
        {
            return Encoding.UTF8.GetBytes(text).GetMd5Hash();
        }

        /// <summary>
        /// Хеш потока от позиции position до конца; поток остается в конце
        /// </summary>
        public static string GetMd5Hash(this Stream stream, long position = 0)
        {
            // Setting Position needs a stream that supports seeking, so a non-seekable stream
            // fails here before anything is hashed.
            stream.Position = position;
            using (var md5 = MD5.Create())
                return ToHex(md5.ComputeHash(stream));
        }

        private static string ToHex(byte[] hash)
        {
            // Each byte becomes two lowercase hex digits, so a 16-byte hash gives 32 characters;
            // byte 10, for example, becomes "0a".
            var sb = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
