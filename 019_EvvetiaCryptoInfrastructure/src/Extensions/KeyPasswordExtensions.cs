/*
 * Reversibly scrambles a password letter by letter against a key string: either a caller's
 * computer hash or an MD5-based string built from region, station, date and subject codes. Encode
 * takes each Windows-1251 password byte's offset from 192, adds the key byte at the same index and
 * reduces modulo 32. Decode subtracts that key byte, returning raw bytes. The key must be at least
 * as long as the password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evvetia.Extension;

namespace Evvetia.Crypto.Infrastructure.Extensions
{
    public static class KeyPasswordExtensions
    {
        /// <summary>
        /// Size of the 192..223 byte block that all output falls in; only input bytes in that block
        /// come back exactly after Decode.
        /// </summary>
        private static int M = 32;

        public static string Encode(string computerUniqueHash, string password)
        {
            var pass = Encoding.GetEncoding(1251).GetBytes(password);
            var hasstring = Encoding.GetEncoding(1251).GetBytes(computerUniqueHash);
            var sb = new StringBuilder();

            for (int i = 0; i < pass.Length; i++)
            {
                int a = ((int)pass[i]) - 192;
                int hVal = ((int)hasstring[i]);
                // Example: byte 195 gives a = 3; with key byte 100, b = 103 % 32 = 7, which is
                // emitted as byte 199.
                int b = (a + hVal) % M;
                sb.Append(Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(b + 192) }));
            }

            return sb.ToString();
        }

        public static string Encode(int regionCode, int stationCode, DateTime examDate, int subjectCode, string password)
        {
            var pass = Encoding.GetEncoding(1251).GetBytes(password);
            var hasstring = Encoding.GetEncoding(1251).GetBytes(CreateHashstring(regionCode, stationCode, examDate, subjectCode, password.Length));
            var sb = new StringBuilder();

            for (int i = 0; i < pass.Length; i++)
            {
                int a = ((int)pass[i]) - 192;
                int hVal = ((int)hasstring[i]);
                int b = (a + hVal) % M;
                sb.Append(Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(b + 192) }));
            }

            return sb.ToString();
        }

        private static string CreateHashstring(int regionCode, int stationCode, DateTime examDate, int subjectCode, int passwordLen)
        {
            // Two-digit region, four-digit station, ddMMyyyy date, two-digit subject; for example,
            // region 5 and station 12 begin the string with "050012".
            var str = $"{regionCode:00}{stationCode:0000}{examDate:ddMMyyyy}{subjectCode:00}";
            var hash = str.GetMd5Hash();
            // Doubles the hash until it covers every password index that the byte loops read.
            while (hash.Length < passwordLen)
            {
                hash += hash;
            }

            return hash;
        }

        public static byte[] Decode(int regionCode, int stationCode, DateTime examDate, int subjectCode, string pass)
        {
            var bytes = new List<byte>();

            var hasstring = Encoding.GetEncoding(1251).GetBytes(CreateHashstring(regionCode, stationCode, examDate, subjectCode, pass.Length));

            for (int i = 0; i < pass.Length; i++)
            {
                var passPart = Encoding.GetEncoding(1251).GetBytes(new[] { pass[i] }).First();
                int a = ((int)passPart) - 192;

                int hVal = ((int)hasstring[i]);
                int magicCode = 0;

                // Taking hVal % M first keeps M - hVal % M in 1..32, so for encoded bytes (a in
                // 0..31) the sum stays non-negative. With a = 7 and key byte 100: (32 - 4 + 7) %
                // 32 = 3, giving byte 195.
                magicCode = ((M - hVal % M + a) % M) + 192;

                bytes.Add((byte)magicCode);
            }

            return bytes.ToArray();
        }


        /// <summary>
        /// Same inverse as above, keyed directly by the caller's string; the result is bytes, not a
        /// string.
        /// </summary>
        public static byte[] Decode(string computerUniqueHash, string pass)
        {
            var bytes = new List<byte>();

            var hasstring = Encoding.GetEncoding(1251).GetBytes(computerUniqueHash);

            for (int i = 0; i < pass.Length; i++)
            {
                var passPart = Encoding.GetEncoding(1251).GetBytes(new[] { pass[i] }).First();
                int a = ((int)passPart) - 192;

                int hVal = ((int)hasstring[i]);
                int magicCode = 0;

                magicCode = ((M - hVal % M + a) % M) + 192;

                bytes.Add((byte)magicCode);
            }

            return bytes.ToArray();
        }
    }
}
