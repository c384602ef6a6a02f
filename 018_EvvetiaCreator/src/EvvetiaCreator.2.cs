/*
 * Writes and reads the binary bundles that carry an exam variant's PDF, XML metadata and voice
 * recordings, and opens the hashed containers that wrap an encrypted variant. CreateEvvetia writes
 * a length-prefixed layout that ReadEvvetia parses back in the same order. The Read…Header methods
 * deserialize a CryptoEvvetia, either through the injected ICryptoEvvetiaCreator or straight from
 * the serializer. They accept it only if its header ValidationKey is one of the kinds that method
 * allows and the stored hash equals the MD5 of the encrypted payload, then stamp the source file
 * name on the header. The header readers catch exceptions and return null, logging them when a
 * logger was supplied.
 */
using System;
using System.IO;
using Files.Core;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Entities.Entity;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using System.Linq;
using ILogger = Evvetia.Common.Infrastructure.ILogger;

namespace Evvetia.Creator
{
    using Evvetia.Integrations;
    using System.Collections.Generic;

    /// <inheritdoc />
    public class EvvetiaCreator : IEvvetiaCreator
    {
        /// <summary>
        /// Turns raw bytes into a CryptoEvvetia for the full print, full listening and voice header
        /// readers; the other readers call _serializer directly on a stream.
        /// </summary>
        private readonly ICryptoEvvetiaCreator _cryptoEvvetia;
        private readonly IBSerializer _serializer;
        /// <summary>
        /// May be null; each use goes through ?., so logging is skipped when no logger was given.
        /// </summary>
        private readonly ILogger _logger;

        public EvvetiaCreator(ICryptoEvvetiaCreator cryptoEvvetia, IBSerializer serializer, ILogger logger)
        {
            _cryptoEvvetia = cryptoEvvetia;
            _serializer = serializer;
            _logger = logger;
        }

        /// <summary>
        /// Builds an instance with no logger, so errors still become null results but are not
        /// recorded anywhere.
        /// </summary>
        public EvvetiaCreator(ICryptoEvvetiaCreator cryptoEvvetia, IBSerializer serializer) : this(cryptoEvvetia, serializer, null)
        {
        }

        /// <summary>
        /// Layout: pdf, xml, wave count with each serialized wave, registration numbers, subject,
        /// region, ticks, variant. ReadEvvetia reads the same order, so both must change together.
        /// </summary>
        public void CreateEvvetia(byte[] pdf, byte[] xml, VoiceEvvetiaRegistration[] registrationNumbers, int subjectCode,
            int region,
            DateTime examDate, int variantCode, Stream saveTo, IEnumerable<VoiceEvvetiaWav> waves = null)
        {
            // The writer is never disposed, so saveTo stays open for the caller to flush or close.
            BinaryWriter writer = new BinaryWriter(saveTo);
            byte[] bytes = null;

            // Each blob is prefixed by its length as a four-byte little-endian Int32, which
            // ReadEvvetia reads back before calling ReadBytes with that count.
            writer.Write(pdf.Length);
            writer.Write(pdf);
            writer.Write(xml.Length);
            writer.Write(xml);

            if (waves != null)
            {
                // Null waves are written as a count of 0, the same as an empty sequence, and
                // ReadEvvetia then leaves VoiceEvvetiaWav unset.
                writer.Write(waves.Count());
                // Count() has already walked waves once before this loop walks it again, so the
                // sequence must yield the same items both times or the written count will not
                // match the records that follow.
                foreach (var wav in waves)
                {
                    // Each wave is serialized on its own and length-prefixed, so the reader can
                    // deserialize them one at a time.
                    bytes = _serializer.Serialize(wav);
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                }
            }
            else
            {
                writer.Write(0);
            }

            // Registration numbers go in as one serialized array rather than as separate records.
            bytes = _serializer.Serialize(registrationNumbers);
            writer.Write(bytes.Length);
            writer.Write(bytes);
            writer.Write(subjectCode);
            writer.Write(region);
            // Only the Int64 tick count is stored, not the DateTimeKind, so ReadEvvetia gets back
            // a DateTime whose Kind is Unspecified.
            writer.Write(examDate.Ticks);
            writer.Write(variantCode);
        }

        public CryptoEvvetia ReadFullPrintHeader(FileInfo file)
        {
            // Set only when the read throws, so the finally block logs completion for every run
            // that did not throw, including runs that returned null because validation rejected
            // the bundle.
            var flag = false;
            try
            {
                _logger?.Info($"Read Evvetia Header from file {file.FullName}");
                // The byte-array overload catches its own errors, so this catch sees failures
                // raised while opening or reading the file.
                return ReadFullPrintHeader(file.OpenRead(), file.FullName);
            }
            catch (Exception e)
            {
                flag = true;
                _logger?.Error($"Read Evvetia Header from file {file.FullName} completed with error.", e);
                return null;
            }
            finally
            {
                if (!flag) _logger?.Info($"Read Evvetia Header from file {file.FullName} completed.");
            }
        }

        /// <summary>
        /// Чтение заголовка КИМа
        /// </summary>
        /// <param name="evvetia"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public CryptoEvvetia ReadOge20Header(byte[] evvetia, string fileName)
        {
            try
            {
                using (var ms = new MemoryStream(evvetia))
                {
                    // Only a bundle whose header kind is Oge20Print and whose hash matches gets
                    // through; anything else comes back as null.
                    var cryptoEvvetia = ReadEvvetiaHeader(ms, EvvetiaValidationConst.Oge20Print);
                    if (cryptoEvvetia == null) return null;
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetia ReadFullPrintHeader(byte[] evvetia, string fileName)
        {
            try
            {
                // A bundle is accepted only if the header type is Full or PrintEvvetia and the stored
                // hash matches the MD5 of the encrypted payload. Any mismatch returns null, the
                // same as an exception.
                var cryptoEvvetia = _cryptoEvvetia.ReadCryptoEvvetia(evvetia);
                if (cryptoEvvetia != null
                    && (cryptoEvvetia.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.Full
                        || cryptoEvvetia.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.PrintEvvetia) &&
                    cryptoEvvetia.EncryptedHash.IsCollectionsEquals(cryptoEvvetia.EncryptedEvvetia.GetMd5HashByte()))
                {
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }

                return null;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetia ReadFullListeningHeader(byte[] evvetia, string fileName)
        {
            try
            {
                var cryptoEvvetia = _cryptoEvvetia.ReadCryptoEvvetia(evvetia);
                // Accepts only the Listening kind, which is a different key from the
                // WithSoundAudition kind that ReadListenningHeader checks.
                if (cryptoEvvetia != null && cryptoEvvetia.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.Listening &&
                    cryptoEvvetia.EncryptedHash.IsCollectionsEquals(cryptoEvvetia.EncryptedEvvetia.GetMd5HashByte()))
                {
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }

                return null;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetia ReadFullPrintHeader(Stream evvetia, string fileName)
        {
            // Reads the whole stream into memory and defers to the byte-array overload; an
            // exception thrown while reading the stream itself is not caught here.
            return ReadFullPrintHeader(evvetia.ReadFully(true), fileName);
        }

        public CryptoEvvetia ReadVoiceHeader(byte[] evvetia, string fileName)
        {
            try
            {
                using (var ms = new MemoryStream(evvetia))
                {
                    // The stream overload does the kind and hash checks; this wrapper only adds a
                    // catch around creating the MemoryStream.
                    return ReadVoiceHeader(ms, fileName);
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetia ReadVoiceHeader(FileInfo file)
        {
            try
            {
                using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                {
                    return ReadVoiceHeader(fs, file.FullName);
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetia ReadVoiceHeader(Stream evvetia, string fileName)
        {
            try
            {
                // Only the Voice header kind with a matching MD5 is accepted; any other kind
                // returns null without logging.
                var cryptoEvvetia = _cryptoEvvetia.ReadCryptoEvvetia(evvetia.ReadFully(true));
                if (cryptoEvvetia != null && cryptoEvvetia.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.Voice &&
                    cryptoEvvetia.EncryptedHash.IsCollectionsEquals(cryptoEvvetia.EncryptedEvvetia.GetMd5HashByte()))
                {
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }

                return null;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        /// <summary>
        /// Чтение заголовка КЕГЭ
        /// </summary>
        /// <param name="evvetia"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public CryptoEvvetia ReadKegeHeader(byte[] evvetia, string fileName)
        {
            try
            {
                using (var ms = new MemoryStream(evvetia))
                {
                    // Uses the Keg kind, with the hash check done inside ReadEvvetiaHeader.
                    var cryptoEvvetia = ReadEvvetiaHeader(ms, EvvetiaValidationConst.Keg);
                    if (cryptoEvvetia == null) return null;
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetiaHeader ReadKegeMetadata(FileInfo file)
        {
            try
            {
                using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                {
                    // Reads only the header form of the container, so the header kind is checked
                    // but no payload hash is compared.
                    var cryptoEvvetia = ReadKegeMetadata(fs, EvvetiaValidationConst.Keg);
                    if (cryptoEvvetia == null) return null;
                    cryptoEvvetia.EvvetiaHeader.FileName = file.FullName;
                    return cryptoEvvetia;
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        /// <summary>
        /// Чтение заголовка кима ЕГЭ
        /// </summary>
        /// <param name="evvetia"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public CryptoEvvetia ReadKegeHeader(Stream evvetia, string fileName)
        {
            try
            {
                // Rewinds before deserializing, so the stream must be seekable; a non-seekable
                // stream throws, and the catch turns that into null.
                evvetia.Position = 0;
                var cryptoEvvetia = ReadEvvetiaHeader(evvetia, EvvetiaValidationConst.Keg);
                if (cryptoEvvetia == null) return null;
                cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                return cryptoEvvetia;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }
        public CryptoEvvetia ReadKegeHeader(FileInfo file)
        {
            try
            {
                using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                {
                    return ReadKegeHeader(fs, file.FullName);
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }
        /// <summary>
        /// Чтение заголовка КИМа с поддержкой аудирования
        /// </summary>
        /// <param name="evvetia"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public CryptoEvvetia ReadListenningHeader(byte[] evvetia, string fileName)
        {
            try
            {
                using (var ms = new MemoryStream(evvetia))
                {
                    // WithSoundAudition is the only kind accepted here.
                    var cryptoEvvetia = ReadEvvetiaHeader(ms, EvvetiaValidationConst.WithSoundAudition);
                    if (cryptoEvvetia == null) return null;
                    cryptoEvvetia.EvvetiaHeader.FileName = fileName;
                    return cryptoEvvetia;
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        /// <summary>
        /// Распарсить полученный стрим на PDF, XML на стороне клиента
        /// </summary>
        /// <param name="fromStream"></param>
        /// <returns></returns>
        public VoiceEvvetiaItem ReadEvvetia(byte[] fromStream)
        {
            using (var ms = new MemoryStream(fromStream))
            {
                return ReadEvvetia(ms);
            }
        }

        public VoiceEvvetiaItem ReadEvvetia(Stream fromStream)
        {
            var result = new VoiceEvvetiaItem();
            // Disposing the BinaryReader also closes fromStream, so callers cannot reuse the
            // stream afterwards.
            using (var reader = new BinaryReader(fromStream))
            {
                byte[] bytes = null;
                // Fields are read in exactly the order CreateEvvetia writes them. A truncated
                // stream makes ReadInt32 throw EndOfStreamException, which is not caught here,
                // while ReadBytes just returns fewer bytes than asked for.
                var length = reader.ReadInt32();
                result.PdfEvvetia = reader.ReadBytes(length);

                length = reader.ReadInt32();
                result.Metadata = reader.ReadBytes(length);
                length = reader.ReadInt32();
                // A zero or negative count leaves VoiceEvvetiaWav unset instead of setting an empty
                // array.
                if (length > 0)
                {
                    var waves = new List<VoiceEvvetiaWav>();
                    for (var i = 0; i < length; i++)
                    {
                        var wavLength = reader.ReadInt32();
                        bytes = reader.ReadBytes(wavLength);
                        waves.Add(_serializer.Deserialize<VoiceEvvetiaWav>(bytes));
                    }

                    result.VoiceEvvetiaWav = waves.ToArray();
                }

                length = reader.ReadInt32();
                bytes = reader.ReadBytes(length);
                result.RegistrationNumbers = _serializer.Deserialize<VoiceEvvetiaRegistration[]>(bytes);
                result.SubjectCode = reader.ReadInt32();
                result.Region = reader.ReadInt32();
                // Rebuilt from raw ticks, so the result has DateTimeKind Unspecified whatever kind
                // was written.
                result.ExamDate = new DateTime(reader.ReadInt64());
                result.VariantCode = reader.ReadInt32();
            }

            return result;
        }



        /// <summary>
        /// Wraps the data and its metadata in an EvvetiaItem and serializes it; unlike the crypto
        /// containers, no hash is computed. ReadOge20Evvetia reverses this.
        /// </summary>
        public byte[] CreateOge20Evvetia(byte[] data, VariantMetaData metaData)
        {
            var evvetia = new EvvetiaItem()
                              {
                                  MetaData = metaData,
                                  Evvetia = data
                              };
            var serialize = _serializer.Serialize(evvetia);
            return serialize;
        }

        public EvvetiaItem ReadOge20Evvetia(Stream fs)
        {
            var evvetia = _serializer.Deserialize<EvvetiaItem>(fs);
            return evvetia;
        }

        public EvvetiaItem ReadOge20Evvetia(byte[] data)
        {
            using (var memory = new MemoryStream(data))
            {
                return ReadOge20Evvetia(memory);
            }
        }

        public CryptoEvvetia ReadEvvetiaHeader(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
        {
            // Discards the detected header kind, for callers that need only the validated result.
            return ReadEvvetiaHeader(fs, evvetiaValidationKey, out _);
        }

        public CryptoEvvetia ReadEvvetiaHeader(Stream fs, EvvetiaValidationConst[] evvetiaValidationKey, out EvvetiaValidationConst? headerType)
        {
            // Stays null if deserialization throws. Once the header is read, it holds the actual
            // kind even if the bundle is then rejected, so callers can tell an unreadable file
            // from one that was read but refused.
            headerType = default(EvvetiaValidationConst?);
            try
            {
                var cryptoEvvetia = _serializer.Deserialize<CryptoEvvetia>(fs);
                headerType = cryptoEvvetia.EvvetiaHeader.ValidationKey;
                // Both checks must pass: the kind must be in the allowed list, and EncryptedHash
                // must equal the MD5 of EncryptedEvvetia byte for byte. An empty allowed list
                // rejects everything.
                if (!evvetiaValidationKey.Contains(cryptoEvvetia.EvvetiaHeader.ValidationKey) ||
                    !cryptoEvvetia.EncryptedHash.IsCollectionsEquals(cryptoEvvetia.EncryptedEvvetia.GetMd5HashByte()))
                    return null;
                return cryptoEvvetia;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }

        public CryptoEvvetiaHeader ReadKegeMetadata(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
        {
            try
            {
                // Deserializes only the header form of the container, so unlike ReadEvvetiaHeader
                // there is no payload to hash and only the kind is checked.
                var cryptoEvvetia = _serializer.Deserialize<CryptoEvvetiaHeader>(fs);
                if (!evvetiaValidationKey.Contains(cryptoEvvetia.EvvetiaHeader.ValidationKey))
                    return null;
                return cryptoEvvetia;
            }
            catch (Exception e)
            {
                _logger?.Error(e, true);
                return null;
            }
        }
    }
}
