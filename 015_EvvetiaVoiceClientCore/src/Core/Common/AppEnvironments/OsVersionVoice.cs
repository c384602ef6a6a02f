/*
 * Operating system identifiers with explicit values; None is the last, with value 3.
 */
namespace Evvetia.Voice.Client.Core.Core.Common.AppEnvironments
{
    public enum OsVersionVoice
    {
        WinXp=0,
        Vista=1,
        Win7=2,
        None=3
    }
}
