/*
 * Holds the user key of an acquired provider context. The constructor takes the key-exchange key,
 * or the signature key if there is none. The key's public blob and bound certificate are then read
 * with the two-call size-then-fill pattern, and the certificate is cached as an X509Certificate2.
 * ContainerContext uses Handler and GetPublicKey for session-key agreement and rebuilds this
 * context after SetPin.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;


namespace Evvetia.Crypto.Gost.Scope
{
    /// <summary>
    ///     Ðåàëèçàöèÿ ðàáîòû ñ àñèììåòðè÷íûìè êëþ÷àìè
    /// </summary>
    internal class PublicKeyContext : IDisposable
    {
        /// <summary>
        /// Filled on the first GetX509Certificate call and returned unchanged afterwards.
        /// </summary>
        private X509Certificate2 _certificate;
        private Imports.Imports import = new Imports.Imports();
        private IntPtr _handler = IntPtr.Zero;

        public PublicKeyContext(IntPtr hProv)
        {
            // The exchange key is tried first; the exception is thrown only when neither key type
            // can be obtained.
            if (!import.CryptGetUserKey(
                    hProv,
                    CryptoConsts.AT_KEYEXCHANGE, ref _handler)
                && !import.CryptGetUserKey(hProv, CryptoConsts.AT_SIGNATURE, ref _handler))
            {
                throw new PublicKeyException("Ошибка создания контекста открытого ключа");
            }
        }

        /// <summary>
        ///     Äåñêðèïòîð îòêðûòîãî êëþ÷à
        /// </summary>
        public IntPtr Handler => _handler;

        /// <summary>
        ///    Ýêñïîðòèðóåò îòêðûòûé êëþ÷  â áëîá (PUBLICKEYBLOB) 
        /// </summary>
        internal byte[] GetPublicKey()
        {
            // The first export passes a null buffer so that size receives the blob length needed.
            var size = (uint)0;
            if (!import.CryptExportKey(_handler, IntPtr.Zero, CryptConst.CryptConst.PUBLICKEYBLOB, 0, null, ref size))
            {
                throw new PublicKeyException("Ошибка получения открытого ключа. функция CryptExportKey");
            }

            var pbData = new byte[size];

            // The second call fills the buffer and may write a smaller length back to size, but
            // the array keeps its first length.
            if (!import.CryptExportKey(_handler, IntPtr.Zero, CryptConst.CryptConst.PUBLICKEYBLOB, 0, pbData, ref size))
            {
                throw new PublicKeyException("Ошибка получения открытого ключа. функция CryptExportKey");
            }

            return pbData;
        }

        /// <summary>
        ///     Ïîëó÷åíèå ñåðòèôèêàòà, ñâÿçàííîãî ñ àñèììåòðè÷íûì êëþ÷îì
        /// </summary>
        public byte[] GetCertificate()
        {
            var size = (uint)0;
            // The same two-call pattern as GetPublicKey, asking for the certificate bound to the
            // key.
            if (!import.CryptGetKeyParam(_handler, CryptConst.CryptConst.KP_CERTIFICATE, null, ref size, 0))
            {
                throw new PublicKeyException("Ошибка получения сертификата. функция GetCertificate");
            }

            var pbData = new byte[size];
            if (!import.CryptGetKeyParam(_handler, CryptConst.CryptConst.KP_CERTIFICATE, pbData, ref size, 0))
            {
                throw new PublicKeyException("Ошибка получения сертификата. функция GetCertificate");
            }

            return pbData;
        }

        /// <summary>
        ///     Ïîëó÷åíèå ñåðòèôèêàòà, ñâÿçàííîãî ñ àñèììåòðè÷íûì êëþ÷îì
        /// </summary>
        public X509Certificate2 GetX509Certificate()
        {

            // Later calls return the cached instance without reading the key again.
            return _certificate ?? (_certificate = new X509Certificate2(GetCertificate()));
        }

        
        /// <summary>
        /// ContainerContext.SetPin calls this before replacing the context with a new one for the
        /// same provider.
        /// </summary>
        public void Dispose()
        {

            import.CryptDestroyKey(_handler);
        }
    }
}
