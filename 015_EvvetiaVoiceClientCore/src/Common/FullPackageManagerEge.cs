/*
 * Reads task packages from a full-package file for this exam kind. It checks that the file exists,
 * asks the app configuration for the decryption key status, and reads the package only when the
 * status is Ok or NoGts; otherwise it returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using System.IO;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.StationLogic;
using Evvetia.Crypto.Interfaces;
using Evvetia.Creator.FullPackages;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Common
{
    public class FullPackageManagerEge: FullPackageManagerBase,IFullPackageManager
    {
        private readonly IKeyFullPackageValidator _keyFullPackageValidator;

        public FullPackageManagerEge(IKeyFullPackageValidator keyFullPackageValidator, IApplicationMessage applicationMessage, IFullPackageCreator fullPackageCreator, ILogger logger) : base(applicationMessage, fullPackageCreator, logger)
        {
            _keyFullPackageValidator = keyFullPackageValidator;
        }

        protected override IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadKims(string filePath)
        {
            if(!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                var loadKeyResult = AppConfigContainer.IsKeyToDecryptEvvetiaLoad();
                // A new PackageCreator is built for each call and used only within it.
                var packageCreator=new PackageCreator();
                switch (loadKeyResult)
                {
                    case KeyLoadStatus.Ok:
                    {
                        return packageCreator.ReadEvvetiaPackageFromFullPackage(filePath, _keyFullPackageValidator.AllowPackageType);
                    }
                    // NoGts reads through the overload that takes an extra int sequence and passes
                    // that sequence empty; Ok uses the two-argument overload.
                    case KeyLoadStatus.NoGts:
                    {
                        return packageCreator.ReadEvvetiaPackageFromFullPackage(filePath, _keyFullPackageValidator.AllowPackageType,Enumerable.Empty<int>());
                    }
                }
            }
            // Reached for an empty or missing path and for every key status other than Ok and
            // NoGts.
            return Enumerable.Empty<Tuple<Guid, int, IEnumerable<PackageEvvetia>>>();
        }
    }
}
