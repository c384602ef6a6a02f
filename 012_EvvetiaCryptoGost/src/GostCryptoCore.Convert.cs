/*
 * Part of GostCryptoCore that builds a fresh CspProvider from any ICspProvider, copying its
 * provider, container and Pfx values.
 */
using System;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost
{
    internal partial class GostCryptoCore
    {
        /// <summary>
        /// A copy of the container description as this provider's own
        /// </summary>
        public ICspProvider Convert<T>(object item) where T : ICspProvider
        {
            // A null item, or one that is not an ICspProvider, fails this test and throws
            // ArgumentException; the result is a CspProvider whatever T is.
            if (!(item is ICspProvider provider))
                throw new ArgumentException("Не описание контейнера", nameof(item));
            return new CspProvider
            {
                Provider = provider.Provider,
                ProviderNumber = provider.ProviderNumber,
                Container = provider.Container,
                UNIQUE_CONTAINER = provider.UNIQUE_CONTAINER,
                Pfx = provider.Pfx
            };
        }
    }
}
