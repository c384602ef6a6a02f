/*
 * Defines PasswordData, a protobuf record describing a stored password, and PasswordGenerator. The
 * generator builds a 15-character password from cryptographically random bytes, using an alphabet
 * built once in the static constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Evvetia.Crypto.Infrastructure
{
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PasswordData
    {
        public string FileName { get; set; }
        public bool IsManual { get; set; }
        public int RegionCode { get; set; }
        public DateTime ExamDate { get; set; }

        public int? SubjectCode { get; set; }
        public string Password { get; set; }
        public Guid? Id { get; set; }

        public KeyType KeyType { get; set; }
        public DateTime? CreateDate { get; set; }
        public int CreateInSessionId { get; set; }
    }

    public class PasswordGenerator
    {
        static PasswordGenerator()
        {
            _initValues = new Dictionary<int, char>();
            int start = 1040;
            int end = 1071;
            int i = 0;
            // The map gets 32 entries, code points 1040 through 1071, keyed 0 to 31.
            for (int y = start; y <= end; y++)
            {
                _initValues[i++] = (char) y;
            }
        }

        private static Dictionary<int, char> _initValues;

        public static string GetValue()
        {
            List<string> result = new List<string>();
            byte[] data = new byte[15];
            RandomNumberGenerator.Create().GetBytes(data);
            foreach (var b in data)
            {
                // Since 256 is a multiple of 32, each character is equally likely; for example,
                // byte 200 gives 200 % 32 = 8.
                result.Add(_initValues[(b)%(_initValues.Count)].ToString());
            }
            // The list already holds exactly 15 entries, so Take(15) keeps all of them.
            return String.Join("", result.Take(15).ToArray());
        }
    }
}
