/*
 * Checks a token container against a region code and a station code, answering TokenIdentical or
 * TokenDiff.
 */
using Evvetia.Crypto.Rsa.Entity;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.ContainerPresenters
{
    public enum TokenValidatorResult
    {
        TokenIdentical,
        TokenDiff
    }

    public interface ITokenOge20Validator
    {
        TokenValidatorResult CheckToken(OgeTokenPfxContainer tokenContainer, int regionCode, int stationCode);
    }
}
