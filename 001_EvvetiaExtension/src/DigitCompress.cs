/*
 * Converts numbers to and from a base-42 text form whose digits are 0–9 followed by the 32
 * Cyrillic capitals U+0410–U+042F. The static constructor fills the value-to-character table and
 * its reverse once, and the base is taken from the table size. Compress emits characters most
 * significant first, and DeCompress reads them back in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Extension
{
    /// <summary>
    /// Represents the system for compression of digits.
    /// </summary>
    public class DigitCompress
    {
        /// <summary>
        /// Initial values
        /// </summary>
        private static readonly Dictionary<int, char> _initValues;
        /// <summary>
        /// Store for values
        /// </summary>
        private static readonly Dictionary<char, int> _values;
        /// <summary>
        /// Base.
        /// </summary>
        private static readonly int _osnovanie;


        /// <summary>
        /// Static ctor.
        /// </summary>
        static DigitCompress()
        {
            _initValues = new Dictionary<int, char>();
            _values = new Dictionary<char, int>();

            //add numbers
            for (var i = 0; i <= 9; i++)
            {
                _initValues[i] = char.Parse(i.ToString());
            }

            //add russian letters
            var ruC = 1040;
            var ruD = 1071;
            var k = 10;
            for (var i = ruC; i <= ruD; i++)
            {
                _initValues[k++] = (char)i;
            }
            // Equals 42: ten digits plus 32 letters.
            _osnovanie = _initValues.Count;
            foreach (var item in _initValues)
            {
                _values[item.Value] = item.Key;
            }
        }

        /// <summary>
        /// Compresses digit.
        /// </summary>
        public static string Compress(long digit, bool ledingZero = true)
        {
            var items = new List<long>();

            var dependent = long.MaxValue;

            // Divides repeatedly by the base, prepending each remainder. Example: 100 gives
            // quotient 2 and remainder 16; the quotient is below 42, so it is prepended too,
            // giving [2, 16], which maps to "2Ж".
            while (dependent >= _osnovanie)
            {
                dependent = digit / _osnovanie;

                var value = digit - _osnovanie * dependent;

                items.Insert(0, value);

                if (dependent < _osnovanie)
                {
                    // With ledingZero false a zero top quotient is dropped, so 5 becomes "5"
                    // instead of "05".
                    if (!ledingZero)
                    {
                        if (dependent == 0 && items.Any())
                            break;
                    }

                    items.Insert(0, dependent);
                    break;
                }

                digit = dependent;
            }

            // Join keeps the order of items, so digit order survives the lookup.
            var result = items
                .Join(_initValues,
                l => l,
                r => r.Key,
                (l, r) => r.Value.ToString())
                .ToArray();

            return string.Join("", result);
        }

        /// <summary>
        /// Decompresses the compressed value.
        /// </summary>
        public static long DeCompress(string value)
        {
            long result = 0;

            double deg = value.Length - 1;
            var upperValue = value.ToUpper();
            for (int i = 0; i < upperValue.Length; i++)
            {
                var c = upperValue[i];
                // Each character, after ToUpper, is weighted by 42 raised to its position; a
                // character outside the table throws KeyNotFoundException. "2Ж" gives 2·42 + 16 =
                // 100.
                result += _values[c] * (long)Math.Pow(_osnovanie / 1.0, deg--);
            }
            return result;
        }
    }
}
