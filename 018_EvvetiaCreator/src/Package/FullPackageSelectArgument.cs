/*
 * Tests a package against a selection: the package type must match, and an optional list of
 * positions can further restrict which item in the package qualifies.
 */
using Evvetia.Entities.Packages;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Creator.Infrastructure;

namespace Evvetia.Creator.Package
{
  public class FullPackageSelectArgument : IFullPackageSelectArgument
  {
    public PackageType PackageType { get; set; }
    public IEnumerable<int> PositionInPackage { get; set; }


    public bool IsValid(PackageMetadata metadata, int? currentItem = null)
    {
      // The position check is skipped when either value is null. With positions {1, 2}, item 3
      // fails, while a null item passes on type alone.
      return PackageType == metadata.PackageType
        && (PositionInPackage == null || currentItem == null || PositionInPackage.Contains(currentItem.Value));
    }
  }
}
