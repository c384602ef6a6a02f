/*
 * Contract for checking a provider container with a password, returning a token state and
 * reporting messages.
 */
using Evvetia.Crypto.Interfaces.Entities;
using System;

namespace Evvetia.Crypto.Interfaces
{
    public interface ICheckTokenService
    {
        CheckTokenState Check(ICspProvider container, string password, Action<CheckCspMessageLevel, string> info = null);


        event Action<string> Info;
    }
}
