/*
 * Declares encryption of data for recipient certificates under a provider handle, either in memory
 * or from stream to stream, and decryption back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Gost.PlatformImplementations
{
    /// <summary>
    /// Шифрование сообщений на сертификатах получателей средствами платформы
    /// </summary>
    internal interface IPlatformEncryptOnCertificate
    {
        byte[] EncryptMessage(IntPtr hProv, byte[] data, X509Certificate2 x509Certificate2);

        bool EncryptMessage(IntPtr hProv, IEnumerable<X509Certificate2> certsCollection, Stream inFile, Stream outFile);

        /// <summary>
        /// hStoreHandle is passed by ref, so an implementation can change the caller's handle.
        /// </summary>
        byte[] DecryptMessage(IntPtr hProv, byte[] data, ref IntPtr hStoreHandle);
    }
}
