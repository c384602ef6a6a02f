/*
 * Filter used by FullPackageSerialiser.Deserialize: IsValid decides for each package, given its
 * index, whether it is loaded.
 */
using Evvetia.Entities.Packages;

namespace Evvetia.Creator.Package
{
    public interface IFullPackageSelectArgument
    {
        PackageType PackageType { get; set; }
        bool IsValid(PackageMetadata metadata, int? currentItem = null);
    }
}
