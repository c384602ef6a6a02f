using System;
using Evvetia.Entities.Packages;

namespace Evvetia.Creator.FullPackages
{
    /// <summary>
    /// Валидатор полного пакета
    /// </summary>
    public class FullPackageMetadataValidator
    {
        /// <summary>
        /// Starts as true, so a new validator has to set it to false explicitly.
        /// </summary>
        public bool IgnoreHash { get; set; } = true;

        /// <summary>
        /// Типы пакетов
        /// </summary>
        public PackageType[] PackageType { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }

        /// <summary>
        /// Код региона
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Код пункта
        /// </summary>
        public int StationCode { get; set; }

        /// <summary>
        /// Резервный пакет
        /// </summary>
        public bool? IsReservePackage { get; set; } = null;
    }
}
