/*
 * Public contract of the full-package managers, implemented through FullPackageManagerBase by the
 * Ege and Oge classes.
 */
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.StationLogic;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Common
{
    public interface IFullPackageManager
    {
        void ClearTemp();

        string ReservePackageFolder { get; }

        string FullPackageFolder { get; }

        string TempFullPackageFolder { get; }

        string TempReservePackageFolder { get; }

        /// <summary>
        /// The default of true applies only when calling through this interface. The base class
        /// method has no default, so direct calls on the class must pass the flag.
        /// </summary>
        void RemoveReservePackage(ExamInfo exam, bool removePackInfo = true);

        string GetFullPackage(ExamInfo ei);

        void RemovePackage(ExamInfo exam, bool removePackInfo = true);

        IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> GetEvvetiaReservePackage(ExamInfo exam);

        void CreateEmptyReserveTempFolder();

        void CreateEmptyTempFolder();

        IEnumerable<Tuple<Guid, int,IEnumerable<PackageEvvetia>>> GetEvvetiaFullPackage(ExamInfo exam);

        bool CheckFullPackage(string fullPackagePath);

        string GetFullPackageFileMd5(string fullPackagePath);

        FullPackageMetadata ReadFullPackageMetadata(string pathToSave, bool ignoreHash);
    }
}
