/*
 * Owns one native provider context for a container and everything derived from it: the container's
 * key pair and certificate, a default session key, and a table of additional session keys indexed
 * by integer id. Encrypt and Decrypt use the default key when keyId is null. Otherwise the id must
 * already be registered, either by CreateSessionKey (random id) or by ImportSessionKey (the id
 * carried in the ExportedKey). Session-key export and import both go through an AgreeKeyContext
 * built from the peer's public key and this container's key, and it is destroyed once the session
 * key has been wrapped or unwrapped. Dispose releases the session keys, the key handles and any
 * certificate store opened by DecryptMessage, then the provider context last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Gost.CryptConst;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Gost.PlatformImplementations;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Extension;

namespace Evvetia.Crypto.Gost.Scope
{
    /// <summary>
    /// Представляет собой криптографический сервис на базе сертификатов СКЗИ "ГОСТ" с использованием сервиса контейнеров Microsoft.
    /// </summary>
    internal class ContainerContext : IDisposable
    {
        /// <summary>
        /// Recreated after a successful SetPin, so the key handle is obtained again once the PIN
        /// has been accepted.
        /// </summary>
        private PublicKeyContext _publicKeyContext = null;
        private SessionKeyContext _defaultsessionKeyContext = null;
        
        private readonly CertificateContext _certificateContext;
        private IntPtr _handler;
        /// <summary>
        /// Certificate store handle that the platform DecryptMessage may set by reference. It is
        /// closed on Dispose if non-zero.
        /// </summary>
        private IntPtr hStoreHandle = IntPtr.Zero;
        /// <summary>
        /// Session keys created or imported for message encryption, keyed by a random or
        /// transmitted id. Each entry is disposed by DeleteSessionKey or by Dispose.
        /// </summary>
        private readonly Dictionary<int, SessionKeyContext> _sessionKeys = new Dictionary<int, SessionKeyContext>();
        private readonly PlatformEncryptOnCertificateFactory _platformFactory = new PlatformEncryptOnCertificateFactory();
        private readonly IPlatformEncryptOnCertificate _platformImplementator;
        public readonly Imports.Imports import = new Imports.Imports();
        private readonly Random _r = new Random();

        /// <summary>
        /// The name passed to CryptAcquireContext is UNIQUE_CONTAINER when it is set, otherwise
        /// Container. A null Container requests a verify-only context; otherwise the silent flag is
        /// used. The session key, certificate and public key contexts all share _handler, so they
        /// are created only after the acquire call.
        /// </summary>
        public ContainerContext(ICspProvider provider)
        {
            _platformImplementator = _platformFactory.Get();
            _handler = IntPtr.Zero;
            import.CryptAcquireContext(ref _handler, 
                    String.IsNullOrEmpty(provider.UNIQUE_CONTAINER) ? provider.Container : provider.UNIQUE_CONTAINER,
                    provider.Provider, 
                    provider.ProviderNumber,
                    (uint)(provider.Container == null ? 
                            (CryptAcquireContext.CRYPT_VERIFYCONTEXT) :
                            ( CryptAcquireContext.CRYPT_SILENT))); // всегда используем тихий режим при работе с токеном
            _defaultsessionKeyContext = new SessionKeyContext(_handler);
            _certificateContext = new CertificateContext(_handler);
            _publicKeyContext = new PublicKeyContext(_handler);
        }

        /// <summary>
        /// Returns the native SetPin result. On success the public key context is rebuilt from the
        /// same provider handle; on failure the old one is kept.
        /// </summary>
        public bool SetPin(string pin)
        {
            var result = import.SetPin(_handler, pin, 0);
            if (result)
            {
                _publicKeyContext?.Dispose();
                _publicKeyContext = new PublicKeyContext(_handler);
            }
            return result;
        }

        /// <summary>
        /// The session key always receives a copy of data made by ToArray, never the caller's own
        /// array.
        /// </summary>
        public byte[] Encrypt(byte[] data, int? keyId = null, Action<int> progress = null)
        {
            if (keyId == null)
            {
                return _defaultsessionKeyContext.Encrypt(data.ToArray(), progress);
            }
            if (!_sessionKeys.ContainsKey(keyId.Value))
            {
                throw new SessionKeyException("Симметричный ключ не найден");
            }
            return _sessionKeys[keyId.Value].Encrypt(data.ToArray(), progress);
        }

        public byte[] Decrypt(byte[] data, int? keyId = null, Action<int> progress = null)
        {
            if (keyId == null)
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
        /// This overload also passes an expected hash to the session key. Key selection follows the
        /// same rules as the other overloads.
        /// </summary>
        public byte[] Decrypt(byte[] data, byte[] originalHash, int? keyId = null, Action<int> progress = null)
        {
            if (keyId == null)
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
        /// Both EncryptMessage overloads and DecryptMessage delegate to the platform implementation
        /// chosen by the factory in the constructor, passing the provider handle.
        /// </summary>
        public byte[] EncryptMessage(byte[] data, X509Certificate2 x509Certificate2)
        {
            return _platformImplementator.EncryptMessage(_handler, data, x509Certificate2);
        }

        /// <summary>
        /// Returns the platform result. When it is false, data is left untouched.
        /// </summary>
        public bool EncryptMessage(MemoryStream data, IEnumerable<X509Certificate2> x509Certificate2)
        {
            using (var memoryStream = new MemoryStream())
            {
                var result = _platformImplementator.EncryptMessage(_handler, x509Certificate2, data, memoryStream);
                if (result)
                {
                    // The encrypted message replaces the contents of data, so the caller receives it.
                    data.SetLength(0);
                    memoryStream.WriteTo(data);
                    data.Position = 0;
                }
                return result;
            }
        }

        public byte[] DecryptMessage(byte[] data)
        {
            return _platformImplementator.DecryptMessage(_handler, data, ref hStoreHandle);
        }

        /// <summary>
        /// Discards the current default session key and builds a new one from the password. The
        /// returned bool is the new context's result.
        /// </summary>
        public bool SetPassword(byte[] password)
        {
            _defaultsessionKeyContext?.Dispose();
            _defaultsessionKeyContext = new SessionKeyContext(_handler);
            return _defaultsessionKeyContext.SetPassword(password);
        }

        /// <summary>
        /// The recipient's public key is taken from its certificate and combined with this
        /// container's key into an agreement key. The chosen session key (the default one when
        /// keyId is null) is wrapped with that agreement key. This container's own public key blob
        /// is included, and ImportSessionKey uses that blob to build the same agreement key.
        /// </summary>
        public ExportedKey ExportSessionKey(X509Certificate2 certificate, int? keyId = null)
        {
            var publicKeyBlob = _certificateContext.GetPublicKeyBlob(certificate.RawData);
            using (var agreementKeyContext = new AgreeKeyContext(_handler, _publicKeyContext.Handler, publicKeyBlob))
            {
                if (keyId == null)
                {
                    return _defaultsessionKeyContext.ExportSessionKey(agreementKeyContext._handler, certificate, _publicKeyContext.GetPublicKey());
                }
                if (!_sessionKeys.ContainsKey(keyId.Value))
                {
                    throw new SessionKeyException("Симметричный ключ не найден");
                }
                return _sessionKeys[keyId.Value].ExportSessionKey(agreementKeyContext._handler, certificate, _publicKeyContext.GetPublicKey());
            }
        }

        /// <summary>
        /// Mirrors ExportSessionKey. The sender's public key from the ExportedKey plus this
        /// container's key give the agreement key that unwraps the session key, which is then
        /// stored under SystemIdentity.
        /// </summary>
        public void ImportSessionKey(ExportedKey exportedKey)
        {
            using (var agree = new AgreeKeyContext(_handler, _publicKeyContext.Handler, exportedKey.PublicKey))
            {
                var sKeyCtx = new SessionKeyContext(_handler, exportedKey, agree._handler);
                _sessionKeys[exportedKey.SystemIdentity] = sKeyCtx;

            }
        }

        public int CreateSessionKey()
        {
            var id = getFreeNumber();
            var sKeyCtx = new SessionKeyContext(_handler);
            _sessionKeys[id] = sKeyCtx;
            return id;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id, because the indexer is used before
        /// Remove.
        /// </summary>
        public void DeleteSessionKey(int key)
        {
            _sessionKeys[key].Dispose();
            _sessionKeys.Remove(key);
        }

        /// <summary>
        /// Draws random ids until one is unused. Random.Next excludes its upper bound, so
        /// Int32.MaxValue is never returned.
        /// </summary>
        private int getFreeNumber()
        {
            int retval;
            do
            {
                retval = _r.Next(Int32.MinValue, Int32.MaxValue);
            } while (_sessionKeys.ContainsKey(retval));
            return retval;
        }

        
        public X509Certificate2 GetPublicKey()
        {
            return _publicKeyContext?.GetX509Certificate();
        }
        #region IDisposable Support
        private bool _disposed = false;

        /// <summary>
        /// Releases in order: the store, then the session keys in the table, then the key handles,
        /// and the provider context last, since the keys were created from it. Exceptions while
        /// releasing the handles are swallowed, so the handle is still cleared and the object is
        /// marked disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            if (hStoreHandle != IntPtr.Zero)
            {
                import.CertCloseStore(hStoreHandle, CertCloseStore.CERT_CLOSE_STORE_CHECK_FLAG);
            }
            foreach (var key in _sessionKeys)
            {
                key.Value.Dispose();
            }
            // The braces after this check form an ordinary block that runs only when _handler is
            // non-zero.
            if (_handler == IntPtr.Zero) return;
            {
                try
                {
                    _publicKeyContext?.Dispose();
                    _defaultsessionKeyContext.Dispose();
                    import.CryptReleaseContext(_handler, 0);
                }
                catch (Exception)
                {
                }
                _handler = IntPtr.Zero;
                _disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
