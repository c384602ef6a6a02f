/*
 * A public facade that forwards every call to one GostCryptoCore instance created in the
 * constructor, which keeps the core internal. It therefore follows the core's state rules: a
 * container must be loaded with LoadContainer before the encryption, message and session-key calls
 * have anything to work with. Disposing this object disposes the core together with its container.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.Gost
{
    /// <summary>
    /// Представляет собой криптографический сервис на базе сертификатов СКЗИ "ГОСТ" с использованием сервиса контейнеров Microsoft.
    /// </summary>
    public class GostCryptoService : ICryptoService, IDisposable
    {
        /// <summary>
        /// Owned by this instance and disposed with it.
        /// </summary>
        private GostCryptoCore _cryptoCore;
        /// <summary>
        /// Конструктор класса <see cref="GostCryptoService"/>.
        /// </summary>
        public GostCryptoService()
        {
            _cryptoCore = new GostCryptoCore();
        }

        public ICspProvider Convert<T>(object item) where T : ICspProvider
        {
            // Passes the conversion through to the core unchanged.
            return _cryptoCore.Convert<T>(item);
        }

        /// <inheritdoc />
        public bool IsContainerLoaded => _cryptoCore.IsContainerLoaded;

        /// <inheritdoc />
        public ICspProvider GetContainer => _cryptoCore.GetContainer;

        /// <inheritdoc />
        public IEnumerable<ICspProvider> GetContainerNames()
        {
            return _cryptoCore.GetContainerNames();
        }

        /// <inheritdoc />
        public bool LoadContainer(ICspProvider container, string password = null)
        {
            // Loading null clears the current container. A false result means the password was
            // rejected.
            return _cryptoCore.LoadContainer(container, password);
        }

        /// <inheritdoc />
        public X509Certificate2 GetCertificate(ICspProvider container, string password = null)
        {
            // Reads the certificate of any provider without changing the loaded container.
            return _cryptoCore.GetCertificate(container, password);
        }

        /// <inheritdoc />
        public byte[] Encrypt(byte[] data, bool salt, int? keyId = null, Action<int> progress = null)
        {
            // The core prefixes an MD5 hash and, when salt is true, 1,048,576 random bytes. The
            // result is null if no container is loaded.
            return _cryptoCore.Encrypt(data, salt, keyId, progress);
        }

        /// <inheritdoc />
        public byte[] Decrypt(byte[] data, int? keyId = null)
        {
            return _cryptoCore.Decrypt(data, keyId);
        }

        /// <inheritdoc />
        public byte[] DecryptWithSalt(byte[] data, bool checkDecrypt, int? keyId = null)
        {
            // Pairs with Encrypt called with salt set to true: the hash is verified and the salt
            // is removed.
            return _cryptoCore.DecryptWithSalt(data, checkDecrypt, keyId);
        }

        /// <inheritdoc />
        public ExportedKey ExportSessionKey(X509Certificate2 certificate, int? keyId = null)
        {
            return _cryptoCore.ExportSessionKey(certificate, keyId);
        }

        /// <inheritdoc />
        public void ImportSessionKey(ExportedKey exportedKey)
        {
            _cryptoCore.ImportSessionKey(exportedKey);
        }

        /// <inheritdoc />
        public byte[] EncryptMessage(byte[] data, IEnumerable<X509Certificate2> certificate, CryptoProgressDelegate progress = null)
        {
            // Produces a serialized envelope holding the data encrypted once, plus one exported
            // session key per recipient certificate.
            return _cryptoCore.EncryptMessage(data, certificate, progress);
        }

        /// <inheritdoc />
        public byte[] DecryptMessage(byte[] data, CryptoProgressDelegate progress = null)
        {
            // Succeeds only if the loaded container's certificate is among the envelope's
            // recipients.
            return _cryptoCore.DecryptMessage(data, progress);
        }

        public void SetPassword(byte[] password)
        {
            _cryptoCore.SetPassword(password);
        }

        public void SetPassword(string password)
        {
            // Uses the same UTF-8 conversion as the core's string overload, routed through the
            // byte overload.
            SetPassword(System.Text.Encoding.UTF8.GetBytes(password));
        }

        public X509Certificate2 GetCertificate()
        {
            return _cryptoCore.GetCertificate();
        }
        #region IDisposable Support

        /// <summary>
        /// The core is disposed whether or not disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _cryptoCore?.Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
