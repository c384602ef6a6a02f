/*
 * Lists the CryptoAPI providers installed on the system and the key containers each one holds.
 * GetProviders walks the providers by index. GetContainerNames opens a verify-only context on each
 * provider, walks its containers from CRYPT_FIRST on with CRYPT_NEXT, and returns one CspProvider
 * per container with that provider's name and type. CheckCryptoInstalled relies on the same
 * provider walk. Every native read takes two calls: one with no buffer to learn the length, then
 * one with a buffer of that length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost.Helpers
{
    /// <summary>
    /// Криптопровайдеры системы и контейнеры их ключей
    /// </summary>
    public class CryptoHelper : ICryptoHelper
    {
        private const uint PP_ENUMCONTAINERS = 2;
        private const uint CRYPT_FIRST = 1;
        private const uint CRYPT_NEXT = 2;
        private readonly Imports.Imports _import = new Imports.Imports();

        public IEnumerable<ICspProvider> GetContainerNames()
        {
            var result = new List<ICspProvider>();
            foreach (var provider in GetProviders())
            {
                var handle = IntPtr.Zero;
                // A provider whose context cannot be opened is skipped, so it adds no containers
                // instead of failing the whole list.
                if (!_import.CryptAcquireContext(ref handle, null, provider.Provider, provider.ProviderNumber, CryptConst.CryptConst.CRYPT_VERIFYCONTEXT))
                    continue;
                try
                {
                    var flags = CRYPT_FIRST;
                    while (true)
                    {
                        uint length = 0;
                        // The loop ends at the first failed call, and that failure is also how the
                        // end of the container list shows up.
                        if (!_import.CryptGetProvParam(handle, PP_ENUMCONTAINERS, null, ref length, flags))
                            break;
                        var name = new StringBuilder((int)length);
                        if (!_import.CryptGetProvParam(handle, PP_ENUMCONTAINERS, name, ref length, flags))
                            break;
                        result.Add(new CspProvider
                        {
                            Provider = provider.Provider,
                            ProviderNumber = provider.ProviderNumber,
                            Container = name.ToString(),
                            UNIQUE_CONTAINER = name.ToString()
                        });
                        flags = CRYPT_NEXT;
                    }
                }
                finally
                {
                    // The context is released in finally, so it is freed even when a call inside
                    // the loop throws.
                    _import.CryptReleaseContext(handle, 0);
                }
            }
            return result;
        }

        public ICspProvider CreateProvider(string providerName, int providerNumber) =>
            new CspProvider { Provider = providerName, ProviderNumber = providerNumber };

        public bool CheckCryptoInstalled()
        {
            try
            {
                // Any exception other than a missing native library still reaches the caller.
                return GetProviders().Count > 0;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }

        private List<ICspProvider> GetProviders()
        {
            var providers = new List<ICspProvider>();
            for (uint index = 0; ; index++)
            {
                uint type = 0, length = 0;
                // The index runs from zero until the enumeration call fails, and the type it fills
                // in becomes ProviderNumber.
                if (!_import.CryptEnumProviders(index, 0, ref type, null, ref length))
                    break;
                var name = new StringBuilder((int)length);
                if (!_import.CryptEnumProviders(index, 0, ref type, name, ref length))
                    break;
                providers.Add(CreateProvider(name.ToString(), (int)type));
            }
            return providers;
        }
    }

    /// <summary>
    /// Контейнер криптопровайдера
    /// </summary>
    public class CspProvider : ICspProvider
    {
        public string Provider { get; set; }
        public int ProviderNumber { get; set; }
        public string Container { get; set; }
        public string UNIQUE_CONTAINER { get; set; }
        public byte[] Pfx { get; set; }
    }
}
