using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.PlatformImplementations;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.Gost.Scope
{
    /// <summary>
    ///     Áàçîâûé êëàññ, ðåàëèçóþùèé ðàáîòó ñ êîíòåéíåðîì
    /// </summary>
    internal class ContainerContext : IDisposable
    {
        private IntPtr _handler = IntPtr.Zero;
        private IntPtr hStoreHandle = IntPtr.Zero;
        private readonly CertificateContext _certificateContext;
        /// <summary>
        /// Session keys are keyed by random identifiers from getFreeNumber or by the SystemIdentity
        /// of an imported key, and they are disposed together with the container.
        /// </summary>
        private readonly Dictionary<int, SessionKeyContext> _sessionKeys = new Dictionary<int, SessionKeyContext>();
        private PublicKeyContext _publicKeyContext;
        private SessionKeyContext _defaultsessionKeyContext;
        private readonly IPlatformEncryptOnCertificate _platformImplementator;
        private readonly PlatformEncryptOnCertificateFactory _platformFactory = new PlatformEncryptOnCertificateFactory();

        public Imports.Imports import = new Imports.Imports();

        public ContainerContext(ICspProvider provider)
        {
            // The platform-specific encryption implementation is chosen once per container.
            _platformImplementator = _platformFactory.Get();

            import.CryptAcquireContext(
                ref _handler,
                string.IsNullOrEmpty(provider.UNIQUE_CONTAINER) ? provider.Container : provider.UNIQUE_CONTAINER, provider.Provider,
                provider.ProviderNumber,
                provider.Container == null ? CryptConst.CryptConst.CRYPT_VERIFYCONTEXT : CryptConst.CryptConst.CRYPT_SILENT);

            // The default session key, the certificate helper and the public key context all share
            // this provider handle and are only valid while it is open.
            _defaultsessionKeyContext = new SessionKeyContext(_handler);
            _certificateContext = new CertificateContext(_handler);
            _publicKeyContext = new PublicKeyContext(_handler);
        }



        public bool SetPin(string pin)
        {
            var result = import.SetPin(_handler, pin, 0);

            if (result)
            {
                // The user key is reopened after a successful PIN so that it is fetched under the
                // authenticated context.
                _publicKeyContext?.Dispose();
                _publicKeyContext = new PublicKeyContext(_handler);
            }

            return result;
        }

        /// <summary>
        ///     Øèôðîâàíèå äàííûõ
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        /// <param name="keyId">Èäåíòèôèêàòîð ñåññèîííîãî êëþ÷à</param>
        /// <param name="progress">Âûçûâàåòñÿ ïðè ðàáîòå ðåàëèçàöèè ìåòîäà. Çíà÷åíèå ïàðàìåòðà òî-åñòü î ïðîãðåññå</param>
        public byte[] Encrypt(byte[] data, int? keyId = null, Action<int> progress = null)
        {
            // Without a keyId the default session key is used. It is replaced whenever SetPassword
            // is called.
            if (!keyId.HasValue)
            {
                // The data is copied before encryption so the caller's array is never passed on
                // directly.
                return _defaultsessionKeyContext.Encrypt(data.ToArray(), progress);
            }

            if (!_sessionKeys.ContainsKey(keyId.Value))
            {
                throw new SessionKeyException("Симметричный ключ не найден");
            }
            return _sessionKeys[keyId.Value].Encrypt(data.ToArray(), progress);
        }

        /// <summary>
        ///     Äåøèôðîâàíèå äàííûõ íà îñíîâàíèè (ïî óìîë÷àíèþ èñïîëüçóåòñÿ êëþ÷ ñåññèè)
        ///     ñîçäàííîãî ïàðîëåì
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        /// <param name="keyId">Èäåíòèôèêàòîð ñåññèîííîãî êëþ÷à</param>
        /// <param name="progress">Âûçûâàåòñÿ ïðè ðàáîòå ðåàëèçàöèè ìåòîäà. Çíà÷åíèå ïàðàìåòðà òî-åñòü î ïðîãðåññå</param>
        public byte[] Decrypt(byte[] data, int? keyId = null, Action<int> progress = null)
        {
            if (!keyId.HasValue)
            {
                return _defaultsessionKeyContext.Decrypt(data.ToArray(), progress);
            }

            if (!_sessionKeys.ContainsKey(keyId.Value))
            {
                throw new SessionKeyException("Симметричный ключ не найден");
            }

            return _sessionKeys[keyId.Value].Decrypt(data.ToArray(), progress);
        }

        /// <summary>
        ///     Äåøèôðîâàíèå äàííûõ íà îñíîâàíèè (ïî óìîë÷àíèþ èñïîëüçóåòñÿ êëþ÷ ñåññèè)
        ///     ñîçäàííîãî ïàðîëåì
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        /// <param name="keyId">Èäåíòèôèêàòîð ñåññèîííîãî êëþ÷à</param>
        /// <param name="progress">Âûçûâàåòñÿ ïðè ðàáîòå ðåàëèçàöèè ìåòîäà. Çíà÷åíèå ïàðàìåòðà òî-åñòü î ïðîãðåññå</param>
        public byte[] Decrypt(byte[] data, byte[] originalHash, int? keyId = null, Action<int> progress = null)
        {
            // This overload also takes the original hash, which the session key context uses when
            // decrypting.
            if (!keyId.HasValue)
            {
                return _defaultsessionKeyContext.Decrypt(data.ToArray(), originalHash, progress);
            }

            if (!_sessionKeys.ContainsKey(keyId.Value))
            {
                throw new SessionKeyException("Симметричный ключ не найден");
            }

            return _sessionKeys[keyId.Value].Decrypt(data.ToArray(), originalHash, progress);
        }

        /// <summary>
        ///     Øèôðîâàíèå äàííûõ íà ïîëó÷àòåëÿ.
        ///     Îïåðàíäà èñïîëüçóåòñÿ äëÿ ïîëó÷åíèÿ àñèììåòðè÷íîãî êëþ÷à ïî ïóáëè÷íîìó ñåðòèôèêàòó
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        /// <param name="x509Certificate2">Ñåðòèôèêàò</param>
        public byte[] EncryptMessage(byte[] data, X509Certificate2 x509Certificate2)
        {
            return _platformImplementator.EncryptMessage(_handler, data, x509Certificate2);
        }

        /// <summary>
        ///     Øèôðîâàíèå äàííûõ íà ïîëó÷àòåëÿ.
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        /// <param name="x509Certificate2">Ñåðòèôèêàò</param>
        public bool EncryptMessage(MemoryStream data, IEnumerable<X509Certificate2> x509Certificate2)
        {
            using (var streamProvider = new MemoryStream())
            {
                var result = _platformImplementator.EncryptMessage(_handler, x509Certificate2, data, streamProvider);
                if (result)
                {
                    // The encrypted message replaces the contents of data, so the caller receives it.
                    data.SetLength(0);
                    streamProvider.WriteTo(data);
                    data.Position = 0;
                }
                return result;
            }
        }

        /// <summary>
        ///     Äåøèôðîâàíèå äàííûõ íà îñíîâàíèè àñèììåòðè÷íîãî êëþ÷à,
        ///     ðàñïðàñòðàíÿåìîãî ïîëó÷àòåëåì
        /// </summary>
        /// <param name="data">Êîíòåéíåð äîêóìåíòà</param>
        public byte[] DecryptMessage(byte[] data)
        {
            // hStoreHandle may be opened by the platform implementation and is closed in Dispose.
            return _platformImplementator.DecryptMessage(_handler, data, ref hStoreHandle);
        }

        /// <summary>
        ///     Çàäàíèå èëè ñáðîñ ïàðîëÿ àóòåíòèôèêàöèè ðàáîòû æåëåçÿ
        /// </summary>
        /// <param name="password">Ïàðîëü</param>
        public bool SetPassword(byte[] password)
        {
            // Each call discards the previous default key and derives a new one, so data encrypted
            // under an earlier password cannot be decrypted with the default key afterward.
            _defaultsessionKeyContext?.Dispose();
            _defaultsessionKeyContext = new SessionKeyContext(_handler);
            return _defaultsessionKeyContext.SetPassword(password);
        }

        /// <summary>
        /// Ýêñïîðò ñåññèîííîãî êëþ÷à
        /// </summary>
        /// <param name="certificate">Ñåðòèôèêàò</param>
        /// <param name="keyId">Èäåíòèôèêàòîð ñåññèîííîãî êëþ÷à</param>
        public ExportedKey ExportSessionKey(X509Certificate2 certificate, int? keyId = null)
        {

            // The agreement key is built from the recipient certificate's public key and this
            // container's own key, then disposed once the session key is exported.
            var recieverPublicKeyInfo = _certificateContext.GetPublicKeyBlob(certificate.RawData);
            using (var agreeKeyContext = new AgreeKeyContext(_handler, _publicKeyContext.Handler, recieverPublicKeyInfo))
            {
                if (!keyId.HasValue)
                {
                    return _defaultsessionKeyContext.ExportSessionKey(agreeKeyContext._handler, certificate, _publicKeyContext.GetPublicKey());
                }

                if (!_sessionKeys.ContainsKey(keyId.Value))
                {
                    throw new SessionKeyException("Симметричный ключ не найден");
                }
                return _sessionKeys[keyId.Value].ExportSessionKey(agreeKeyContext._handler, certificate, _publicKeyContext.GetPublicKey());
            }
        }

        /// <summary>
        /// Èìïîðò ñåññèîííîãî êëþ÷à
        /// </summary>
        /// <param name="exportedKey">Ýêñïîðòèðóåìûé êëþ÷</param>
        public void ImportSessionKey(ExportedKey exportedKey)
        {

            // The sender's public key carried in the exported key is used for agreement, so both
            // sides derive the same wrapping key.
            using (var agreeKeyContext = new AgreeKeyContext(_handler, _publicKeyContext.Handler, exportedKey.PublicKey))
            {
                var s = new SessionKeyContext(_handler, exportedKey, agreeKeyContext._handler);
                // Importing a second key with the same SystemIdentity replaces the first entry
                // without disposing it.
                _sessionKeys[exportedKey.SystemIdentity] = s;
            }
        }

        /// <summary>
        /// Ñîçäàíèå íîâîãî ñåññèîííîãî êëþ÷à
        /// </summary>
        public int CreateSessionKey()
        {
            var key = getFreeNumber();
            var s = new SessionKeyContext(_handler);
            _sessionKeys[key] = s;
            return key;
        }

        /// <summary>
        /// Óäàëåíèå ñåññèîííîãî êëþ÷à
        /// </summary>
        public void DeleteSessionKey(int key)
        {
            // A key that is not present throws KeyNotFoundException from the indexer before any
            // removal takes place.
            _sessionKeys[key].Dispose();
            _sessionKeys.Remove(key);
        }

        private readonly Random _r = new Random();

        /// <summary>
        /// Draws random ids until an unused one is found. Next excludes int.MaxValue, so that id is
        /// never produced.
        /// </summary>
        private int getFreeNumber()
        {
            int rnd;
            do
            {
                rnd = _r.Next(int.MinValue, int.MaxValue);
            } while (_sessionKeys.ContainsKey(rnd));

            return rnd;
        }

        /// <summary>
        ///     Ïîëó÷åíèå ñåðòèôèêàòà, àññîöèèðîâàííîãî ñ àñèììåòðè÷íûì êëþ÷îì
        /// </summary>
        public X509Certificate2 GetPublicKey()
        {
            // Returns null only if the public key context is null; the certificate is cached after
            // the first read.
            return _publicKeyContext?.GetX509Certificate();
        }

        private bool _disposed;
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // Session keys and the store are released even when the provider handle is zero; the
            // provider-dependent keys are released only when it is not.
            if (hStoreHandle != IntPtr.Zero)
            {
                import.CertCloseStore(hStoreHandle, CryptConst.CertCloseStore.CERT_CLOSE_STORE_CHECK_FLAG);
            }

            foreach (var s in _sessionKeys)
            {
                s.Value.Dispose();
            }

            if (_handler == IntPtr.Zero)
            {
                return;
            }
            
            // Any failure while releasing is ignored so that the handle is always cleared and the
            // object is marked disposed.
            try
            {
                _publicKeyContext?.Dispose();
                _defaultsessionKeyContext.Dispose();
                // //Îñâîáîäèòü èìåþùèéñÿ êðèïòîïðîâàéäåð
                import.CryptReleaseContext(_handler, 0);
            }
            catch (Exception)
            {
                // ignored
            }

            _handler = IntPtr.Zero;
            _disposed = true;
        }
    }
}
