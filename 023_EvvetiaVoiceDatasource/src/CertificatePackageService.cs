/*
 * Keeps certificate packages by region in the voice datasource. Load has CertificateManager.Parse
 * read and check the file against the station region, which also yields the package's region and
 * date. It then builds a CertPackage with the file name, an MD5 of the file's bytes and one
 * CertificateItem per certificate. The stored package of that region is replaced and the static
 * CertificatePackageChanged event raised; GetCertPackage reads it back.
 */
using System;
using System.IO;
using System.Linq;
using Evvetia.Common.Helper;
using Evvetia.Extension;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Events;

namespace Evvetia.Voice.Datasource
{
    /// <summary>
    /// Пакеты сертификатов РЦОИ, по одному на регион
    /// </summary>
    public interface ICertificatePackageService
    {
        CertPackage GetCertPackage(int regionCode);

        /// <summary>
        /// Загружает пакет для региона станции; пакет другого региона, старше года или с
        /// просроченными сертификатами отклоняется исключением CertificateManager
        /// </summary>
        CertPackage Load(string fileName, int stationRegion);
    }

    public class CertificatePackageService : ICertificatePackageService
    {
        private readonly IVoiceDatasourceService _datasource;

        public CertificatePackageService(IVoiceDatasourceService datasource)
        {
            _datasource = datasource;
        }

        /// <summary>
        /// Raised after a package is loaded
        /// </summary>
        public static event Action<CertificatePackageChangedEventArgs> CertificatePackageChanged;

        public CertPackage GetCertPackage(int regionCode) => _datasource.Get<CertPackage>(x => x.RegionCode == regionCode);

        public CertPackage Load(string fileName, int stationRegion)
        {
            // If Parse throws, nothing below runs, so the stored package stays as it was.
            var package = CertificateManager.Parse(fileName, stationRegion, out var region, out var date);
            var certPackage = new CertPackage
            {
                RegionCode = region,
                FileName = Path.GetFileName(fileName),
                Md5 = File.ReadAllBytes(fileName).GetMd5Hash(),
                PackageDateTime = date,
                Certificates = package.Select(x => new CertificateItem { Data = x }).ToList()
            };
            // Removing before saving keeps at most one package per region among those loaded here.
            _datasource.Remove<CertPackage>(x => x.RegionCode == region);
            _datasource.Save(certPackage);
            // The event is static, so subscribers hear loads from every instance; it fires only
            // after the save.
            CertificatePackageChanged?.Invoke(new CertificatePackageChangedEventArgs { IsLoaded = true });
            return certPackage;
        }
    }
}
