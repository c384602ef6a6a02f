using System;

namespace Evvetia.Common.Logger.Export
{
    /// <summary>
    /// Информация об экспорте данных
    /// </summary>
    [Serializable]
    public class ExportDataInfo
    {
        /// <summary>
        /// Тип экспорта ПР/3
        /// </summary>
        public ExportEnum ExportType { get; set; }

        /// <summary>
        /// Регион
        /// </summary>
        public int RegionId { get; set; }

        /// <summary>
        /// Дата проведения
        /// </summary>
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Элементов для экспорта
        /// </summary>
        public int ExportElementCount { get; set; }

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime ExportDate { get; set; }

        /// <summary>
        /// Путь к экспортируемым данным.
        /// </summary>
        public string ExportFolder { get; set; }


        /// <summary>
        /// Only an exact ExportDataInfo matches. Subclasses are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ExportDataInfo)) return false;
            return Equals((ExportDataInfo)obj);
        }

        /// <summary>
        /// equals
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ExportDataInfo other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Identity uses ExportType, RegionId and ExamDate only. Entries that differ in count,
            // creation date or folder count as duplicates in sets and dictionaries.
            return other.ExportType == ExportType && other.RegionId == RegionId && Equals(other.ExamDate, ExamDate);
        }

        /// <summary>
        /// gethashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // GetHashCode uses the same three fields as Equals, so equal objects hash alike.
                // Overflow wraps around because of unchecked.
                var result = (int)ExportType * 473;
                result = result ^ (RegionId * 397);
                result = result ^ ExamDate.GetHashCode();
                return result;
            }
        }
    }


}
