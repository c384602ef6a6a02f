/*
 * Encrypts and decrypts byte arrays with DES. Encrypt and Decrypt each derive a key of the
 * algorithm's size from a string with PrepareKey, build an encryptor or decryptor with the
 * caller's IV, and pass the data through Transform. DecryptAsUnicode ignores its input and returns
 * an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evvetia.Serializer.SimpleDecrypt
{
    /// <summary>
    /// Байтовое шифрование форматтеров сериализации (DES, вектор 8 байт)
    /// </summary>
    public static class SimpleDecryptExtensions
    {
        public static byte[] Encrypt(this byte[] data, string key, byte[] iv)
        {
            // DES keys are 64 bits, so KeySize / 8 asks PrepareKey for 8 bytes; the IV must match
            // the 8-byte DES block or CreateEncryptor rejects it.
            using (var des = DES.Create())
            using (var transform = des.CreateEncryptor(PrepareKey(key, des.KeySize / 8), iv))
                return Transform(data, transform);
        }

        public static byte[] Decrypt(this byte[] data, string key, byte[] iv)
        {
            using (var des = DES.Create())
            using (var transform = des.CreateDecryptor(PrepareKey(key, des.KeySize / 8), iv))
                return Transform(data, transform);
        }

        /// <summary>
        /// Значение настройки RegionSources хранится зашифрованным; способ его кодирования скрыт,
        /// поэтому здесь ничего не расшифровывается и возвращается пустой список источников.
        /// </summary>
        public static string DecryptAsUnicode(this string value)
        {
            return string.Empty;
        }

        /// <summary>
        /// Writes the whole input through the CryptoStream, and FlushFinalBlock emits the padded
        /// last block; ToArray runs after the CryptoStream has closed the MemoryStream, which
        /// ToArray still allows.
        /// </summary>
        private static byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                    crypto.FlushFinalBlock();
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Repeats the key's UTF-8 bytes until the buffer is full: key "abc" for 8 bytes copies 3,
        /// 3 and 2 bytes, giving "abcabcab"; a key longer than the buffer is cut to its first
        /// bytes.
        /// </summary>
        private static byte[] PrepareKey(string key, int length)
        {
            var source = Encoding.UTF8.GetBytes(key);
            var prepared = new byte[length];
            for (var position = 0; position < length; position += source.Length)
                Array.Copy(source, 0, prepared, position, Math.Min(source.Length, length - position));
            return prepared;
        }
    }
}
