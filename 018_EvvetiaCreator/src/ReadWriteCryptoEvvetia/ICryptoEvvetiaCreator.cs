/*
 * Contract for wrapping already encrypted bytes with a header, and for reading back either the
 * whole item or only its header.
 */
using Evvetia.Entities.Entity;

namespace Evvetia.Creator.ReadWriteCryptoEvvetia
{
    public interface ICryptoEvvetiaCreator
    {
        byte[] CreateCryptoEvvetia(EvvetiaHeader header, byte[] encryptedEvvetia);

        CryptoEvvetia ReadCryptoEvvetia(byte[] encriptedFile);

        CryptoEvvetiaHeader ReadCryptoEvvetiaHeader(byte[] encriptedFile);
    }
}
