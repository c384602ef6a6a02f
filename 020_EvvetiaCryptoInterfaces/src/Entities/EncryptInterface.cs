/*
 * Progress callback that gets the bytes processed so far and the total.
 */
namespace Evvetia.Crypto.Interfaces.Entities
{
    public delegate void CryptoProgressDelegate(int currrentBytes, int totalBytes);
}
