/*
 * Turns a byte count into a whole number and a unit name. It repeatedly divides by 1024 and
 * truncates, so fractions are lost.
 */
using System;

namespace Evvetia.FileManager
{
    public class FileSizeConverter
    {
        private static readonly string[] _dimension = new string[] {"байт", "КБ", "МБ", "ГБ", "ТБ", "ПБ", "ЭБ"};
        public static long GetFreeSpaceFormat(long totalFreeSpace, out string dim)
        {
            dim = "Размер не определен";
            try
            {
                var divider = 1;
                var freeSpace = totalFreeSpace / 1024;

                // Values below 1024 come back unchanged with the byte unit.
                if (freeSpace == 0)
                {
                    dim = _dimension[0];

                    return totalFreeSpace;
                }

                // Example: 3,221,225,472 bytes becomes 3,145,728, then 3072 at step 2, then 3 at
                // step 3, giving 3 in the unit at index 3. The divider cap of 6 keeps the index
                // inside the array.
                while (divider < 6 && freeSpace / 1024 > 0)
                {
                    freeSpace = freeSpace / 1024;
                    divider++;
                }

                dim = _dimension[divider];
                return freeSpace;
            }
            catch (Exception )
            {
                
            }

            return 0;
        }
    }
}
