/*
 * Error condition for the error view: none, disconnected, or certificate not found.
 */
namespace Evvetia.Common.MVP
{
    public enum ErrorState
    {
        None,
        Disconnect,
        CertNotFound
    }
}
