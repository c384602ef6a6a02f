/*
 * Receives a message with its severity and the hash of the container it concerns.
 */
namespace Evvetia.Crypto.Interfaces
{
    public interface ICspMessage
    {
        void Message(string              message, CheckCspMessageLevel icon, int containerHash);
    }
}
