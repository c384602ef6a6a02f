namespace Evvetia.Common.Observer
{
    /// <summary>
    /// Данные о станции
    /// </summary>
    public class StationInfo
    {
        /// <summary>
        /// Код региона
        /// </summary>
        public int Region { get; set; }

        /// <summary>
        /// Код ППЭ
        /// </summary>
        public int Ppe { get; set; }

        /// <summary>
        /// Код станции
        /// </summary>
        public int Msu { get; set; }

        /// <summary>
        /// Номер станции
        /// </summary>
        public int StationNumber { get; set; }

        /// <summary>
        /// Станция является резервной
        /// </summary>
        public bool IsReserve { get; set; }
    }
}
