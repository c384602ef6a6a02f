/*
 * Contract for creating a single package from region, date, subject, station, number and item
 * data, and for reading its metadata or full contents from its own source or a given stream.
 * Implementations are disposable.
 */
using Evvetia.Entities.Packages;
using System;
using System.Collections.Generic;
using System.IO;

namespace Evvetia.Creator.Package
{
    public interface IPackageCreator : IDisposable
    {
        void CreatePackage(int regionCode, DateTime examDate, int subjectCode, int stationCode, string number, IEnumerable<PackageEvvetia> evvetiaData, PackageType packageType, Guid packageId);
        PackageMetadata ReadMetadataPackage();
        PackageMetadata ReadMetadataPackage(Stream stream, bool ignoreHash = false);
        PackageMetadata ReadEvvetiaPackage();
        PackageMetadata ReadEvvetiaPackage(Stream stream);
    }
}
