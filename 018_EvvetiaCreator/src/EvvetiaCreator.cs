using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Files.Core;
using Evvetia.Common.Infrastructure;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Entities.Entity;
using Evvetia.Entities.Packages;
using Evvetia.Creator.Package;
using Evvetia.Extension;
using Evvetia.Integrations.EvvetiaInterface;
using Evvetia.Serializer.Serializer;
using Evvetia.Integrations;

namespace Evvetia.Creator
{
	/// <summary>
	/// Public entry point that forwards every call unchanged to EvvetiaCreatorCore.
	/// </summary>
	public class EvvetiaCreator : IEvvetiaCreator
	{
		private readonly EvvetiaCreatorCore _core;

		public EvvetiaCreator(ICryptoEvvetiaCreator cryptoEvvetia, IBSerializer serializer, ILogger logger)
		{
			_core = new EvvetiaCreatorCore(cryptoEvvetia, serializer, logger);
		}

		/// <summary>
		/// With no logger, the core skips all logging because every log call is null-conditional.
		/// </summary>
		public EvvetiaCreator(ICryptoEvvetiaCreator cryptoEvvetia, IBSerializer serializer)
			: this(cryptoEvvetia, serializer, null)
		{
		}


		/// <summary>
		///     Creator  EVVETIA for printEvvetia
		/// </summary>
		/// <param name="xml">xml</param>
		/// <param name="registrationNumbers">Регистрационные номера</param>
		/// <param name="subjectCode">Код экзамена</param>
		/// <param name="saveTo">cохранение EVVETIA в stream</param>
		public void CreateEvvetia(byte[] pdf, byte[] xml, VoiceEvvetiaRegistration[] registrationNumbers, int subjectCode, int region, DateTime examDate, int variantCode, Stream saveTo, IEnumerable<VoiceEvvetiaWav> waves = null)
		{
			 _core.CreateEvvetia(pdf, xml, registrationNumbers, subjectCode, region, examDate, variantCode, saveTo, waves);
		}


		/// <summary>
		///     Считывает заголовок для печатного EVVETIA
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadFullPrintHeader(FileInfo file)
		{
			return _core.ReadFullPrintHeader(file);
		}

		/// <summary>
		///     Считывает заголовок для evvetia ОГЭ
		/// </summary>
		/// <param name="evvetia">Evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadOge20Header(byte[] evvetia, string fileName)
		{
			return _core.ReadOge20Header(evvetia, fileName);
		}

		/// <summary>
		///     Читает evvetia печатного варианта
		/// </summary>
		/// <param name="evvetia">evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadFullPrintHeader(byte[] evvetia, string fileName)
		{
			return _core.ReadFullPrintHeader(evvetia, fileName);
		}

		/// <summary>
		///     Читает evvetia аудиировария
		/// </summary>
		/// <param name="evvetia">evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadFullListeningHeader(byte[] evvetia, string fileName)
		{
			return _core.ReadFullListeningHeader(evvetia, fileName);
		}

		/// <summary>
		/// Чтение полной ПП варианта
		/// </summary>
		/// <param name="evvetia">Данные для чтения ПП варианта</param>
		/// <param name="fileName">Имя файла ПП</param>
		/// <returns>ПП варианта</returns>
		public CryptoEvvetia ReadFullPrintHeader(Stream evvetia, string fileName)
		{
			return _core.ReadFullPrintHeader(evvetia, fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadVoiceHeader(byte[] evvetia, string fileName)
		{
			 return _core.ReadVoiceHeader(evvetia, fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadVoiceHeader(FileInfo file)
		{
			return _core.ReadVoiceHeader(file);
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadVoiceHeader(Stream evvetia, string fileName)
		{
			return _core.ReadVoiceHeader(evvetia, fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadKegeHeader(byte[] evvetia, string fileName)
		{
			return _core.ReadKegeHeader(evvetia, fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetiaHeader ReadKegeMetadata(FileInfo file)
		{
			return _core.ReadKegeMetadata(file);
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadKegeHeader(Stream evvetia, string fileName)
		{
			return _core.ReadKegeHeader(evvetia, fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadKegeHeader(FileInfo file)
		{
			return _core.ReadKegeHeader(file);
		}


		/// <summary>
		///     Считывает заголовок для evvetia аудирования
		/// </summary>
		/// <param name="evvetia">Evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		public CryptoEvvetia ReadListenningHeader(byte[] evvetia, string fileName)
		{
			return _core.ReadListenningHeader(evvetia, fileName);
		}

		public VoiceEvvetiaItem ReadEvvetia(byte[] fromStream)
		{
			return _core.ReadEvvetia(fromStream);
		}

		public VoiceEvvetiaItem ReadEvvetia(Stream fromStream)
		{
			return _core.ReadEvvetia(fromStream);
		}


		/// <summary>
		///     Creator  EVVETIA для КИМ ОГЭ 20
		/// </summary>
		/// <param name="data">данные для создания EVVETIA</param>
		/// <param name="metaData">Информаци о подписи</param>
		public byte[] CreateOge20Evvetia(byte[] data, VariantMetaData metaData)
		{
			return _core.CreateOge20Evvetia(data, metaData);
		}

		/// <summary>
		///     Чтение КИМа ОГЭ 2.0
		/// </summary>
		/// <param name="fs">Данные со вкимом</param>
		/// <returns>Результат</returns>
		public EvvetiaItem ReadOge20Evvetia(Stream fs)
		{
			return _core.ReadOge20Evvetia(fs);
		}

		/// <summary>
		///     Чтение КИМа ОГЭ 2.0
		/// </summary>
		/// <param name="data">evvetia для чтения</param>
		/// <returns>Данные КИМа</returns>
		public EvvetiaItem ReadOge20Evvetia(byte[] data)
		{
			return _core.ReadOge20Evvetia(data);
		}

		/// <summary>
		///     Чтение лоигического заголовок криптованого Evvetia
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <returns>Данные Evvetia</returns>
		public CryptoEvvetia ReadEvvetiaHeader(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
		{
			return _core.ReadEvvetiaHeader(fs, evvetiaValidationKey);
		}

		/// <summary>
		/// Чтение лоигического заголовок криптованого Evvetia
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <param name="headerType">Тип валидации считанного Evvetia</param>
		/// <returns>Данные Evvetia</returns>
		public CryptoEvvetia ReadEvvetiaHeader(Stream fs, EvvetiaValidationConst[] evvetiaValidationKey, out EvvetiaValidationConst? headerType)
		{
			return _core.ReadEvvetiaHeader(fs, evvetiaValidationKey, out headerType);
		}

		/// <summary>
		///     Чтение метаданных КЕГЭ
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <returns>Данные Evvetia</returns>
		public CryptoEvvetiaHeader ReadKegeMetadata(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
		{
			return _core.ReadKegeMetadata(fs, evvetiaValidationKey);
		}


	}

	/// <summary>
	///     Creator  EVVETIA
	/// </summary>
	internal sealed class EvvetiaCreatorCore
	{
		/// <summary>
		/// The serializer used here must be the one that wrote the data. Headers, registration
		/// numbers and wave records are all read back with it.
		/// </summary>
		private readonly ICryptoEvvetiaCreator _cryptoEvvetia;
		private readonly ILogger _logger;
		private readonly IBSerializer _serializer;

		internal EvvetiaCreatorCore(ICryptoEvvetiaCreator cryptoEvvetia, IBSerializer serializer, ILogger logger)
		{
			_cryptoEvvetia = cryptoEvvetia;
			_serializer = serializer;
			_logger = logger;
		}


		/// <summary>
		///     Creator  EVVETIA
		/// </summary>
		/// <param name="xml">xml</param>
		/// <param name="registrationNumbers">Регистрационные номера</param>
		/// <param name="subjectCode">Код экзамена</param>
		/// <param name="saveTo">cохранение EVVETIA в stream</param>
		internal void CreateEvvetia(byte[] pdf, byte[] xml, VoiceEvvetiaRegistration[] registrationNumbers, int subjectCode, int region, DateTime examDate, int variantCode, Stream saveTo, IEnumerable<VoiceEvvetiaWav> waves = null)
		{
			// The writer is not disposed, so saveTo stays open and remains the caller's to flush
			// and close.
			var fs = new BinaryWriter(saveTo);

			byte[] b;

			// The layout, in little-endian order, is: int32 pdf length, pdf, int32 xml length,
			// xml, int32 wave count, then each wave as int32 length plus serialized bytes, int32
			// length plus serialized registrations, then subject, region, int64 ticks and variant.
			// ReadEvvetia reads the same fields in the same order, so both must change together. A
			// 10-byte pdf takes the first 14 bytes. A null pdf or xml throws before anything is
			// written.
			fs.Write(pdf.Length);
			fs.Write(pdf);
			fs.Write(xml.Length);
			fs.Write(xml);

			if (waves != null)
			{
				// The count is written before the items so the reader knows how many
				// length-prefixed blocks follow. waves is enumerated twice, so a sequence that
				// yields a different number of items the second time corrupts the layout.
				fs.Write(waves.Count());
				foreach (var wav in waves)
				{
					b = _serializer.Serialize(wav);
					fs.Write(b.Length);
					fs.Write(b);
				}
			}
			else
			{
				// A null sequence is written as count 0. The reader then leaves VoiceEvvetiaWav
				// unassigned, so an empty sequence and null read back the same way.
				fs.Write(0);
			}

			b = _serializer.Serialize(registrationNumbers);
			fs.Write(b.Length);
			fs.Write(b);
			fs.Write(subjectCode);
			fs.Write(region);
			// Only Ticks are stored. DateTimeKind is lost, and the date reads back as Unspecified.
			fs.Write(examDate.Ticks);
			fs.Write(variantCode);
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadFullPrintHeader(FileInfo file)
		{
			// Set only on failure, so the "completed" message is suppressed after an error. The
			// nested reader returns null rather than throwing on a bad header, so "completed" is
			// still logged when the result is null.
			var isWaterMarker = false;
			try
			{
				_logger?.Info("Read Evvetia Header from file " + file.FullName);
				using (var fs = file.OpenRead())
				{
					return ReadFullPrintHeader(fs, file.FullName);
				}
			}
			catch (Exception ex)
			{
				isWaterMarker = true;
				_logger?.Error("Read Evvetia Header from file " + file.FullName + " completed with error.", ex);
				return null;
			}
			finally
			{
				if (!isWaterMarker)
				{
					_logger?.Info("Read Evvetia Header from file " + file.FullName + " completed.");
				}
			}
		}

		/// <summary>
		/// Считывает заголовок для evvetia ОГЭ
		/// </summary>
		/// <param name="evvetia">Evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadOge20Header(byte[] evvetia, string fileName)
		{
			try
			{
				using (var ms = new MemoryStream(evvetia))
				{
					// Only headers with the FullPrint key are accepted here.
					var res = ReadEvvetiaHeader(ms, EvvetiaValidationConst.FullPrint);
					if (res == null) return null;
					res.EvvetiaHeader.FileName = fileName;
					return res;
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadFullPrintHeader(byte[] evvetia, string fileName)
		{
			try
			{
				var cryptokim = _cryptoEvvetia.ReadCryptoEvvetia(evvetia);

				if (cryptokim != null)
				{
					// Old-format files are accepted alongside FullPrint.
					if (cryptokim.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.FullPrint ||
					    cryptokim.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.OldVersion)
					{
						// The MD5 of the encrypted body must match the stored hash. A mismatch
						// yields null, not an exception.
						if (cryptokim.EncryptedHash.IsCollectionsEquals(cryptokim.EncryptedEvvetia.GetMd5HashByte()))
						{
							cryptokim.EvvetiaHeader.FileName = fileName;
							return cryptokim;
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для EVVETIA аудирования
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadFullListeningHeader(byte[] evvetia, string fileName)
		{
			try
			{
				var cryptokim = _cryptoEvvetia.ReadCryptoEvvetia(evvetia);
				if (cryptokim != null)
				{
					// Only the FullListening key is accepted. Any other type yields null even when
					// the hash matches.
					if (cryptokim.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.FullListening)
					{
						if (cryptokim.EncryptedHash.IsCollectionsEquals(cryptokim.EncryptedEvvetia.GetMd5HashByte()))
						{
							cryptokim.EvvetiaHeader.FileName = fileName;
							return cryptokim;
						}
					}
				}

				return null;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		/// Чтение полной ПП варианта
		/// </summary>
		/// <param name="evvetia">Данные для чтения ПП варианта</param>
		/// <param name="fileName">Имя файла ПП</param>
		/// <returns>ПП варианта</returns>
		internal CryptoEvvetia ReadFullPrintHeader(Stream evvetia, string fileName)
		{
			// The stream is read outside any try, so exceptions thrown while reading it reach the
			// caller. The FileInfo overload catches them.
			return ReadFullPrintHeader(evvetia.ReadFully(true), fileName);
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadVoiceHeader(byte[] evvetia, string fileName)
		{
			try
			{
				using (var ms = new MemoryStream(evvetia))
				{
					return ReadVoiceHeader(ms, fileName);
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadVoiceHeader(FileInfo file)
		{
			try
			{
				using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
				{
					return ReadVoiceHeader(fs, file.FullName);
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного EVVETIA устной фиксации
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadVoiceHeader(Stream evvetia, string fileName)
		{
			try
			{
				var typeEvvetia = EvvetiaValidationConst.Voice;
				// The whole stream is loaded into memory before deserializing, and the header must
				// carry the Voice key and a matching MD5 hash.
				var cryptokim = _cryptoEvvetia.ReadCryptoEvvetia(evvetia.ReadFully(true));
				if (cryptokim != null)
				{
					if (cryptokim.EvvetiaHeader.ValidationKey == typeEvvetia)
						if (cryptokim.EncryptedHash.IsCollectionsEquals(cryptokim.EncryptedEvvetia.GetMd5HashByte()))
						{
							cryptokim.EvvetiaHeader.FileName = fileName;
							return cryptokim;
						}
				}
				return null;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="evvetia">evvetia для чтения</param>
		/// <param name="fileName">путь до evvetia</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadKegeHeader(byte[] evvetia, string fileName)
		{
			try
			{
				using (var ms = new MemoryStream(evvetia))
				{
					var res = ReadEvvetiaHeader(ms, EvvetiaValidationConst.Kege);
					if (res == null) return null;
					res.EvvetiaHeader.FileName = fileName;
					return res;
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="file">данные для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetiaHeader ReadKegeMetadata(FileInfo file)
		{
			try
			{
				using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
				{
					// Only the header type is deserialized. The body hash is never checked, so
					// this reads metadata from a file whose body may not match.
					var res = ReadKegeMetadata(fs, EvvetiaValidationConst.Kege);
					if (res == null) return null;
					res.EvvetiaHeader.FileName = file.FullName;
					return res;
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		/// Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="evvetia">evvetia данные</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadKegeHeader(Stream evvetia, string fileName)
		{
			try
			{
				// Rewinding ignores where the caller left the stream. A non-seekable stream throws
				// here, and that is caught and returned as null.
				evvetia.Position = 0;
				var res = ReadEvvetiaHeader(evvetia, EvvetiaValidationConst.Kege);
				if (res == null) return null;
				res.EvvetiaHeader.FileName = fileName;
				return res;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для печатного evvetia КЕГЭ
		/// </summary>
		/// <param name="file">evvetia для чтения</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadKegeHeader(FileInfo file)
		{
			try
			{
				using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
				{
					return ReadKegeHeader(fs, file.FullName);
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Считывает заголовок для evvetia аудирования
		/// </summary>
		/// <param name="evvetia">evvetia</param>
		/// <param name="fileName">имя файла</param>
		/// <returns>Заголовок</returns>
		internal CryptoEvvetia ReadListenningHeader(byte[] evvetia, string fileName)
		{
			try
			{
				using (var ms = new MemoryStream(evvetia))
				{
					// Accepts the same FullListening key as ReadFullListeningHeader, but
					// deserializes from the stream instead of going through ICryptoEvvetiaCreator.
					var res = ReadEvvetiaHeader(ms, EvvetiaValidationConst.FullListening);
					if (res == null) return null;
					res.EvvetiaHeader.FileName = fileName;
					return res;
				}
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		internal VoiceEvvetiaItem ReadEvvetia(byte[] fromStream)
		{
			using (var streamSource = new MemoryStream(fromStream))
			{
				return ReadEvvetia(streamSource);
			}
		}

		internal VoiceEvvetiaItem ReadEvvetia(Stream fromStream)
		{
			var item = new VoiceEvvetiaItem();
			// Disposing the BinaryReader also closes fromStream, so the caller cannot use the
			// stream afterwards. Truncated data throws EndOfStreamException, which is not caught
			// here.
			using (var fs = new BinaryReader(fromStream))
			{
				byte[] b = null;
				int length;

				length = fs.ReadInt32();
				item.PdfEvvetia = ReadBlock(fs, length);

				length = fs.ReadInt32();
				item.Metadata = ReadBlock(fs, length);

				length = fs.ReadInt32();
				// A count of 0 or less is read as "no waves" and VoiceEvvetiaWav is left
				// unassigned. A negative count is not rejected.
				if (length > 0)
				{
					var waves = new List<VoiceEvvetiaWav>();
					for (var i = 0; i < length; i++)
					{
						var dataLength = fs.ReadInt32();
						b = ReadBlock(fs, dataLength);
						waves.Add(_serializer.Deserialize<VoiceEvvetiaWav>(b));
					}
					item.VoiceEvvetiaWav = waves.ToArray();
				}

				length = fs.ReadInt32();
				b = ReadBlock(fs, length);
				item.RegistrationNumbers = _serializer.Deserialize<VoiceEvvetiaRegistration[]>(b);

				item.SubjectCode = fs.ReadInt32();
				item.Region = fs.ReadInt32();
				item.ExamDate = new DateTime(fs.ReadInt64());
				item.VariantCode = fs.ReadInt32();
			}
			return item;
		}

		/// <summary>
		/// The length is checked against the remaining bytes before ReadBytes allocates. For
		/// example, a stream of Length 100 at Position 96 rejects a length of 8 because only 4
		/// bytes remain. Non-seekable streams skip this bound, and ReadBytes then returns a shorter
		/// array at end of stream.
		/// </summary>
		private static byte[] ReadBlock(BinaryReader reader, int length)
		{
			if (length < 0)
				throw new InvalidDataException("Negative block length in EVVETIA data.");
			var stream = reader.BaseStream;
			// The comparison runs in long, so subtracting Position cannot overflow an int.
			if (stream.CanSeek && length > stream.Length - stream.Position)
				throw new InvalidDataException("Block length exceeds EVVETIA data size.");
			return reader.ReadBytes(length);
		}

		/// <summary>
		///     Creator  EVVETIA для КИМ ОГЭ 20
		/// </summary>
		/// <param name="data">данные для создания EVVETIA</param>
		/// <param name="metaData">Информаци о подписи</param>
		internal byte[] CreateOge20Evvetia(byte[] data, VariantMetaData metaData)
		{
			// No hash or header wrapper is added. The result is only the serialized item, and
			// ReadOge20Evvetia reads it back.
			var item = new EvvetiaItem
			{
				MetaData = metaData,
				Evvetia = data
			};
			return _serializer.Serialize(item);
		}

		/// <summary>
		///     Чтение КИМа ОГЭ 2.0
		/// </summary>
		/// <param name="fs">Данные со вкимом</param>
		/// <returns>Результат</returns>
		internal EvvetiaItem ReadOge20Evvetia(Stream fs)
		{
			// Unlike the header readers, deserialization errors are not caught and reach the
			// caller.
			return _serializer.Deserialize<EvvetiaItem>(fs);
		}


		/// <summary>
		///     Чтение КИМа ОГЭ 2.0
		/// </summary>
		/// <param name="data">evvetia для чтения</param>
		/// <returns>Данные КИМа</returns>
		internal EvvetiaItem ReadOge20Evvetia(byte[] data)
		{
			using (var ms = new MemoryStream(data))
			{
				return ReadOge20Evvetia(ms);
			}
		}


		/// <summary>
		/// Чтение лоигического заголовок криптованого Evvetia
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <returns>Данные Evvetia</returns>
		internal CryptoEvvetia ReadEvvetiaHeader(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
		{
			// The detected header type is discarded.
			return ReadEvvetiaHeader(fs, evvetiaValidationKey, out var headerType);
		}

		/// <summary>
		/// Чтение лоигического заголовок криптованого Evvetia
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <param name="headerType">Тип валидации считанного Evvetia</param>
		/// <returns>Данные Evvetia</returns>
		internal CryptoEvvetia ReadEvvetiaHeader(Stream fs, EvvetiaValidationConst[] evvetiaValidationKey, out EvvetiaValidationConst? headerType)
		{
			// Stays null only if deserialization or the first property access throws. Once read,
			// the key is reported even when the header is rejected. A null return with a non-null
			// headerType means the key was not in the list or the hash did not match.
			headerType = null;
			try
			{
			    var result = _serializer.Deserialize<CryptoEvvetia>(fs);
				headerType = result.EvvetiaHeader.ValidationKey;
				// An empty key list rejects every file. Both the key and the MD5 of the encrypted
				// body must pass.
				return evvetiaValidationKey.Contains(result.EvvetiaHeader.ValidationKey) && result.EncryptedHash.IsCollectionsEquals(result.EncryptedEvvetia.GetMd5HashByte())
					? result
					: null;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}

		/// <summary>
		///     Чтение метаданных КЕГЭ
		/// </summary>
		/// <param name="fs">Evvetia</param>
		/// <param name="evvetiaValidationKey">Тип Evvetia валидации</param>
		/// <returns>Данные Evvetia</returns>
		internal CryptoEvvetiaHeader ReadKegeMetadata(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey)
		{
			try
			{
			    var result = _serializer.Deserialize<CryptoEvvetiaHeader>(fs);
				// The key is the only check. There is no hash comparison, because the header type
				// carries no body.
				return evvetiaValidationKey.Contains(result.EvvetiaHeader.ValidationKey)
					? result
					: null;
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				return null;
			}
		}
	}
}
