/*
 * Writes and reads the single-package binary layout: a hash string slot, an Int32 length and the
 * serializer's metadata bytes, then for each entry with content its file name, an Int32 length and
 * its bytes. Serialize writes a placeholder slot first and fills it with the hash once everything
 * after it is written; ReadPackageMetadata skips over entry bodies and compares a recomputed hash
 * with the stored one, while Deserialize loads the bodies and does not check it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Common.Infrastructure;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using CommonServiceLocator;
using System.Linq;

namespace Evvetia.Creator.Package
{
    public class PackageEvvetiaSerializer
    {
        /// <summary>
        /// Width of the hash slot; the hash written later must have this length to overwrite
        /// exactly the placeholder.
        /// </summary>
        private static int hashLength = 32;

        private IBSerializer _serializer;

        public PackageEvvetiaSerializer(IBSerializer serializer)
        {
            _serializer = serializer;
        }

        public void Serialize(PackageMetadata metadata, IEnumerable<PackageEvvetia> evvetiaData, Stream packageStream)
        {
            var writer = new BinaryWriter(packageStream);

            writer.Write("".PadLeft(hashLength));

            var packageMetaDataPosition = packageStream.Position;
            // Counts only entries with content, matching the loop below that skips null ones, so
            // readers looping EvvetiaCount times consume exactly the entries written.
            metadata.EvvetiaCount = evvetiaData.Count(p => p.Evvetia != null);
            var metadataBytes = _serializer.Serialize(metadata);
            writer.Write(metadataBytes.Length);
            writer.Write(metadataBytes);

            foreach (var packageEvvetia in evvetiaData)
            {
                if (packageEvvetia.Evvetia != null)
                {
                    writer.Write(packageEvvetia.FileName);
                    writer.Write(packageEvvetia.Evvetia.Length);
                    writer.Write(packageEvvetia.Evvetia);
                }
            }

            // Taken after all entries are written, with the metadata start as position;
            // ReadPackageMetadata recomputes it with the same position.
            var hash = packageStream.GetMd5Hash(packageMetaDataPosition);

            //Записывам хэш
            var nowPosition = packageStream.Position;
            // Example: 32 spaces are written as one length byte plus 32 bytes, so the slot starts
            // 33 bytes before the metadata; restoring the position afterwards leaves the stream
            // after the last entry.
            packageStream.Position = packageMetaDataPosition - hashLength - 1;
            writer.Write(hash);
            packageStream.Position = nowPosition;
        }

        public PackageMetadata Deserialize(Stream packageStream)
        {
            var reader = new BinaryReader(packageStream);

            var hash = reader.ReadString();

            var size = reader.ReadInt32();
            var bytes = reader.ReadBytes(size);
            var metadata = _serializer.Deserialize<PackageMetadata>(bytes);
            metadata.PackageEvvetia = new List<PackageEvvetia>();
            metadata.Md5Hash = hash;

            for (var i = 0; i < metadata.EvvetiaCount; i++)
            {
                var packageEvvetia = new PackageEvvetia();
                packageEvvetia.FileName = reader.ReadString();
                var evvetiaLength = reader.ReadInt32();
                packageEvvetia.Evvetia = reader.ReadBytes(evvetiaLength);
                metadata.PackageEvvetia.Add(packageEvvetia);
            }

            return metadata;
        }

        /// <summary>
        /// Чтение метаданных пакета
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        /// <param name="ignoreHash">Признак неиспользования хеша</param>
        /// <returns><see cref="PackageMetadata"/></returns>
        public PackageMetadata ReadPackageMetadata(Stream packageStream, bool ignoreHash = false)
        {
            // Returns null when the stored hash differs (unless ignoreHash) or on any exception,
            // which is logged; the reader is not disposed, so the caller's stream is left open.
            try
            {
                var reader = new BinaryReader(packageStream);

                var hash = reader.ReadString();

                var packageMetaDataPosition = packageStream.Position;

                var size = reader.ReadInt32();
                var bytes = reader.ReadBytes(size);
                var metadata = _serializer.Deserialize<PackageMetadata>(bytes);
                metadata.Md5Hash = hash;

                for (var i = 0; i < metadata.EvvetiaCount; i++)
                {
                    reader.ReadString();
                    var evvetiaLength = reader.ReadInt32();

                    // Bodies are skipped by moving Position, so the stream must be seekable.
                    packageStream.Position += evvetiaLength;
                }
                if (!ignoreHash)
                {
                    if (packageStream.GetMd5Hash(packageMetaDataPosition) != hash)
                    {
                        return null;
                    }
                }

                return metadata;
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(ex, true);
                return null;
            }
        }
    }
}
