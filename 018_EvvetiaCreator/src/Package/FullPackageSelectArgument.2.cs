using System.Collections.Generic;
using System.Linq;
using Evvetia.Entities.Packages;

namespace Evvetia.Creator.Package
{
    public class FullPackageSelectArgument : IFullPackageSelectArgument
    {
        public PackageType PackageType { get; set; }
        public IEnumerable<int> PositionInPackage { get; set; }

        /// <summary>
        /// The package type is compared, and, when both are given, the position against
        /// PositionInPackage.
        /// </summary>
        public bool IsValid(PackageMetadata metadata, int? currentItem=null)
        {
            return PackageType == metadata.PackageType
                && (PositionInPackage == null || currentItem == null || PositionInPackage.Contains(currentItem.Value));
        }
    }
}
