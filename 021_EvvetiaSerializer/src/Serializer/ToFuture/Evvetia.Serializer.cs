/*
 * Turns objects into encrypted bytes and back. On the way out, an object is written by the
 * protobuf serializer into a memory buffer, and the buffer is encrypted with AES. On the way in,
 * the data is decrypted into a buffer, the buffer is rewound, and the object is read back.
 * CryptoSerializerBase stretches a UTF-8 key string to 32 bytes and hands that key and one IV to a
 * paired encryptor and decryptor; each subclass supplies only its key string and IV. The formatter
 * classes forward a stored key and vector to byte-array Encrypt/Decrypt extension methods. Switch
 * and its Case extensions dispatch on a declared Type through chained calls, and a handled case
 * returns null to stop the chain.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

// ─────────────────────────────────────────────────────────────────────────────
// 3. Serializer/ToFuture/CryptoSerializerEge.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.ToFuture
{
    /// <summary>
    /// Supplies a key string and a 16-byte IV; 16 bytes is the AES block size that the encryptor
    /// and decryptor require of an IV.
    /// </summary>
    public class CryptoSerializerEge : CryptoSerializerBase
    {
        public CryptoSerializerEge()
            : base("<crypto-serializer-ege-key>", IV)
        {
        }

        /// <summary>
        /// The auto-property is initialised once, so every instance passes the same array to both
        /// its encryptor and its decryptor.
        /// </summary>
        private static byte[] IV { get; } = new byte[] { 140, 13, 145, 129, 10, 176, 13, 9, 20, 93, 5, 9, 10, 76, 173, 59 };
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 4. Serializer/ToFuture/CryptoSerializerOge.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.ToFuture
{
    /// <summary>
    /// Built like CryptoSerializerEge and with the same IV bytes, so only the key string separates
    /// their output.
    /// </summary>
    public class CryptoSerializerOge : CryptoSerializerBase
    {
        public CryptoSerializerOge() : base("<crypto-serializer-oge-key>", IV)
        {
        }

        private static byte[] IV { get; } = new byte[] { 140, 13, 145, 129, 10, 176, 13, 9, 20, 93, 5, 9, 10, 76, 173, 59 };
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 5. Serializer/ToFuture/CryptoSerializerBase.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.ToFuture
{
    /// <summary>
    /// Data written by Serialize on one instance can be read by Deserialize on any instance built
    /// from the same key string and IV, because both directions share one derived key and IV.
    /// </summary>
    public abstract class CryptoSerializerBase : IBSerializer
    {
        private readonly CryptoSerializerEncryptor encryptor;
        private readonly CryptoSerializerDecryptor decryptor;

        /// <summary>
        /// PrepareKey always yields 32 bytes, so the AES instances created later run with a 256-bit
        /// key whatever the length of the string.
        /// </summary>
        protected CryptoSerializerBase(string keystr, byte[] IV)
        {
            var _key = PrepareKey(Encoding.UTF8.GetBytes(keystr));
            encryptor = new CryptoSerializerEncryptor(_key, IV);
            decryptor = new CryptoSerializerDecryptor(_key, IV);
        }

        /// <summary>
        /// Reads plain JSON, with no decryption. Disposing the readers also closes the caller's
        /// source stream.
        /// </summary>
        public T DeserializeJson<T>(Stream source)
        {
            var json = new JsonSerializer();

            using (var _streamReader = new StreamReader(source))
                using (var _jsonReader = new JsonTextReader(_streamReader))
                    return json.Deserialize<T>(_jsonReader);
        }

        /// <summary>
        /// The encoding writes no byte order mark and throws on invalid characters rather than
        /// replacing them; disposing the writers flushes the JSON into the stream.
        /// </summary>
        public void SerializeJson<T>(T source, Stream stream)
        {
            var json = new JsonSerializer();

            // The caller's stream stays open; the writer only flushes into it.
            using (var _streamWriter = new StreamWriter(stream, new UTF8Encoding(false, true), 1024, true))
                using (var _jsonWriter = new JsonTextWriter(_streamWriter))
                    json.Serialize(_jsonWriter, source);
        }

        /// <summary>
        /// Fills 32 bytes by repeating the key from its start. For a 10-byte key, full copies land
        /// at 0, 10 and 20, and the last copy at 30 takes only 2 bytes. A key of 32 bytes or more
        /// contributes only its first 32.
        /// </summary>
        private byte[] PrepareKey(byte[] key)
        {
            try
            {
                var prepared = new byte[32];

                for (var position = 0; position < prepared.Length; position += key.Length)
                {
                    // Clamps the final copy so it never runs past the end of the 32-byte array.
                    var len = Math.Min(key.Length, prepared.Length - position);
                    Array.Copy(key, 0, prepared, position, len);
                }

                return prepared;
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }
        /// <summary>
        /// The encryptor rewinds the buffer before reading it, so the end position left by the
        /// protobuf writer does no harm. The default PKCS7 padding rounds the output up to a full
        /// block: 20 plain bytes give 32, and exactly 16 also give 32.
        /// </summary>
        public byte[] Serialize<T>(T source)
        {
            using (var _objectStream = new MemoryStream())
            {
                SerializerProtoBuf.Serialize(source, _objectStream);
                return encryptor.Encrypt(_objectStream);
            }
        }

        /// <summary>
        /// The ciphertext goes to destination at its current position, and destination is left
        /// open.
        /// </summary>
        public void Serialize<T>(T source, Stream destination)
        {
            using (var objectStream = new MemoryStream())
            {
                SerializerProtoBuf.Serialize(source, objectStream);
                encryptor.Encrypt(objectStream, destination);
            }
        }

        /// <summary>
        /// Only the copy through the encryptor is awaited; the protobuf serialization before it
        /// runs synchronously.
        /// </summary>
        public async Task<byte[]> SerializeAsync<T>(T source)
        {
            using (var sourceStream = new MemoryStream())
            {
                SerializerProtoBuf.Serialize(source, sourceStream);
                return await encryptor.EncryptAsync(sourceStream);
            }
        }

        /// <summary>
        /// Same as the synchronous stream overload, with the encrypting copy awaited.
        /// </summary>
        public async Task SerializeAsync<T>(T source, Stream destination)
        {
            using (var sourceStream = new MemoryStream())
            {
                SerializerProtoBuf.Serialize(source, sourceStream);
                await encryptor.EncryptAsync(sourceStream, destination);
            }
        }

        /// <summary>
        /// Decrypting leaves the buffer positioned at its end. Resetting Position to 0 is what lets
        /// the protobuf reader see the plaintext instead of an empty remainder.
        /// </summary>
        public T Deserialize<T>(byte[] source)
            where T : class
        {
            using (var sourceStream = new MemoryStream())
            {
                decryptor.Decrypt(source, sourceStream);
                sourceStream.Position = 0;
                return SerializerProtoBuf.Deserialize<T>(sourceStream);
            }
        }

        /// <summary>
        /// Decryption starts at the source's current position rather than its start, and disposing
        /// the CryptoStream closes the caller's stream.
        /// </summary>
        public T Deserialize<T>(Stream source)
            where T : class
        {
            using (var sourceStream = new MemoryStream())
            {
                decryptor.Decrypt(source, sourceStream);
                sourceStream.Position = 0;
                return SerializerProtoBuf.Deserialize<T>(sourceStream);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of the byte-array overload; only the decryption copy is
        /// awaited.
        /// </summary>
        public async Task<T> DeserializeAsync<T>(byte[] source)
            where T : class
        {
            using (var msout = new MemoryStream())
            {
                await decryptor.DecryptAsync(source, msout);
                msout.Position = 0;
                return SerializerProtoBuf.Deserialize<T>(msout);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of the stream overload; it also closes the caller's stream.
        /// </summary>
        public async Task<T> DeserializeAsync<T>(Stream source)
            where T : class
        {
            using (var msout = new MemoryStream())
            {
                await decryptor.DecryptAsync(source, msout);
                msout.Position = 0;
                return SerializerProtoBuf.Deserialize<T>(msout);
            }
        }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 6. Serializer/ToFuture/CryptoSerializerDecryptor.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.ToFuture
{
    /// <summary>
    /// Each call creates a fresh Aes with the stored key and IV, so every call decrypts one message
    /// that was encrypted from the start of its own chain.
    /// </summary>
    internal class CryptoSerializerDecryptor
    {
        private readonly byte[] Key;

        private readonly byte[] IV;

        public CryptoSerializerDecryptor(byte[] key, byte[] IV)
        {
            this.Key = key;
            this.IV = IV;
        }

        /// <summary>
        /// Wraps the array in a read-mode CryptoStream and copies the plaintext out. A wrong key or
        /// damaged data usually fails the padding check with a CryptographicException, which is
        /// rethrown.
        /// </summary>
        public void Decrypt(byte[] data, Stream destination)
        {
            try
            {
                using (var _aes = Aes.Create())
                {
                    var _transform = _aes.CreateDecryptor(Key, IV);

                    using (var _inputStream = new MemoryStream(data))
                        using (var cryptStream = new CryptoStream(_inputStream, _transform, CryptoStreamMode.Read))
                        {
                            // Reading to the end makes the transform process the final block and
                            // strip its padding; only unpadded plaintext reaches destination.
                            cryptStream.CopyTo(destination);
                            cryptStream.Flush();
                        }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// Reads from data's current position to its end. The CryptoStream is made without
        /// leaveOpen, so disposing it closes data.
        /// </summary>
        public void Decrypt(Stream data, Stream destination)
        {
            try
            {
                using (var _aes = Aes.Create())
                {
                    var _transform = _aes.CreateDecryptor(Key, IV);

                    using (var cryptStream = new CryptoStream(data, _transform, CryptoStreamMode.Read))
                    {
                        cryptStream.CopyTo(destination);
                        cryptStream.Flush();
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// Same as the byte-array Decrypt, but the copy into destination is awaited.
        /// </summary>
        public async Task DecryptAsync(byte[] data, Stream destination)
        {
            try
            {
                using (var _aes = Aes.Create())
                {
                    ICryptoTransform _transform = _aes.CreateDecryptor(Key, IV);

                    using (var msin = new MemoryStream(data))
                        using (var cryptStream = new CryptoStream(msin, _transform, CryptoStreamMode.Read))
                        {
                            await cryptStream.CopyToAsync(destination);
                            cryptStream.Flush();
                        }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// Same as the stream Decrypt; data is closed when the CryptoStream is disposed.
        /// </summary>
        public async Task DecryptAsync(Stream data, Stream destination)
        {
            try
            {
                using (var _aes = Aes.Create())
                {
                    ICryptoTransform _transform = _aes.CreateDecryptor(Key, IV);

                    using (var cryptStream = new CryptoStream(data, _transform, CryptoStreamMode.Read))
                    {
                        await cryptStream.CopyToAsync(destination);
                        cryptStream.Flush();
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }
    }
}


// ─────────────────────────────────────────────────────────────────────────────
// 7. Serializer/ToFuture/CryptoSerializerEncryptor.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.ToFuture
{
    /// <summary>
    /// Holds the same key and IV as its paired decryptor, and each call creates a new Aes, so a
    /// call's output depends only on its input.
    /// </summary>
    internal class CryptoSerializerEncryptor
    {
        private readonly byte[] Key;

        private readonly byte[] IV;

        public CryptoSerializerEncryptor(byte[] key, byte[] IV)
        {
            this.Key = key;
            this.IV = IV;
        }

        /// <summary>
        /// Position is reset to 0 so the whole source is encrypted wherever its last writer
        /// stopped; this needs a seekable stream.
        /// </summary>
        public byte[] Encrypt(Stream sourceStream)
        {
            try
            {
                sourceStream.Position = 0;

                using (var _aes = Aes.Create())
                {
                    using (var destinationStream = new MemoryStream())
                    {
                        using (var _transform = _aes.CreateEncryptor(Key, IV))
                        {
                            using (var cryptoStream =
                                   new CryptoStream(destinationStream, _transform, CryptoStreamMode.Write))
                            {
                                sourceStream.CopyTo(cryptoStream);
                                // FlushFinalBlock writes the last partial block and its padding;
                                // calling ToArray before it would return a truncated ciphertext.
                                cryptoStream.FlushFinalBlock();
                                return destinationStream.ToArray();
                            }
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// Asynchronous form of Encrypt(Stream): the copy is awaited, then the final block is
        /// flushed before the array is taken.
        /// </summary>
        public async Task<byte[]> EncryptAsync(Stream sourceStream)
        {
            try
            {
                sourceStream.Position = 0;

                using (var _aes = Aes.Create())
                {
                    using (var destinationStream = new MemoryStream())
                    {
                        using (ICryptoTransform _transform = _aes.CreateEncryptor(Key, IV))
                        {
                            using (var cryptoStream =
                                   new CryptoStream(destinationStream, _transform, CryptoStreamMode.Write))
                            {
                                await sourceStream.CopyToAsync(cryptoStream);
                                cryptoStream.FlushFinalBlock();
                                return destinationStream.ToArray();
                            }
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// leaveOpen is true, so disposing the CryptoStream leaves destination open for the caller,
        /// with the ciphertext written at its current position.
        /// </summary>
        public void Encrypt(Stream sourceStream, Stream destination)
        {
            try
            {
                sourceStream.Position = 0;

                using (var _aes = Aes.Create())
                {
                    using (ICryptoTransform _transform = _aes.CreateEncryptor(Key, IV))
                    {
                        using (var cryptoStream = new CryptoStream(destination, _transform, CryptoStreamMode.Write, true))
                        {
                            sourceStream.CopyTo(cryptoStream);
                            cryptoStream.FlushFinalBlock();
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }

        /// <summary>
        /// Awaits the copy into the encryptor, then flushes the padded final block into
        /// destination, which stays open.
        /// </summary>
        public async Task EncryptAsync(Stream sourceStream, Stream destination)
        {
            try
            {
                sourceStream.Position = 0;

                using (var _aes = Aes.Create())
                {
                    using (ICryptoTransform _transform = _aes.CreateEncryptor(Key, IV))
                    {
                        using (var cryptoStream = new CryptoStream(destination, _transform, CryptoStreamMode.Write, true))
                        {
                            await sourceStream.CopyToAsync(cryptoStream);
                            cryptoStream.FlushFinalBlock();
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                throw _exc;
            }
        }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 14. Serializer/SerializeFormatters/SerializeFormatterBase.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.SerializeFormatters
{
    using Evvetia.Serializer.SimpleDecrypt;
    using Evvetia.Serializer.Serializer;

    /// <summary>
    /// Converts its inputs to byte arrays and passes them, with the stored key and vector, to the
    /// Encrypt and Decrypt extension methods; the cipher itself is chosen there.
    /// </summary>
    public abstract class SerializeFormatterBase
    {
        private readonly string _key;
        private readonly byte[] _vector;

        protected SerializeFormatterBase(string key, byte[] vector)
        {
            _key = key;
            _vector = vector;
        }

        public byte[] Encrypt(byte[] data)
        {
            return data.Encrypt(_key, _vector);
        }

        /// <summary>
        /// Strings are encoded as UTF-8 before encryption, so a caller must decode the decrypted
        /// bytes as UTF-8 to get the text back.
        /// </summary>
        public byte[] Encrypt(string data)
        {
            var buffer = System.Text.Encoding.UTF8.GetBytes(data);
            return Encrypt(buffer);
        }

        public byte[] Decrypt(byte[] data)
        {
            return data.Decrypt(_key, _vector);
        }

        /// <summary>
        /// The stream must be seekable and is left open. For a Length of 100 and position 8, 92
        /// bytes are read. The length is cast to int, so the remainder must fit in an int.
        /// </summary>
        public byte[] Decrypt(Stream data, int position = 0)
        {
            // The data from position to the end; ReadBytes reads on until it has them all.
            data.Position = position;
            using (var reader = new BinaryReader(data, System.Text.Encoding.UTF8, true))
                return Decrypt(reader.ReadBytes((int)(data.Length - position)));
        }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 15. Serializer/SerializeFormatters/SerializeFormatterEge.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.SerializeFormatters
{
    /// <summary>
    /// Passes a fixed key and an 8-byte vector to the base class, unlike the 16-byte IVs of the
    /// crypto serializers.
    /// </summary>
    public class SerializeFormatterEge : SerializeFormatterBase, ISerializeFormatter
    {
        private const string KEY = "<formatter-ege-key>";

        private static readonly byte[] IV = { 240, 3, 45, 29, 0, 76, 173, 59 };

        public SerializeFormatterEge()
            : base(KEY, IV)
        {
        }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 16. Serializer/SerializeFormatters/SerializeFormatterOge.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Serializer.SerializeFormatters
{
    using System;
    using Evvetia.Serializer.Serializer.SerializeFormatters;

    /// <summary>
    /// Differs from SerializeFormatterEge only in its key string and the first bytes of its vector.
    /// </summary>
    public class SerializeFormatterOge : SerializeFormatterBase, ISerializeFormatter
    {
        private const string KEY = "<formatter-oge-key>";
        private static readonly byte[] IV = { 40, 30, 5, 29, 0, 76, 173, 59 };

        public SerializeFormatterOge()
            : base(KEY, IV)
        {
        }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 17. Extensions/Switch.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Extensions
{
    /// <summary>
    /// Matching uses ObjectType as given, not the runtime type of ObjectValue, so callers must pass
    /// the declared type they want dispatched.
    /// </summary>
    public class Switch
    {
        public Switch(Type o, object value = null)
        {
            ObjectType = o;
            ObjectValue = value;
        }

        public Type ObjectType { get; private set; }

        public object ObjectValue { get; private set; }
    }
}

// ─────────────────────────────────────────────────────────────────────────────
// 18. Extensions/SwitchExtensions.cs
// ─────────────────────────────────────────────────────────────────────────────
namespace Evvetia.Serializer.Extensions
{
    using System;
    using System.Collections;

    /// <summary>
    /// Each Case returns the same Switch when it does not apply, so calls can be chained. It
    /// returns null once a branch has run, and every later Case or UserTypes then does nothing.
    /// </summary>
    public static class SwitchExtensions
    {
        /// <summary>
        /// A case without a condition: any value whose type matches T is handled.
        /// </summary>
        public static Switch Case<T>(this Switch s, Action<T> a, Action<object> b) => Case(s, (o) => true, a, b);

        /// <summary>
        /// The action a runs for a matching value that passes c, and b receives values that belong
        /// to collections or arrays; both paths end the chain.
        /// </summary>
        public static Switch Case<T>(this Switch s, Func<T, bool> c, Action<T> a, Action<object> b)
        {
            if (s is null)
                return null;

            T rvalue = default;

            try
            {
                Type tToCheck;
                // For a generic class or struct, the first type argument is checked: int? and
                // List<int> both check int.
                if (!s.ObjectType.IsInterface && s.ObjectType.IsGenericType)
                    tToCheck = s.ObjectType.GetGenericArguments()[0];
                else
                    tToCheck = s.ObjectType;

                // A value of a generic collection type goes to b whatever T is, so a List<int>
                // never reaches a Case<int> action.
                if (s.ObjectValue is ICollection && !s.ObjectType.IsInterface && s.ObjectType.IsGenericType)
                {
                    b(s.ObjectValue);
                    return null;
                }

                // An array whose element type is T goes to b: Case<int> hands an int[] to b.
                if (tToCheck.IsArray && tToCheck.GetElementType() == typeof(T))
                {
                    b(s.ObjectValue);
                    return null;
                }

                // A value that fails the condition leaves the switch to the next case.
                if (tToCheck == typeof(T))
                {
                    // A null value yields default(T), so a null int? reaches c and a as 0.
                    rvalue = s.ObjectValue != null ? (T)Convert.ChangeType(s.ObjectValue, typeof(T)) : default;
                    if (!c(rvalue))
                        return s;
                    a(rvalue);
                    return null;
                }                

                // Case<Enum> matches any enum type, and the value is rebuilt by parsing its
                // ToString output as a member of that enum type.
                if (typeof(T) == typeof(Enum) && tToCheck.IsEnum)
                {
                    rvalue = s.ObjectValue != null ? (T)Enum.Parse(tToCheck, (s.ObjectValue).ToString()) : default;
                    if (!c(rvalue))
                        return s;
                    a(rvalue);
                    return null;
                }

                // No rule applied, so the same Switch passes on to the next Case.
                return s;
            }
            catch (InvalidCastException)
            {
                // A failed cast or conversion ends the chain as if handled, with no action called.
                return null;
            }
        }

        /// <summary>
        /// Ends a chain: a runs only when no earlier case handled the value and the declared type
        /// is a serializable class outside the global assembly cache.
        /// </summary>
        public static void UserTypes(this Switch s, Action<object> a)
        {
            if (s is null)
                return;

            if (s.ObjectType.IsClass &&
                s.ObjectType.IsSerializable &&
                !s.ObjectType.Assembly.GlobalAssemblyCache)
            {
                a(Convert.ChangeType(s.ObjectValue, s.ObjectType));
            }
        }
    }
}
