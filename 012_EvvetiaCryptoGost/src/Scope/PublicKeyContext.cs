/*
 * Holds the container's own key pair handle, trying the key-exchange key first and falling back to
 * the signature key. It reads the public key blob and the certificate stored with that key.
 * ContainerContext uses Handler for key agreement and GetPublicKey when exporting session keys.
 * GetX509Certificate parses the certificate once and caches it for later calls.
 */
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Gost.CryptConst;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;

namespace Evvetia.Crypto.Gost.Scope
{
    using System;

    internal class PublicKeyContext : IDisposable
    {
        private X509Certificate2 _certificate;
        private IntPtr _handler;
        private Imports.Imports import = new Imports.Imports();
        public PublicKeyContext(IntPtr hProv)
        {
            _handler = IntPtr.Zero;
            // Throws PublicKeyException if the container has neither key.
            if (!import.CryptGetUserKey(hProv, (uint)AT.KEYEXCHANGE, ref _handler) &&
                !import.CryptGetUserKey(hProv, (uint)AT.SIGNATURE, ref _handler))
            {
                throw new PublicKeyException("Ошибка создания контекста открытого ключа");
            }
        }

        public IntPtr Handler => _handler;

        /// <summary>
        /// Uses the two-call CryptExportKey pattern: first with a null buffer to learn the size,
        /// then into a buffer of that size.
        /// </summary>
        internal byte[] GetPublicKey()
        {
            uint keyBlobSize = 0;
            if (!import.CryptExportKey(_handler, IntPtr.Zero, (uint)ExportKeyType.PUBLICKEYBLOB, (uint)UsageProvider.None, null, ref keyBlobSize))
            {
                throw new PublicKeyException("Ошибка получения открытого ключа. функция CryptExportKey");
            }
            var keyBlob = new byte[keyBlobSize];
            if (!import.CryptExportKey(_handler, IntPtr.Zero, (uint)ExportKeyType.PUBLICKEYBLOB, (uint)UsageProvider.None, keyBlob, ref keyBlobSize))
            {
                throw new PublicKeyException("Ошибка получения открытого ключа. функция CryptExportKey");
            }
            return keyBlob;
        }

        /// <summary>
        /// Reads the certificate stored with the key through KP_CERTIFICATE, using the same
        /// size-then-fill pattern. Throws PublicKeyException if either call fails.
        /// </summary>
        public byte[] GetCertificate()
        {
            uint certSize = 0;
            if (!import.CryptGetKeyParam(_handler, (uint)ProviderCertParametrs.KP_CERTIFICATE, null, ref certSize, (uint)UsageProvider.None))
            {
                throw new PublicKeyException("Ошибка получения сертификата. функция GetCertificate");
            }

            byte[] certBits = new byte[certSize];
            if (!import.CryptGetKeyParam(_handler, (uint)ProviderCertParametrs.KP_CERTIFICATE, certBits, ref certSize, (uint)UsageProvider.None))
            {
                throw new PublicKeyException("Ошибка получения сертификата. функция GetCertificate");
            }
            return certBits;
        }

        public X509Certificate2 GetX509Certificate()
        {
            return _certificate ?? (_certificate = new X509Certificate2(GetCertificate()));
        }
        /// <summary>
        /// Destroys only the key handle; the provider handle belongs to ContainerContext.
        /// </summary>
        public void Dispose()
        {
            import.CryptDestroyKey(_handler);
        }
    }
}
