/*
 * Implements GOST encryption on top of a single loaded ContainerContext, which LoadContainer
 * replaces or clears. Encrypt and Decrypt work with one session key and prefix plain data with an
 * MD5 hash and, optionally, a random salt. EncryptMessage and DecryptMessage build an envelope:
 * the data is encrypted once with a fresh session key, and that key is exported separately for
 * each recipient certificate. Most methods reach _container through null-conditional calls and
 * return null or do nothing before a container is loaded, while EncryptMessage and DecryptMessage
 * dereference it directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Gost.Scope;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Converters;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.Extension;

namespace Evvetia.Crypto.Gost
{
    internal partial class GostCryptoCore : IDisposable
    {
        /// <summary>
        /// Salt size in bytes. When Encrypt is called with salt, 1024 * 1024 = 1,048,576 random
        /// bytes are prepended, and DecryptWithSalt skips exactly this many.
        /// </summary>
        private int _saltLength = 1024 * 1024;
        private ContainerContext _container;

        public bool IsContainerLoaded => _container != null;

        /// <summary>
        /// The provider passed to the last LoadContainer call, or null after loading null or
        /// disposing.
        /// </summary>
        public ICspProvider GetContainer { get; private set; }

        public IEnumerable<ICspProvider> GetContainerNames()
        {
            var cryptoContaner = new CryptoHelper();
            return cryptoContaner.GetContainerNames();
        }

        /// <summary>
        /// Loading null releases the current context and reports success. Otherwise a new
        /// ContainerContext is opened. A null password skips the PIN step and returns true;
        /// otherwise the result of SetPin is returned.
        /// </summary>
        public bool LoadContainer(ICspProvider container, string password = null)
        {
            if (container == null)
            {
                GetContainer = null;
                _container?.Dispose();
                _container = null;
                return true;
            }
            _container = new ContainerContext(container);
            GetContainer = container;
            return password == null || _container.SetPin(password);
        }

        /// <summary>
        /// Opens a temporary context for the given provider only to read its certificate, so the
        /// loaded container is left untouched. The temporary context is disposed before returning.
        /// </summary>
        public X509Certificate2 GetCertificate(ICspProvider container, string password = null)
        {
            if (container == null)
            {
                return null;
            }
            using (var ctx = new ContainerContext(container))
            {
                return ctx.GetPublicKey();
            }
        }

        /// <summary>
        /// Before encryption the layout is a 16-byte MD5 of the data followed by the data itself.
        /// For example, 10 bytes with salt become 1,048,586 bytes, which are written as 16 +
        /// 1,048,586 = 1,048,602 bytes and then encrypted with the default session key or the one
        /// given by keyId.
        /// </summary>
        public byte[] Encrypt(byte[] data, bool salt, int? keyId = null, Action<int> progress = null)
        {
            if (salt)
            {
                var saltData = new byte[_saltLength];
                RandomNumberGenerator.Create().GetBytes(saltData);
                var adddata = new byte[saltData.Length + data.Length];
                Buffer.BlockCopy(saltData, 0, adddata, 0, saltData.Length);
                Buffer.BlockCopy(data, 0, adddata, saltData.Length, data.Length);
                data = adddata;
            }
            using (var ms = new MemoryStream())
            {
                using (var br = new BinaryWriter(ms))
                {
                    br.Write(data.GetMd5HashByte());
                    br.Write(data);
                    br.Flush();
                    // Returns null when no container is loaded.
                    return _container?.Encrypt(ms.ToArray(), keyId, progress);
                }
            }
        }

        /// <summary>
        /// Drops the 16-byte hash prefix written by Encrypt without checking it. Any salt stays in
        /// the result.
        /// </summary>
        public byte[] Decrypt(byte[] data, int? keyId = null)
        {
            using (var ms = new MemoryStream(_container?.Decrypt(data, keyId)))
            {
                ms.Position = 16;
                using (var br = new BinaryReader(ms))
                {
                    ms.Position = 16;
                    return br.ReadBytes((int)ms.Length - 16);
                }
            }
        }

        public byte[] DecryptWithSalt(byte[] data, bool checkDecrypt, int? keyId = null)
        {
            using (var ms = new MemoryStream(_container?.Decrypt(data, keyId)))
            {
                using (var br = new BinaryReader(ms))
                {
                    // The stored hash covers both the salt and the data, so the check has to run
                    // before the salt is stripped.
                    var dataHash = br.ReadBytes(16);
                    var originalData = br.ReadBytes((int)ms.Length - 16);
                    var myhash = originalData.GetMd5HashByte();
                    if (!myhash.SequenceEqual(dataHash))
                    {
                        throw new CryptoServiceException("Ошибка при проверке хеш-кода КИМ");
                    }
                    // Strips the fixed-size salt, which assumes the data was encrypted with salt
                    // set to true.
                    return originalData.Skip(_saltLength).ToArray();
                }
            }
        }

        public ExportedKey ExportSessionKey(X509Certificate2 certificate, int? keyId = null)
        {
            return _container?.ExportSessionKey(certificate, keyId);
        }

        public void ImportSessionKey(ExportedKey exportedKey)
        {
            _container?.ImportSessionKey(exportedKey);
        }

        /// <summary>
        /// Throws for a null or empty recipient list. Progress starts at 0 of a total equal to the
        /// data length times the recipient count.
        /// </summary>
        public byte[] EncryptMessage(byte[] data, IEnumerable<X509Certificate2> certificate, CryptoProgressDelegate progress = null)
        {
            if (certificate == null || certificate.Count() == 0)
            {
                throw new CryptoServiceException("Необходимо передать сертификаты получателей");
            }
            var total = data.Length * certificate.Count();
            progress?.Invoke(0, total);
            var emd = new EncryptedMessageData();
            var ep = new List<ExportedKey>();
            // A temporary session key is registered under a random id and deleted after export. If
            // encryption or an export throws, the key stays registered until the container is
            // disposed.
            var id = _container.CreateSessionKey();
            var readed = 0;
            var encData = _container.Encrypt(data, id, r =>
            {
                readed += r;
                progress?.Invoke(readed, total);
            });
            emd.Data = encData;
            // Each recipient gets its own exported copy of the same session key, agreed against
            // that recipient's certificate.
            foreach (var cert in certificate)
            {
                var key = _container.ExportSessionKey(cert, id);
                ep.Add(key);
            }
            emd.ExpordetKey = ep.ToArray();
            _container.DeleteSessionKey(id);

            return emd.ToBytes();
        }

        /// <summary>
        /// Finds the exported key whose serial number and thumbprint match the loaded container's
        /// certificate, imports it, decrypts the data with it, and removes it again. Any failure
        /// while processing the matching entry is wrapped in CryptoServiceException. If no entry
        /// matches, CryptoServiceRecieverNotFoundException is thrown.
        /// </summary>
        public byte[] DecryptMessage(byte[] data, CryptoProgressDelegate progress = null)
        {
            var emd = data.ToObject();
            var selfCert = _container.GetPublicKey();
            foreach (var exportData in emd.ExpordetKey)
            {
                try
                {
                    if (exportData.SerialNumber == selfCert.SerialNumber && exportData.ThrumbPrint == selfCert.Thumbprint)
                    {
                        var total = emd.Data.Length;
                        progress?.Invoke(0, total);
                        // ImportSessionKey stores the key under exportData.SystemIdentity, which
                        // is why that same id is used to decrypt and then delete it.
                        _container.ImportSessionKey(exportData);
                        var readed = 0;
                        var result = _container.Decrypt(emd.Data, exportData.SystemIdentity, r =>
                        {
                            readed += r;
                            progress?.Invoke(readed, total);
                        });
                        _container.DeleteSessionKey(exportData.SystemIdentity);
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    throw new CryptoServiceException(ex.Message, ex);
                }
            }
            throw new CryptoServiceRecieverNotFoundException("Получатель сообщения не найден");
        }

        public void SetPassword(byte[] password)
        {
            _container?.SetPassword(password);
        }

        public void SetPassword(string password)
        {
            // Strings are converted to UTF-8 bytes before they reach the container.
            SetPassword(Encoding.UTF8.GetBytes(password));
        }

        public X509Certificate2 GetCertificate()
        {
            return _container?.GetPublicKey();
        }

        #region IDisposable Support

        /// <summary>
        /// Drops the provider reference and disposes the loaded context. Nothing is released when
        /// disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GetContainer = null;
                _container?.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
