using Evvetia.Serializer.Attributes;

namespace Evvetia.Entities.Packages
{
    /// <summary>
    /// Метаданные КИМ ОГЭ 2020
    /// </summary>
    [System.Serializable]
    [CustomSerializer]
    public class Oge20MetaData
    {
        /// <summary>
        /// Код региона
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        public System.DateTime ExamDate { get; set; }

        /// <summary>
        /// Код варианта
        /// </summary>
        public string VariantCode { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }

        /// <summary>
        /// Each sheet data block here is marked IgnoreEncryptSerializer, as are the booklet and
        /// metadata in Oge20EvvetiaItem. A new block should carry the same mark to be handled alike.
        /// </summary>
        [IgnoreEncryptSerializer]
        public byte[] BlankR { get; set; }

        [IgnoreEncryptSerializer]
        public byte[] Blank1 { get; set; }

        [IgnoreEncryptSerializer]
        public byte[] Blank2 { get; set; }

        [IgnoreEncryptSerializer]
        public byte[] BlankDop { get; set; }

        [IgnoreEncryptSerializer]
        public byte[] CheckPage { get; set; }

        [IgnoreEncryptSerializer]
        public byte[] BlankDbo2 { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int OrderNumber { get; set; }

        /// <summary>
        /// Unlike the sheet data blocks, this array has no IgnoreEncryptSerializer mark. It is
        /// handled like RegionCode, ExamDate and the other plain fields.
        /// </summary>
        public BlankNumbers[] BlankNumbers { get; set; }
    }
}
