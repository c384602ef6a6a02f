namespace Evvetia.Common.MVP
{
    /// <summary>
    /// Класс содержащий местоположение в таблице
    /// </summary>
    public class RowLocation
    {
        /// <summary>
        /// строка
        /// </summary>
        public int Row { get; private set; }
        /// <summary>
        /// столбец
        /// </summary>
        public int Col { get; private set; }

        /// <summary>
        /// Базовый конструктор.
        /// </summary>
        /// <param name="row">строка</param>
        /// <param name="col">столбец</param>
        public RowLocation(int row, int col)
        {
            // Values are fixed after construction and not range-checked, so negative or
            // out-of-table positions are kept as given.
            Row = row;
            Col = col;
        }
    }
}
