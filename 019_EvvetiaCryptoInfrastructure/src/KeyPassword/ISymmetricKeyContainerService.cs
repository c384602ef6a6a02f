/*
 * Declares operations that read key bytes and the password, distribution and reserve entries from
 * a decoded key password and an argument; distribution and reserve may yield several entries.
 */
using Evvetia.Crypto.Infrastructure.KeyPassword.Entities;
using System.Collections.Generic;

namespace Evvetia.Crypto.Infrastructure.KeyPassword
{
    public interface ISymmetricKeyContainerService
    {
        byte[] GetPasswordKey(byte[] keyPassword, DecodedPasswordArgument argument);
        DecodedPasswordPassword GetPasswordItem(byte[] keyPassword, DecodedPasswordArgument argument);
        IEnumerable<DecodedPasswordDistribution> GetDistributionItem(byte[] keyPassword, DecodedPasswordArgument argument);
        IEnumerable<DecodedPasswordReserve> GetReserveItem(byte[] keyPassword, DecodedPasswordArgument argument);
    }
}
