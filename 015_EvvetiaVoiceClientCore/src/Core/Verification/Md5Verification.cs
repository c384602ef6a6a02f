/*
 * MD5 variant of HashVerification. Each instance owns one MD5 object, created by the chained
 * constructor before any files are added. Hashes are returned as Base64 strings.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public sealed class Md5Verification: HashVerification
    {
        private HashAlgorithm _md5;

        

        public Md5Verification()
        {
            CreateHash();
        }

        public Md5Verification(string examFolder)
            : this()
        {
            AddFiles(examFolder);
        }

        public Md5Verification(IEnumerable<string> files)
            : this()
        {
            AddFiles(files);
        }

        private void CreateHash()
        {
            _md5 = MD5.Create();
        }

        protected override string ComputeHash(string file)
        {
            {
                var computeHash = _md5.ComputeHash(ReadFile(file));
                // The 16 MD5 bytes give a 24-character Base64 string, the form saved in the
                // protocol Hash attribute.
                return Convert.ToBase64String(computeHash);
            }
        }

        /// <summary>
        /// Hashing after Dispose throws ObjectDisposedException from the disposed MD5 object.
        /// </summary>
        public override void Dispose()
        {
            if (_md5 != null)
            {
                _md5.Dispose();
            }
        }
    }
}
