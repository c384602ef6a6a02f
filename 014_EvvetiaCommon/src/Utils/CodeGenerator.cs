using System;
using System.Globalization;

namespace Evvetia.Common.Utils
{
    /// <summary>
    /// Класс содержит метод по генерации кода проверки для пакета выгрузки.
    /// </summary>
    public class CodeGenerator
    {
        /// <summary>
        /// Метод по генерации защитного кода по экзамену, дате и коду предмета
        /// </summary>
        public static string GeneratePackageValidationCode(DateTime examDate, int subjectCode)
        {
            // The code depends on the current UTC day, so the same inputs give different codes on
            // different days. Since the XOR can reach 1048575, the result can have seven digits.
            int nDate = Convert.ToInt32(DateTime.UtcNow.ToString("yyMMdd"));
            int nResult = subjectCode ^ Convert.ToInt32(examDate.ToString("ddMMyy")) ^ nDate;
            return nResult.ToString("000000", CultureInfo.InvariantCulture);
        }
    }
}
