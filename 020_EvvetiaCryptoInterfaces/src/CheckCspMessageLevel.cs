/*
 * Severity levels for provider check messages; Warning, as zero, is the default value.
 */
namespace Evvetia.Crypto.Interfaces
{
    public enum CheckCspMessageLevel
    {
        Warning,
        Error,

        Info,
        Ok
    }
}
