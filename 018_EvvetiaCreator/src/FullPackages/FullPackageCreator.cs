/*
 * Builds a full package by parsing several individual packages, checking that every one parses and
 * that all share one region code, subject code and exam date, and writing their metadata as a
 * FullPackageMetadata to the caller's stream. It also reads such a stream back, either as metadata
 * through a validator or in full to pick out embedded packages by type, id or position. Both
 * constructors create the one FullPackageSerialiser that every write and read here goes through,
 * built over the same IBSerializer that the path overload also passes to PackageCreator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Files.Core;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using Evvetia.Serializer.Serializer;
using CommonServiceLocator;

namespace Evvetia.Creator.FullPackages
{
    /// <summary>
    /// Создатель полного пакета
    /// </summary>
    public class FullPackageCreator : IFullPackageCreator
    {
        private readonly IBSerializer _serializer;
        private FullPackageSerialiser _fullPackageSerialiser;

        /// <summary>
        /// Конструктор <see cref="FullPackageCreator"/>
        /// </summary>
        public FullPackageCreator()
        {
            // Resolved from the global service locator, so the locator must be configured before
            // this constructor runs; otherwise use the overload that takes the serializer.
            _serializer = ServiceLocator.Current.GetInstance<IBSerializer>();
            _fullPackageSerialiser = new FullPackageSerialiser(_serializer);
        }

        /// <summary>
        /// Конструктор <see cref="FullPackageCreator"/>
        /// </summary>
        public FullPackageCreator(IBSerializer serializer)
        {
            _serializer = serializer;
            _fullPackageSerialiser = new FullPackageSerialiser(_serializer);
        }

        /// <summary>
        /// Returns the number of packages written, or 0 with nothing written when any path is
        /// missing, any file fails to parse, the array is empty, or the packages disagree on
        /// region, subject or exam date. The int in each tuple sets the order of items in the full
        /// package.
        /// </summary>
        public int CreateFullPackage(Stream fullPackageStream, Tuple<string, int>[] packs, bool deleteSource = false)
        {
            // Opens each package file read-only and hands the returned bytes to PackageCreator;
            // the file stream is disposed before parsing starts.
            Func<string, byte[]> _read = path =>
            {
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return fileStream.ReadFully(false);
                }
            };

            // Missing files and packages whose parse yields null are dropped here rather than
            // throwing, so the length check below is what rejects them. Ordering by the tuple's
            // int fixes each package's index in Items, which the read methods later report as its
            // position.
            var packMetadata = packs
                .Where(x => File.Exists(x.Item1))
                .OrderBy(x => x.Item2)
                .Select(x => new { path = x.Item1, metadata = new PackageCreator(_read(x.Item1), _serializer).ReadEvvetiaPackage() })
                .Where(x => x.metadata != null)
                .ToArray();

            // Example: three packs where one path does not exist leave two entries, 2 < 3, so 0 is
            // returned and nothing is written or deleted.
            if (packMetadata.Length < packs.Length)
            {
                return 0;
            }
            // With an empty array the count check passes (0 < 0 is false) and Any returns false,
            // so this explicit test is what stops packMetadata[0] below from throwing. Every
            // package is compared with the first.
            if (packs.Length == 0 ||packMetadata.Any(x => x.metadata.RegionCode != packMetadata[0].metadata.RegionCode
                                        || x.metadata.SubjectCode != packMetadata[0].metadata.SubjectCode
                                        || x.metadata.ExamDate != packMetadata[0].metadata.ExamDate))
            {
                return 0;
            }

            var metadataItems = packMetadata.Select(x => x.metadata).ToList();
            // Header fields are copied from the first package, which the check above shows equal
            // every other one; PackageCount equals the number of items here.
            var fileMetadata = new FullPackageMetadata()
            {
                CreateDate = DateTime.Now,
                PackageCount = packs.Length,
                RegionCode = packMetadata[0].metadata.RegionCode,
                ExamDate = packMetadata[0].metadata.ExamDate,
                SubjectCode = packMetadata[0].metadata.SubjectCode,
                Items = metadataItems
            };

            //Сериализуем мета данные
            _fullPackageSerialiser.Serialize(fileMetadata, fullPackageStream);

            // Удаляем исходники
            if (deleteSource)
            {
                // Runs only after Serialize has returned, so an exception there leaves the sources
                // in place; opening each file with DeleteOnClose and disposing the stream at once
                // removes it.
                foreach (var pack in packMetadata)
                {
                    using (new FileStream(pack.path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Inheritable,
                        1024, FileOptions.DeleteOnClose)) //Удаляем файл пакета
                    {

                    }
                }
            }
            return packMetadata.Length;
        }

        /// <summary>
        /// Cоздание полного пакета
        /// </summary>
        public int CreateFullPackage(Stream fullPackageStream, Tuple<byte[], int>[] packs, string[] evvetiaNumbers, bool isReservePackage)
        {
            // Each array is parsed with the one-argument PackageCreator, and items keep the order
            // of the input array.
            var packMetadata = packs.Select(x => new { Item = x, metadata = new PackageCreator(x.Item1).ReadEvvetiaPackage() }).Where(x => x.metadata != null).ToArray();
            // Same rejection rules as the path overload: an unparsable array, an empty array or a
            // mismatch in region, subject or exam date returns 0 without writing.
            if ((packMetadata.Length < packs.Length))
            {
                return 0;
            }
            if ((packs.Length == 0) || packMetadata.Any(x => x.metadata.RegionCode != packMetadata[0].metadata.RegionCode
                                        || x.metadata.SubjectCode != packMetadata[0].metadata.SubjectCode
                                        || x.metadata.ExamDate != packMetadata[0].metadata.ExamDate))
            {
                return 0;
            }
            var metadataItems = packMetadata.Select(x => x.metadata).ToList();

            // Same header as the path overload, plus the caller's numbers and reserve flag stored
            // unchanged.
            var fileMetadata = new FullPackageMetadata()
            {
                CreateDate = DateTime.Now,
                PackageCount = packs.Length,
                RegionCode = packMetadata[0].metadata.RegionCode,
                ExamDate = packMetadata[0].metadata.ExamDate,
                SubjectCode = packMetadata[0].metadata.SubjectCode,
                Items = metadataItems,
                EvvetiaNumbers = evvetiaNumbers,
                IsReservePackage = isReservePackage
            };
            //Сериализуем мета данные
            _fullPackageSerialiser.Serialize(fileMetadata, fullPackageStream);
            return packMetadata.Length;
        }

        public FullPackageMetadata ReadFullPackageMetadata(Stream packageStream, FullPackageMetadataValidator validator)
        {
            return _fullPackageSerialiser.ReadFullPackageMetadata(packageStream, validator);
        }
        public FullPackageMetadata ReadFullPackageMetadata(string packagePath, FullPackageMetadataValidator validator)
        {
            // Opened read-only and closed once the metadata is returned or an exception
            // propagates.
            using (var stream = new FileStream(packagePath, FileMode.Open, FileAccess.Read))
            {
                return ReadFullPackageMetadata(stream, validator);
            }
        }

        /// <summary>
        /// Deserializes the whole full package with no validator, the same call the read overloads
        /// below make.
        /// </summary>
        public FullPackageMetadata ReadFullPackage(Stream stream)
        {
            return _fullPackageSerialiser.Deserialize(stream, null);
        }

        /// <summary>
        /// Чтение PackageEvvetia пакетов из полного пакета
        /// </summary>
        /// <param name="fullPackageFilePath">Пкть к пакету</param>
        /// <returns>PackageEvvetia и соответствующий ему порядковый номер в полном пакете</returns>
        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadEvvetiaPackageFromFullPackage(string fullPackageFilePath, PackageType packageType, Guid[] packageIds, bool usePackageId)
        {
            var result = new List<Tuple<Guid, int, IEnumerable<PackageEvvetia>>>();
            // A null id array returns an empty list even when usePackageId is false, so callers
            // wanting every package of a type must still pass a non-null array.
            if (packageIds == null) return result;
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                // Position is the index in Items before filtering, i.e. the order fixed when the
                // full package was created. Example: items of types A, B, A with type A requested
                // give positions 0 and 2.
                var items =
                    _fullPackageSerialiser.Deserialize(stream, null)
                        .Items.Select((x, i) => new { Package = x, Pos = i }).Where(x => x.Package.PackageType == packageType && (!usePackageId || packageIds.Contains(x.Package.PackageId)));
                foreach (var item in items)
                {
                    result.Add(new Tuple<Guid, int, IEnumerable<PackageEvvetia>>(item.Package.PackageId, item.Pos, item.Package.PackageEvvetia));
                }
                return result;
            }
        }

        /// <summary>
        /// Чтение PackageEvvetia пакетов из полного пакета
        /// </summary>
        /// <param name="fullPackageFilePath">Пкть к пакету</param>
        /// <param name="positionInPackage">Позиция пакета в полном пакете</param>
        /// <returns>PackageEvvetia и соответствующий ему порядковый номер в полном пакете</returns>
        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadEvvetiaPackageFromFullPackage(string fullPackageFilePath, PackageType packageType, IEnumerable<int> positionInPackage)
        {
            var result = new List<Tuple<Guid, int, IEnumerable<PackageEvvetia>>>();
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                // Positions are matched against the unfiltered index, so a position holding
                // another package type is skipped, and out-of-range positions match nothing.
                var items =
                    _fullPackageSerialiser.Deserialize(stream, null)
                        .Items.Select((x, i) => new { Package = x, Pos = i }).Where(x => positionInPackage.Contains(x.Pos) && x.Package.PackageType == packageType).ToList();
                foreach (var item in items)
                {
                    result.Add(new Tuple<Guid, int, IEnumerable<PackageEvvetia>>(item.Package.PackageId, item.Pos, item.Package.PackageEvvetia));
                }
                return result;
            }
        }

        /// <summary>
        /// Чтение PackageEvvetia пакетов из полного пакета по сгит/pdf
        /// </summary>
        /// <param name="fullPackageFilePath">Пкть к пакету</param>
        /// <returns>PackageEvvetia и соответствующий ему порядковый номер в полном пакете</returns>
        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadEvvetiaPackageFromFullPackage(string fullPackageFilePath, PackageType packageType, Guid[] packageIds)
        {
            var result = new List<Tuple<Guid, int, IEnumerable<PackageEvvetia>>>();
            if (packageIds == null) return result;
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                // The id filter always applies here, so an empty id array yields an empty result.
                var items =
                    _fullPackageSerialiser.Deserialize(stream, null)
                        .Items.Select((x, i) => new { Package = x, Pos = i }).Where(x => packageIds.Any(y=>y == x.Package.PackageId) && x.Package.PackageType==packageType).ToList();

                foreach (var item in items)
                {
                    result.Add(new Tuple<Guid, int, IEnumerable<PackageEvvetia>>(item.Package.PackageId, item.Pos, item.Package.PackageEvvetia));
                }
                stream.Close();
                return result;
            }
        }
    }
}
