/*
 * Writes and reads a binary container that holds one serialized metadata block followed by a
 * sequence of packages. Serialize writes an identifier string, a 32-character hash slot, the
 * length-prefixed metadata, the package count and each package. It then fills the hash slot with a
 * hash taken from the start of the metadata block onward. ReadFullPackageMetadata reads only
 * package metadata and can reject a stream by identifier, reserve flag or hash. Deserialize reads
 * full packages without checking the hash and can leave null in place of packages a selector
 * rejects. The IsIpem overloads test only the leading identifier.
 */
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.Creator.FullPackages
{
    public class FullPackageSerialiser
    {
        IBSerializer _serializer;
        PackageEvvetiaSerializer _packageEvvetiaSerializer;
        /// <summary>
        /// The same IBSerializer is shared with the PackageEvvetiaSerializer that writes and reads
        /// each package.
        /// </summary>
        public FullPackageSerialiser(IBSerializer serializer)
        {
            _serializer = serializer;
            _packageEvvetiaSerializer = new PackageEvvetiaSerializer(_serializer);
        }

        public void Serialize(FullPackageMetadata metadata, Stream fullPackageStream)
        {
            // Truncates first so that bytes left from longer earlier content cannot trail after
            // the new data.
            fullPackageStream.SetLength(0);
            var metadataData = _serializer.Serialize(metadata);
            var binaryWriter = new BinaryWriter(fullPackageStream);
            binaryWriter.Write(objectIdentyty);
            // Reserves the hash slot as an empty string padded to 32 spaces, which is written as
            // one length byte plus 32 bytes, 33 bytes in all.
            binaryWriter.Write("".PadLeft(hashLength));
            // The hash covers everything from here on: the metadata length, the metadata, the
            // count and the packages.
            var metadataPosition = fullPackageStream.Position;
            binaryWriter.Write(metadataData.Length);
            binaryWriter.Write(metadataData);
            binaryWriter.Write(metadata.Items.Count);
            foreach (var item in metadata.Items)
            {
                _packageEvvetiaSerializer.Serialize(item, item.PackageEvvetia, fullPackageStream);
            }
            var md5 = fullPackageStream.GetMd5Hash(metadataPosition);
            // Steps back over the 33-byte placeholder (32 characters plus a one-byte length). The
            // overwrite fits exactly only if the hash string is 32 single-byte characters; a
            // longer one would run into the metadata length.
            fullPackageStream.Position = metadataPosition - hashLength - 1;
            binaryWriter.Write(md5);

        }

        /// <summary>
        /// Returns null instead of throwing on a wrong identifier, a reserve flag mismatch, a hash
        /// mismatch or any exception.
        /// </summary>
        public FullPackageMetadata ReadFullPackageMetadata(Stream fullPackageStream, FullPackageMetadataValidator validator)
        {
            try
            {

                fullPackageStream.Position = 0;
                var binaryReader = new BinaryReader(fullPackageStream);
                if (binaryReader.ReadString() != objectIdentyty)
                {
                    return null;
                }
                var md5 = binaryReader.ReadString();
                // Start of the hashed region, the same point as metadataPosition in Serialize.
                var metadataPosition = fullPackageStream.Position;
                var metadataLength = binaryReader.ReadInt32();
                var metadataData = binaryReader.ReadBytes(metadataLength);
                var metadata = _serializer.Deserialize<FullPackageMetadata>(metadataData);
                metadata.Md5Hash = md5;

                var metadataPositionStart = fullPackageStream.Position;
                // A null IsReservePackage in the validator accepts either value.
                if (validator.IsReservePackage != null && validator.IsReservePackage != metadata.IsReservePackage)
                {
                    return null;
                }
                // Without a type filter the hash is checked before any package is read, so a
                // mismatching stream is rejected early. With a filter the check is deferred until
                // after the loop.
                if (validator.PackageType == null && !validator.IgnoreHash)
                {
                    if (fullPackageStream.GetMd5Hash(metadataPosition) != md5)
                    {
                        return null;
                    }
                }
                // Moves back to just after the metadata block, because the hash check may have
                // read through the rest of the stream.
                fullPackageStream.Position = metadataPositionStart;
                var packCount = binaryReader.ReadInt32();
                metadata.Items = new List<PackageMetadata>(packCount);
                for (int i = 0; i < packCount; i++)
                {
                    // The loop relies on this call leaving the stream at the start of the next
                    // package, whether or not the package is kept.
                    var packageMetadata = _packageEvvetiaSerializer.ReadPackageMetadata(fullPackageStream, true);

                    if (validator.PackageType != null)
                    {
                        // Packages whose type is not in the filter are dropped, so Items can end
                        // shorter than packCount; for example, with 5 packages of which 2 match,
                        // Items holds 2.
                        if (validator.PackageType.Contains(packageMetadata.PackageType))
                        {
                            metadata.Items.Add(packageMetadata);
                        }
                    }
                    if (validator.PackageType == null)
                    {
                        metadata.Items.Add(packageMetadata);
                    }
                }
                if (metadata.Items == null)
                {
                    return null;
                }
                if (validator.PackageType != null)
                {
                    fullPackageStream.Position = metadataPositionStart;
                    if (!validator.IgnoreHash && fullPackageStream.GetMd5Hash(metadataPosition) != md5)
                    {
                        return null;
                    }
                }

                return metadata;
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// Written first by Serialize and compared by ReadFullPackageMetadata, Deserialize and
        /// IsIpem to recognise the format.
        /// </summary>
        static string objectIdentyty = "F6D45EF7-CA92-454E-B8FB-8EB97E37CF76";
        /// <summary>
        /// Character count of the hash slot reserved in the header.
        /// </summary>
        static int hashLength = 32;

        /// <summary>
        /// Unlike ReadFullPackageMetadata, this reads the stored hash without checking it, and
        /// exceptions reach the caller.
        /// </summary>
        public FullPackageMetadata Deserialize(Stream fullPackageStream, IFullPackageSelectArgument selectArgument = null)
        {
            fullPackageStream.Position = 0;
            var binaryReader = new BinaryReader(fullPackageStream);
            if (binaryReader.ReadString() != objectIdentyty)
            {
                return null;
            }

            var md5 = binaryReader.ReadString();
            var metadataLength = binaryReader.ReadInt32();
            byte[] metadataData = binaryReader.ReadBytes(metadataLength);
            var metadata = _serializer.Deserialize<FullPackageMetadata>(metadataData);
            var packCount = binaryReader.ReadInt32();
            metadata.Items = new List<PackageMetadata>(packCount);
            for (int i = 0; i < packCount; i++)
            {
                if (selectArgument != null)
                {
                    long position = fullPackageStream.Position;

                    var packageMetadata = _packageEvvetiaSerializer.ReadPackageMetadata(fullPackageStream, true);
                    var valid = selectArgument.IsValid(packageMetadata, i);

                    if (valid)
                    {
                        // Rewinds to the start of the package so that the full deserializer reads
                        // it from the beginning.
                        fullPackageStream.Position = position;
                        metadata.Items.Add(_packageEvvetiaSerializer.Deserialize(fullPackageStream));
                    }
                    else
                    {
                        // The null keeps each later package at its index in the stream; for
                        // example, rejecting index 1 of 3 gives [p0, null, p2].
                        metadata.Items.Add(null);
                    }
                }
                else
                {
                    metadata.Items.Add(_packageEvvetiaSerializer.Deserialize(fullPackageStream));
                }
            }
            metadata.Md5Hash = md5;
            return metadata;
        }

        /// <summary>
        /// Any failure to open or read the file, including a missing file, yields false.
        /// </summary>
        public static bool IsIpem(string fileName)
        {
            try
            {
                using (var f = File.OpenRead(fileName))
                {
                    return IsIpem(f);
                }
            }
            catch
            {
                return false;
            }
        }

        public static bool IsIpem(byte[] data)
        {
            try
            {
                using (var m = new MemoryStream(data))
                {
                    return IsIpem(m);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disposing the BinaryReader also closes the passed stream, so the caller cannot keep
        /// using it. The comparison ignores case, unlike the exact comparison in the readers.
        /// </summary>
        public static bool IsIpem(Stream stream)
        {
            try
            {
                using (var br = new BinaryReader(stream))
                {
                    return string.Equals(br.ReadString(), objectIdentyty, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch
            {
                return false;
            }

        }
    }
}
