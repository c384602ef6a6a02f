/*
 * Contract for writing, fully or partially reading, and hash-checking DataPackage streams;
 * DataPackageSerialiser implements it.
 */
using System.IO;
using Data.Transfer.Enities;

namespace Data.Transfer.Enities
{
    public interface IDataPackageSerialiser
    {
        void Serialize(DataPackage metadata, Stream output);

        DataPackage ReadDataPackageMetadata(Stream stream);

		DataPackage Deserialize(Stream stream);

		bool CheckHash(Stream stream);
	}
}
