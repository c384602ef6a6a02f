/*
 * Reads embedded manifest resources of a given assembly into byte arrays. The two single-resource
 * lookups share one static cache keyed only by the requested name, take the first resource whose
 * full name ends with that name, and cache only hits, so a missing name rescans the assembly on
 * every call. The predicate-based lookups read each matching resource fresh without caching.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Evvetia.Extension
{
    public class EmbadedResuorces
    {
        private static readonly ConcurrentDictionary<string, byte[]> _cacheResource = new ConcurrentDictionary<string, byte[]>();

        /// <summary>
        /// Because the key omits the assembly, a later call for the same name with a different
        /// assembly returns the bytes cached from the first one.
        /// </summary>
        public static byte[] Get(string name, System.Reflection.Assembly assembly)
        {
            byte[] res;
            if (_cacheResource.TryGetValue(name, out res))
            {
                return res;
            }

            foreach (var file in assembly.GetManifestResourceNames())
            {
                if (file.EndsWith(name))
                {
                    using (var stream = assembly.GetManifestResourceStream(file))
                    {
                        var buffer = new byte[stream.Length];

                        stream.Read(buffer, 0, buffer.Length);
                        // TryAdd keeps the array already stored if another thread cached the same
                        // name meanwhile; this call still returns its own buffer.
                        _cacheResource.TryAdd(name, buffer);

                        return buffer;
                    }
                }
            }
            return null;
        }

        public static async Task<byte[]> GetAsync(string name, Assembly assembly)
        {
            byte[] res;
            if (_cacheResource.TryGetValue(name, out res))
            {
                return res;
            }

            foreach (var file in assembly.GetManifestResourceNames())
            {
                if (file.EndsWith(name))
                {
                    using (var stream = assembly.GetManifestResourceStream(file))
                    {
                        var buffer = new byte[stream.Length];

                        await stream.ReadAsync(buffer, 0, buffer.Length);
                        _cacheResource.TryAdd(name, buffer);

                        return buffer;
                    }
                }
            }
            return await Task.FromResult<byte[]>(null);
        }

        /// <summary>
        /// An iterator: nothing is read until enumeration, each matching resource is opened as the
        /// caller reaches it, and enumerating twice reads the streams again.
        /// </summary>
        public static IEnumerable<byte[]> Get(Func<string, bool> resourcePattern, System.Reflection.Assembly assembly)
        {
            foreach (var file in assembly.GetManifestResourceNames())
            {
                if (resourcePattern(file))
                {
                    using (var stream = assembly.GetManifestResourceStream(file))
                    {
                        var buffer = new byte[stream.Length];

                        stream.Read(buffer, 0, buffer.Length);

                        yield return buffer;
                    }
                }
            }
        }

        /// <summary>
        /// Get resources with condition to start with. 
        /// </summary>
        public static Dictionary<string, byte[]> GetResources(Func<string, bool> resourcePattern, System.Reflection.Assembly assembly)
        {
            var dictionary = new Dictionary<string, byte[]>();

            foreach (var file in assembly.GetManifestResourceNames())
            {
                if (resourcePattern(file))
                {
                    using (var stream = assembly.GetManifestResourceStream(file))
                    {
                        var buffer = new byte[stream.Length];

                        stream.Read(buffer, 0, buffer.Length);

                        // Keyed by the full manifest resource name, unlike the cache, which uses
                        // the requested suffix.
                        dictionary[file] = buffer;
                    }
                }
            }
            return dictionary;
        }
    }
}
