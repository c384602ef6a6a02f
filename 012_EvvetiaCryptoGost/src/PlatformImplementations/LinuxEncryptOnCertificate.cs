/*
 * Encrypts and decrypts byte arrays through the native message functions in LinuxImports, using a
 * provider handle supplied by the caller. Each operation calls the native function twice: first
 * with a null buffer to learn the required length, then with an array of that length. The array is
 * then trimmed to the length the second call reports. Decryption opens the provider's "MY"
 * certificate store and hands its handle back through the ref parameter. The stream-based overload
 * is not supported on this platform.
 */
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Gost.PlatformImplementations
{
    internal class LinuxEncryptOnCertificate : IPlatformEncryptOnCertificate
    {
        public byte[] EncryptMessage(System.IntPtr hProv, byte[] data, X509Certificate2 x509Certificate2)
        {
            int encryptedPacketLength = 0;
            if (!LinuxImports.ApiCryptEncryptMessage(
                    hProv,
                    x509Certificate2.RawData,
                    x509Certificate2.RawData.Length,
                    data,
                    data.Length,
                    null,
                    ref encryptedPacketLength))
            {
                throw new EncryptMessageException("Ошибка при получении длинны сообщения для шифрования.");
            }

            // A size query that succeeds but reports zero is treated as a failure, so an empty
            // output buffer is never allocated.
            if (encryptedPacketLength == 0)
            {
                throw new EncryptMessageException("Ошибка при получении длинны сообщения для шифрования.");
            }

            var encryptedPacketBytes = new byte[encryptedPacketLength];

            if (!LinuxImports.ApiCryptEncryptMessage(
                    hProv,
                    x509Certificate2.RawData,
                    x509Certificate2.RawData.Length,
                    data,
                    data.Length,
                    encryptedPacketBytes,  // Заполняем буфер уже шифрованными данными
                    ref encryptedPacketLength))
            {
                throw new EncryptMessageException("Ошибка при шифровании для сертификата. sn-" + x509Certificate2.SerialNumber);
            }

            // The second call can report fewer bytes than the first call's estimate, so the
            // surplus tail is cut off.
            System.Array.Resize(ref encryptedPacketBytes, encryptedPacketLength);
            return encryptedPacketBytes;
        }

        public byte[] DecryptMessage(System.IntPtr hProv, byte[] data, ref System.IntPtr hStoreHandle)
        {
            // The store handle is written to the caller's variable before any native call, so the
            // caller holds it even when a later step throws; it is not closed in this method.
            hStoreHandle = LinuxImports.ApiCertOpenSystemStore(hProv, "MY");

            int decrMsgLenght = 0; // Длина расшифрованного сообщения

            if (!LinuxImports.ApiCryptDecryptMessage(
                    hProv,
                    hStoreHandle,
                    data,
                    data.Length,
                    null,
                    ref decrMsgLenght))
            {
                throw new DecryptMessageException("Ошибка при получении длинны сообщения для расшифровкишифрования.");
            }
            var packMsgBuf = new byte[decrMsgLenght];

            // The length is updated by this call, and the buffer is trimmed to it before being
            // returned.
            if (!LinuxImports.ApiCryptDecryptMessage(
                    hProv,
                    hStoreHandle,
                    data,
                    data.Length,
                    packMsgBuf,
                    ref decrMsgLenght))
            {
                throw new EncryptMessageException("Ошибка при расшифровке");
            }

            System.Array.Resize(ref packMsgBuf, decrMsgLenght);
            return packMsgBuf;
        }

        public bool EncryptMessage(System.IntPtr hProv, System.Collections.Generic.IEnumerable<X509Certificate2> certsCollection, System.IO.Stream inFile, System.IO.Stream outFile)
        {
            throw new System.PlatformNotSupportedException();
        }

    }
}
