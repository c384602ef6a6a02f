/*
 * Reads task packages from a full-package file for this exam kind. The read only happens when the
 * file exists and the decryption key status is Ok or NoGts; any other status, or a missing file,
 * yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.StationLogic;
using Evvetia.Creator.FullPackages;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using System.IO;
using Evvetia.Crypto.Interfaces;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Common
{
    public class FullPackageManagerOge: FullPackageManagerBase, IFullPackageManager
    {
        private readonly IKeyFullPackageValidator _keyFullPackageValidator;

        public FullPackageManagerOge(IKeyFullPackageValidator keyFullPackageValidator, IApplicationMessage applicationMessage, IFullPackageCreator fullPackageCreator, ILogger logger) 
            : base(applicationMessage, fullPackageCreator, logger)
        {
            _keyFullPackageValidator = keyFullPackageValidator;
        }
        protected override IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadKims(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                var loadKeyResult = AppConfigContainer.IsKeyToDecryptEvvetiaLoad();
                // A new PackageCreator is built for each call and used only within it.
                var packageCreator = new PackageCreator();
                switch (loadKeyResult)
                {
                    case KeyLoadStatus.Ok:
                        {
                            return packageCreator.ReadEvvetiaPackageFromFullPackage(filePath, _keyFullPackageValidator.AllowPackageType);
                        }
                    // Unlike the Ege manager, NoGts takes the same two-argument call as Ok, so
                    // both statuses read the package in the same way.
                    case KeyLoadStatus.NoGts:
                        {
                            return packageCreator.ReadEvvetiaPackageFromFullPackage(filePath, _keyFullPackageValidator.AllowPackageType);
                        }
                }
            }
            // Reached for an empty or missing path and for every key status other than Ok and
            // NoGts.
            return Enumerable.Empty<Tuple<Guid, int, IEnumerable<PackageEvvetia>>>();
        }
    }
}
