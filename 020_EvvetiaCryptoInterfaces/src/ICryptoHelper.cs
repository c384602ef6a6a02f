/*
 * Contract for listing provider containers, creating a provider by name and number, and detecting
 * whether the crypto software is installed.
 */
using System.Collections.Generic;

namespace Evvetia.Crypto.Interfaces
{
    public interface ICryptoHelper
    {
        IEnumerable<ICspProvider> GetContainerNames();
        ICspProvider CreateProvider(string providerName, int providerNumber);

        /// <summary>
        /// Проверка установлен ли CryptoPro
        /// </summary>
        /// <returns></returns>
        bool      CheckCryptoInstalled();
    }
}
