/*
 * Wraps a single package stream and two serializers built on one shared IBSerializer: one writes
 * and reads a single package with its metadata, the other reads full packages made of many
 * packages. Constructors pick the serializer (given or resolved from the service locator) and the
 * stream (given, wrapped from a byte array, or opened from a path). Instance methods that take no
 * stream work on the stored stream; methods that take a path open and close their own file.
 * Dispose closes the stored stream, so the creator owns it even when the caller passed it in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Creator.FullPackages;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using CommonServiceLocator;

namespace Evvetia.Creator.Package
{
    /// <summary>
    ///     Класс для работы с пакетом
    /// </summary>
    public class PackageCreator : IPackageCreator, IDisposable
    {
        /// <summary>
        /// Shared by both wrapping serializers below, so both encode with the same settings.
        /// </summary>
        private readonly IBSerializer _serializer;
        /// <summary>
        /// Null when a constructor without a stream, path or byte array is used; then only the
        /// overloads that take a path or stream work.
        /// </summary>
        private readonly Stream _packageStream;
        private readonly FullPackageSerialiser _fullPackageSerialiser;
        private readonly PackageEvvetiaSerializer _packageEvvetiaSerializer;

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        public PackageCreator()
        {
            // Resolved through the global service locator, so a container must have registered
            // IBSerializer before this constructor runs.
            _serializer = ServiceLocator.Current.GetInstance<IBSerializer>();
            _fullPackageSerialiser = new FullPackageSerialiser(_serializer);
            _packageEvvetiaSerializer = new PackageEvvetiaSerializer(_serializer);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        public PackageCreator(IBSerializer serializer)
        {
            _serializer = serializer;
            _fullPackageSerialiser = new FullPackageSerialiser(_serializer);
            _packageEvvetiaSerializer = new PackageEvvetiaSerializer(_serializer);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        public PackageCreator(Stream packageStream) : this()
        {
            // Chaining to this() builds the serializers first, then only the stream is stored.
            _packageStream = packageStream;
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        public PackageCreator(Stream packageStream, IBSerializer serializer)
        {
            _packageStream = packageStream;
            _serializer = serializer;
            _fullPackageSerialiser = new FullPackageSerialiser(_serializer);
            _packageEvvetiaSerializer = new PackageEvvetiaSerializer(_serializer);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        public PackageCreator(byte[] packageStream) : this()
        {
            // The stream reads the caller's array directly, is writable but fixed in size, so it
            // cannot grow beyond the array length.
            _packageStream = new MemoryStream(packageStream);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        public PackageCreator(byte[] packageStream, IBSerializer serializer) : this(serializer)
        {
            _packageStream = new MemoryStream(packageStream);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packagePath">Путь к пакету</param>
        public PackageCreator(string packagePath) : this()
        {
            // Opened read-only, so CreatePackage cannot write to it; use the overload with
            // FileMode and FileAccess to create a package on disk.
            _packageStream = new FileStream(packagePath, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        ///     Конструктор <see cref="PackageCreator" />
        /// </summary>
        /// <param name="packagePath">Путь к пакету</param>
        public PackageCreator(string packagePath, FileMode fileMode, FileAccess fileAccess) : this()
        {
            _packageStream = new FileStream(packagePath, fileMode, fileAccess);
        }

        /// <summary>
        /// Packs the separate values into PackageMetadata and writes the package to the stored
        /// stream, replacing whatever it held.
        /// </summary>
        public void CreatePackage(int regionCode, DateTime examDate, int subjectCode, int stationCode, string number,
            IEnumerable<PackageEvvetia> evvetiaData, PackageType packageType, Guid packageId)
        {
            // Truncates the stream to empty before writing so bytes of an older, longer package do
            // not remain after the new one. The overload taking PackageMetadata does not do this
            // and writes from the current position.
            _packageStream.SetLength(0);
            var metadata = new PackageMetadata
            {
                RegionCode = regionCode,
                ExamDate = examDate,
                SubjectCode = subjectCode,
                StationCode = stationCode,
                Number = number,
                PackageType = packageType,
                PackageId = packageId
            };

            CreatePackage(metadata, evvetiaData);
        }

        /// <summary>
        /// Создать пакет
        /// </summary>
        /// <param name="metadata">Метаданные</param>
        /// <param name="evvetiaData">КИМы пакета</param>
        public void CreatePackage(PackageMetadata metadata, IEnumerable<PackageEvvetia> evvetiaData)
        {
            // Requires a stored stream; with the stream-less constructors _packageStream is null.
            _packageEvvetiaSerializer.Serialize(metadata, evvetiaData, _packageStream);
        }

        /// <summary>
        ///     Чтение метаданных пакета
        /// </summary>
        public PackageMetadata ReadMetadataPackage()
        {
            // Reads from the current stream position without rewinding, unlike ReadEvvetiaPackage.
            return _packageEvvetiaSerializer.ReadPackageMetadata(_packageStream);
        }

        /// <summary>
        ///     Чтение метаданных пакета
        /// </summary>
        public PackageMetadata ReadMetadataPackage(Stream stream, bool ignoreHash = false)
        {
            return _packageEvvetiaSerializer.ReadPackageMetadata(stream, ignoreHash);
        }

        /// <summary>
        ///     Чтение PackageEvvetia пакетов из полного пакета
        /// </summary>
        /// <param name="fullPackageFilePath">Пкть к пакету</param>
        /// <returns>PackageEvvetia и соответствующий ему порядковый номер в полном пакете</returns>
        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadEvvetiaPackageFromFullPackage(
            string fullPackageFilePath, PackageType packageType)
        {
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                var fullPackageSelectArgument = new FullPackageSelectArgument()
                {
                    PackageType = packageType
                };
                // The index is taken before filtering, so it stays the item's place in Items: for
                // Items [A, null, B] the results are A with 0 and B with 2.
                var result =
                    _fullPackageSerialiser.Deserialize(stream, fullPackageSelectArgument)
                        .Items.Select((x, i) => new { Package = x, Pos = i });
                // ToList builds the whole result inside the using block, so the caller gets a
                // finished list after the file is closed.
                return (from item in result where item.Package?.PackageEvvetia != null select new Tuple<Guid, int, IEnumerable<PackageEvvetia>>(item.Package.PackageId, item.Pos, item.Package.PackageEvvetia)).ToList();
            }
        }


        /// <summary>
        /// Opens the full package file read-only and deserializes it with an empty select argument,
        /// closing the file on return.
        /// </summary>
        public FullPackageMetadata ReadFullPackageMetadata(string fullPackageFilePath)
        {
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                return _fullPackageSerialiser.Deserialize(stream, new FullPackageSelectArgument());
            }
        }

        /// <summary>
        ///     Чтение PackageEvvetia пакетов из полного пакета
        /// </summary>
        /// <param name="fullPackageFilePath">Пкть к пакету</param>
        /// <param name="positionInPackage">Позиция пакета в полном пакете</param>
        /// <returns>PackageEvvetia и соответствующий ему порядковый номер в полном пакете</returns>
        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadEvvetiaPackageFromFullPackage(
            string fullPackageFilePath, PackageType packageType, IEnumerable<int> positionInPackage)
        {
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                var fullPackageSelectArgument = new FullPackageSelectArgument()
                {
                    PositionInPackage = positionInPackage,
                    PackageType = packageType
                };
                // Same indexing as the overload without positions: each index counts items of the
                // returned Items, including those dropped by the null filter.
                var result =
                    _fullPackageSerialiser.Deserialize(stream, fullPackageSelectArgument)
                        .Items.Select((x, i) => new { Package = x, Pos = i });
                return (from item in result where item.Package?.PackageEvvetia != null select new Tuple<Guid, int, IEnumerable<PackageEvvetia>>(item.Package.PackageId, item.Pos, item.Package.PackageEvvetia)).ToList();
            }
        }

        /// <summary>
        /// Получение метаданных в SST из файла
        /// </summary>
        /// <param name="fullPackageFilePath">Путь к полному пакету</param>
        /// <returns>Перечисление метаданных</returns>
        public IEnumerable<PackageMetadata> ReadPackageMetadata(string fullPackageFilePath)
        {
            using (var stream = new FileStream(fullPackageFilePath, FileMode.Open, FileAccess.Read))
            {
                // The file is closed as soon as the nested call returns.
                return ReadPackageMetadata(stream);
            }
        }

        /// <summary>
        /// Получение метаданных в SST из полного пакета
        /// </summary>
        /// <param name="fullPackageStream">Поток полного пакета</param>
        /// <returns>Перечисление метаданных</returns>
        public IEnumerable<PackageMetadata> ReadPackageMetadata(Stream fullPackageStream)
        {
            // Rewinds first, so the metadata is read from the start no matter where earlier reads
            // left the stream.
            fullPackageStream.Position = 0;
            return _fullPackageSerialiser.Deserialize(fullPackageStream, null).Items;
        }

        /// <summary>
        ///     Чтение КИМов из пакета
        /// </summary>
        /// <returns>КИМы</returns>
        public PackageMetadata ReadEvvetiaPackage()
        {
            // Uses the stored stream, which is null for the stream-less constructors, and then the
            // check below throws.
            return ReadEvvetiaPackage(_packageStream);
        }

        /// <summary>
        ///     Чтение КИМов из пакета
        /// </summary>
        /// <returns>КИМы</returns>
        public PackageMetadata ReadEvvetiaPackage(Stream packageStream)
        {
            if (packageStream == null)
            {
                throw new ArgumentNullException("Необходимо передать пакет в конструкторе");
            }

            // Rewinding lets the same package be read repeatedly from one stream.
            packageStream.Position = 0;
            try
            {
                return _packageEvvetiaSerializer.Deserialize(packageStream);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Disposes the stored stream whatever its source, including a stream handed in by the
        /// caller, so it cannot be used after this creator is disposed.
        /// </summary>
        public void Dispose()
        {
            _packageStream?.Dispose();
        }
    }
}
