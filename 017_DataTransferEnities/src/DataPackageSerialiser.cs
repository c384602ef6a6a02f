/*
 * Writes and reads one-stream packages: a marker string, a 32-character hash slot, length-prefixed
 * header bytes, an item count followed by length-prefixed items, and length-prefixed auditorium
 * bytes. Serialize fills the hash slot last by seeking back. Deserialize reads every part,
 * ReadDataPackageMetadata skips item bodies, and CheckHash recomputes the hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Data.Transfer.Enities;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;

namespace Data.Transfer.Enities
{
    public class DataPackageSerialiser : IDataPackageSerialiser
    {
		/// <summary>
		/// Compared on every read, so changing it makes existing packages unrecognised.
		/// </summary>
		private static string objectIdentyty = "A1D45EF7-CA92-454E-B8FB-8EB97E37CF11";
		/// <summary>
		/// Serialize seeks back this width plus one prefix byte, so the hash string must be 32
		/// one-byte characters to fill the placeholder exactly.
		/// </summary>
		private static int hashLength = 32;

		private IBSerializer _serializer;

	    public DataPackageSerialiser(IBSerializer serializer)
	    {
		    _serializer = serializer;
	    }

        public void Serialize(DataPackage metadata, Stream output)
        {
	        // Truncates, so no earlier bytes remain past the new end.
	        output.SetLength(0);

			// DataPackageItem is ProtoIgnore, so items stay out of these header bytes and are
			// written separately below.
			var header = _serializer.Serialize(metadata as DataPackageHeader);

            var bw = new BinaryWriter(output);
	        // A one-byte length prefix plus 36 marker bytes; the 32-space placeholder likewise
	        // takes 1 + 32 bytes.
	        bw.Write(objectIdentyty);

			// пишем хеш - длина хэша в виде md5
	        bw.Write("".PadLeft(hashLength));
            
			// запоминем позицию, с которой будет в дальнейшем вычисляться хеш
	        var hashStart = output.Position;

	        // Write(byte[]) adds no length, so each block is preceded by its Int32 length.
	        bw.Write(header.Length);
	        bw.Write(header);

			// A null item list is written as count 0 and reads back as an empty list.
			bw.Write(metadata.DataPackageItem?.Count ?? 0);

			if (metadata.DataPackageItem != null)
	        foreach (var dataPackageItem in metadata.DataPackageItem)
	        {
		        using (var itemMemory = new MemoryStream())
		        {
			        _serializer.Serialize(dataPackageItem, itemMemory);
			        // Buffered first because the length must precede the bytes.
			        bw.Write((int) itemMemory.Length);
			        itemMemory.Position = 0;
			        itemMemory.CopyTo(bw.BaseStream);
		        }
	        }

			var auditorium = _serializer.Serialize(metadata.Auditorium);

			// пишем в сериализованный список в отдельной области памяти
			bw.Write(auditorium.Length);
	        bw.Write(auditorium);

			// вычисляем md5 хеш
			var md5Hash = output.GetMd5Hash(hashStart);
	        // перемещаемся назад, до md5 хеша
	        output.Position = hashStart - hashLength - 1;
			// пишем md5 хеш
	        bw.Write(md5Hash);
        }

		/// <summary>
		/// Reads the header and auditoriums but seeks past item bodies, leaving DataPackageItem
		/// empty; returns null when the marker differs.
		/// </summary>
		public DataPackage ReadDataPackageMetadata(Stream stream)
		{
			stream.Position = 0;

			var br = new BinaryReader(stream);
			if (br.ReadString() != objectIdentyty)
				return null;

		    var md5Hash = br.ReadString();

			var headerLength = ReadLength(br, 1);
			var headerBytes = br.ReadBytes(headerLength);

	        var header = _serializer.Deserialize<DataPackage>(headerBytes);

			// Unit size 4, because each item needs at least its 4-byte length prefix.
			var packagesCount = ReadLength(br, sizeof(int));
			header.DataPackageItem = new List<DataPackageItem>(packagesCount);

			// выкидываем
			for (var i = 0; i < packagesCount; i++)
			{
				var packageLength = ReadLength(br, 1);
				stream.Position += packageLength;
			}

            var auditoriumLength = ReadLength(br, 1);
			var auditoriumBytes = br.ReadBytes(auditoriumLength);
			var auditorium = _serializer.Deserialize<List<AuditoryPackageBase>>(auditoriumBytes);

			header.Md5Hash = md5Hash;
			header.Auditorium = auditorium;

			return header;
		}

		public DataPackage Deserialize(Stream stream)
		{
			stream.Position = 0;

			var br = new BinaryReader(stream);
			if (br.ReadString() != objectIdentyty)
				return null;

			var md5Hash = br.ReadString();

			var headerLength = ReadLength(br, 1);
			var headerBytes = br.ReadBytes(headerLength);

			var header = _serializer.Deserialize<DataPackage>(headerBytes);

			var packagesCount = ReadLength(br, sizeof(int));
			header.DataPackageItem = new List<DataPackageItem>(packagesCount);

			for (var i = 0; i < packagesCount; i++)
			{
				var packageLength = ReadLength(br, 1);

				var itemBytes = br.ReadBytes(packageLength);
				
				var item = _serializer.Deserialize<DataPackageItem>(itemBytes);
				header.DataPackageItem.Add(item);
			}

			var auditoriumLength = ReadLength(br, 1);
			var auditoriumBytes = br.ReadBytes(auditoriumLength);
			var auditorium = _serializer.Deserialize<List<AuditoryPackageBase>>(auditoriumBytes);

			header.Md5Hash = md5Hash;
			header.Auditorium = auditorium;

			return header;
		}

		/// <summary>
		/// Rejects negatives and values needing more than the bytes left after the Int32; e.g. with
		/// 20 bytes left, a count of 5 passes at unit 4 and 6 throws.
		/// </summary>
		private static int ReadLength(BinaryReader reader, int unitSize)
		{
			var value = reader.ReadInt32();
			var stream = reader.BaseStream;
			if (value < 0 || value > (stream.Length - stream.Position) / unitSize)
				throw new InvalidDataException("Package length is out of range.");
			return value;
		}

		/// <summary>
		/// Compares the marker ignoring case, unlike the exact checks in the readers; any
		/// exception, such as a missing or short file, gives false.
		/// </summary>
		public static bool IsDataPackage(string fileName)
		{
			try
			{
				using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					using (var br = new BinaryReader(stream))
					{
						return string.Equals(br.ReadString(), objectIdentyty, StringComparison.InvariantCultureIgnoreCase);
					}
				}
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Rehashes from just after the stored hash string, the offset Serialize used, and compares
        /// the strings exactly.
        /// </summary>
        public bool CheckHash(Stream stream)
        {
            stream.Position = 0;

            var br = new BinaryReader(stream);
            if (br.ReadString() != objectIdentyty)
                return false;

            var md5Hash = br.ReadString();

            var realMd5Hash = stream.GetMd5Hash(stream.Position);

            return realMd5Hash == md5Hash;
        }
	}
}
