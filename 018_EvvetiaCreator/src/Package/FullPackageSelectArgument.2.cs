using System.Collections.Generic;
using Evvetia.Entities.Packages;

namespace Evvetia.Creator.Package
{
    public class FullPackageSelectArgument : IFullPackageSelectArgument
    {
        public PackageType PackageType { get; set; }
        public IEnumerable<int> PositionInPackage { get; set; }

        /// <summary>
        /// Only the package type is compared; currentItem and PositionInPackage have no effect on
        /// the result.
        /// </summary>
        public bool IsValid(PackageMetadata metadata, int? currentItem=null)
        {
            return PackageType == metadata.PackageType;
        }
    }
}
