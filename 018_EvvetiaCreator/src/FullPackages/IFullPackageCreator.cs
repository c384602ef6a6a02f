/*
 * Contract for building a full package into a stream from sources given as file paths or byte
 * arrays, and for reading back either validated metadata or the full contents.
 */
using Evvetia.Entities.Packages;
using System;
using System.IO;

namespace Evvetia.Creator.FullPackages
{
    public interface IFullPackageCreator
    {
        FullPackageMetadata ReadFullPackageMetadata(Stream stream, FullPackageMetadataValidator validator);

        int CreateFullPackage(Stream fullPackageStream, Tuple<string, int>[] packs, bool deleteSource = false);

        int CreateFullPackage(Stream fullPackageStream, Tuple<byte[], int>[] packs, string[] evvetiaNumbers, bool isReservePackage);

        FullPackageMetadata ReadFullPackage(Stream stream);
    }
}
