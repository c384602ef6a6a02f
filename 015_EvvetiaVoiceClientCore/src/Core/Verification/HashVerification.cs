/*
 * Base for per-file hash verification. It keeps a filtered list of file paths and turns each into
 * a MapVerification of file name and hash. Computing the hash itself is left to ComputeHash in a
 * derived class.
 */
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    using System;
    using System.IO;
    using System.Linq;

    public abstract class HashVerification : IVerification
    {
        protected readonly List<string> Files = new List<string>();

        protected HashVerification()
        {
        }


        protected abstract string ComputeHash(string file);

        public abstract void Dispose();

        public IEnumerable<MapVerification> Execute()
        {
            // Deferred: files are read and hashed on each enumeration, not when Execute is called.
            foreach (var file in Files)
            {
                yield return new MapVerification
                             {
                                 File = Path.GetFileName(file),
                                 Hash = ComputeHash(file)
                             };
            }
        }

        protected byte[] ReadFile(string file)
        {
            return File.ReadAllBytes(file);
        }

        public void AddFiles(string examFolder)
        {
            AddFiles(Directory.GetFiles(examFolder));
        }

        public void AddFiles(IEnumerable<string> files)
        {
            // Each AddFiles call replaces the previous list.
            Files.Clear();
            foreach (var f in FilterFiles(files))
            {
                Files.Add(f);
            }
        }

        protected virtual IEnumerable<string> FilterFiles(IEnumerable<string> files)
        {
            // Case-sensitive extension prefix test: .audio1 and .xdx pass, while .XD and files
            // with no extension do not.
            return files.Where(f => Path.GetExtension(f).StartsWith(".audio") || Path.GetExtension(f).StartsWith(".xd"));
        }
    }
}
