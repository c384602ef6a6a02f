/*
 * Holds one symmetric GOST 28147 key handle and its initialization vector, and uses them to
 * encrypt and decrypt byte arrays under a provider context. The key is generated fresh by the
 * one-argument constructor, imported from a blob wrapped by an agreement key, or derived from a
 * password by SetPassword. ExportSessionKey wraps the key with an agreement key in the form the
 * import path accepts. Encrypt and Decrypt work on a duplicate of the key with the stored vector
 * set, so every call starts from the same state. Dispose destroys the key.
 */
using System;
using System.IO;
using System.Linq;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.Extension;

namespace Evvetia.Crypto.Gost.Scope
{
    class SessionKeyContext : IDisposable
    {
        public Imports.Imports import = new Imports.Imports();

        /// <summary>
        /// Provider context used to import, hash and derive keys; Dispose does not release it.
        /// </summary>
        private readonly IntPtr _containerContextHandle;

        /// <summary>
        /// Starts as an empty array; GenerateKey clears it to null so that GetVectorKey asks the
        /// provider for the real vector instead of returning the cached empty one.
        /// </summary>
        private byte[] VectorKey { get; set; } = new byte[0]; /// Синхропосылка

        private bool _disposed = false;
        /// <summary>
        /// The working key; Encrypt and Decrypt only duplicate it, so its own cipher state never
        /// advances.
        /// </summary>
        private IntPtr _handler = IntPtr.Zero;     /// Хэндл сессионного ключа

        public SessionKeyContext(IntPtr hProv)
        {
            _containerContextHandle = hProv;
            GenerateKey(hProv);
        }

        public SessionKeyContext(IntPtr hProv, ExportedKey sessionKey, IntPtr agreeKey)
        {
            _containerContextHandle = hProv;
            RestorySessionKey(sessionKey, agreeKey);
        }

        public void RestorySessionKey(ExportedKey sessionKey, IntPtr localAgreeKey)
        {
            // The agreement key's algorithm is switched to the export algorithm before
            // CryptImportKey unwraps the blob with it; this changes the handle the caller passed
            // in. The stored vector is then set on the imported key as well.
            VectorKey = sessionKey.Vector;
            if (!import.CryptSetKeyParam(localAgreeKey,
                7, // KP_ALGID
                BitConverter
                    .GetBytes(26143), // CALG_PRO_EXPORT
                0))
            {
                throw new SessionKeyException("Ошибка восстановления симметричного ключа");
            }

            if (!import.CryptImportKey(_containerContextHandle,
                sessionKey.SessionKey,
                (uint)sessionKey.SessionKey.Length,
                localAgreeKey,
                0,
                ref _handler))
            {
                throw new SessionKeyException("Ошибка восстановления симметричного ключа");
            }

            if (!import.CryptSetKeyParam(_handler,
                CryptConst.CryptConst.KP_IV,
                sessionKey.Vector,
                0))
            {
                throw new SessionKeyException("Ошибка восстановления симметричного ключа");
            }
        }

        /// <summary>
        /// Bundles the key blob wrapped by localAgreeKey, the current vector, the sender bytes as
        /// PublicKey, and the receiver certificate's serial number and thumbprint. The vector
        /// travels with the blob because RestorySessionKey sets it on the imported key.
        /// </summary>
        public ExportedKey ExportSessionKey(IntPtr localAgreeKey, System.Security.Cryptography.X509Certificates.X509Certificate2 reciever, byte[] sender)
        {
            return new ExportedKey()
            {
                SessionKey = GetSessionKey(localAgreeKey),
                Vector = GetVectorKey(),
                PublicKey = sender,
                SerialNumber = reciever.SerialNumber,
                ThrumbPrint = reciever.Thumbprint
            };
        }

        private byte[] GetSessionKey(IntPtr localAgreeKey)
        {
            // Two-call export: the first call with a null buffer only sets exportedKeyLength, and
            // the second fills an array of that length with the SIMPLEBLOB.
            uint exportedKeyLength = 0;
            if (!import.CryptExportKey(
                _handler,
                localAgreeKey,
                CryptConst.CryptConst.SIMPLEBLOB,
                0,
                null,
                ref exportedKeyLength))
            {
                throw new SessionKeyException("Ошибка экспорта на ключе согласования. Метод GetSessionKey");
            }

            var exportedSessionKey = new byte[exportedKeyLength]; // Вектор для хранения ключа

            if (!import.CryptExportKey(
                _handler,
                localAgreeKey,
                CryptConst.CryptConst.SIMPLEBLOB,
                0,
                exportedSessionKey,
                ref exportedKeyLength))
            {
                throw new SessionKeyException("Ошибка экспорта на ключе согласования. Метод GetSessionKey");
            }

            return exportedSessionKey;
        }


        /// Создаем новый ключ
        private void GenerateKey(IntPtr hProv)
        {
            // Clearing VectorKey makes the GetVectorKey call at the end read the vector the
            // provider chose for the new key.
            VectorKey = null;
            _handler = IntPtr.Zero;

            // CRYPT_EXPORTABLE is needed so that GetSessionKey can later export this key.
            if (!import.CryptGenKey(
                hProv,
                CryptConst.CryptConst.CALG_G28147, // Указывается тип будущего ключа
                CryptConst.CryptConst.CRYPT_EXPORTABLE,
                ref _handler))
            {
                throw new SessionKeyException("Ошибка создания ключа");
            }
            VectorKey = GetVectorKey();
        }

        /// Функция получения синхропосылки из сессионного контекста
        /// <returns>Синхропосылка или нулевой вектор синхропосылки</returns>
        private byte[] GetVectorKey()
        {
            // A cached value is returned whenever it is non-null, including the empty array the
            // field starts with; only null triggers the two-call KP_IV query below.
            if (VectorKey != null) return VectorKey;

            uint lenght = 0;

            if (!import.CryptGetKeyParam(_handler,
                CryptConst.CryptConst.KP_IV,
                null,
                ref lenght,
                0))
            {
                throw new SessionKeyException("Ошибка создания симметричного ключа. метод GetVectorKey");
            }

            var vector = new byte[lenght];

            if (!import.CryptGetKeyParam(_handler,
                CryptConst.CryptConst.KP_IV,
                vector,
                ref lenght,
                0))
            {
                throw new SessionKeyException("Ошибка создания симметричного ключа. метод GetVectorKey");
            }

            return vector;
        }

        /// <summary>
        /// Replaces _handler with a key derived from the password hash. Equal password bytes under
        /// the same provider give the same key, and the vector is fixed, so the result is
        /// reproducible. Returns true on success; every failure throws instead.
        /// </summary>
        public bool SetPassword(byte[] password)
        {
            var handleHash = IntPtr.Zero;

            // Создаем хэш-объект на основе пароля
            if (!import.CryptCreateHash(
                _containerContextHandle,
                32798, // CALG_GR3411
                IntPtr.Zero,
                0, ref handleHash))
            {
                throw new SessionKeyException("Ошибка создания ключа по паролю");
            }

            // Добавляем пароль
            if (!import.CryptHashData(
                handleHash,
                password,
                (uint)password.Length,
                0))
            {
                throw new SessionKeyException("Ошибка создания ключа по паролю");
            }

            // Создаем ключ согласования
            if (!import.CryptDeriveKey(
                _containerContextHandle,
                CryptConst.CryptConst.CALG_G28147,
                handleHash,
                CryptConst.CryptConst.CRYPT_EXPORTABLE,
                ref _handler))
            {
                throw new SessionKeyException("Ошибка создания ключа по паролю");
            }

            // Создаем нулевой вектор синхропосылки
            VectorKey = new byte[8];
            if (!import.CryptSetKeyParam(_handler,
                CryptConst.CryptConst.KP_IV,
                VectorKey,
                0))
            {
                throw new SessionKeyException("Ошибка создания ключа по паролю");
            }

            return true;
        }

        public byte[] Encrypt(byte[] data, Action<int> onProcess = null)
        {
            /// Хэндл ключа
            var handleSessionKey = IntPtr.Zero;
            // Working on a duplicate leaves _handler's cipher state untouched, so every call
            // restarts from VectorKey; the duplicate is destroyed after the loop.
            if (!import.CryptDuplicateKey(_handler, IntPtr.Zero, 0, ref handleSessionKey))
            {
                throw new SessionKeyException("Ошибка при шифровании. метод Encrypt");
            }

            /// Выставление параметров шифрования
            if (!import.CryptSetKeyParam(
                    handleSessionKey, CryptConst.CryptConst.KP_IV, // Установка синхропосылки
                    VectorKey, 0))
            {
                throw new SessionKeyException("Ошибка при шифровании. метод Encrypt");
            }

            // Data is processed in 4 MiB blocks: 10 MiB of input gives blocks of 4194304, 4194304
            // and 2097152 bytes, and then a length of 0 ends the loop. Empty input ends the loop
            // at once and returns an empty array.
            int bufferSize = 1024 * 1024 * 4;

            int offset = 0;
            using (var result = new MemoryStream())
            using (var writer = new BinaryWriter(result))
            {
                while (true)
                {
                    var length = Math.Min(bufferSize, data.Length - offset);
                    var block = data.Skip(offset).Take(length).ToArray();

                    if (length == 0)
                    {
                        break;
                    }

                    var chunk = block.Length;
                    // onProcess receives each block's byte count before that block is encrypted.
                    onProcess?.Invoke(chunk);
                    uint size = (uint)chunk;

                    // Each block is encrypted in place with Final false, and the whole block is
                    // written afterwards, so the output is as long as the input.
                    if (!import.CryptEncrypt(
                        handleSessionKey, // Хэндл ключа с параметрами
                        IntPtr.Zero,      // hHash     - хеширование 
                        false,            // Final     - индикатор окончания
                        0,         // dwFlags   - дополнительные параметры
                        block,          // pbData    - данные на вход
                        ref size,           // pdwDataLen- длина шифруемых данных
                        (uint)chunk))            // dwBufLen  - размер буфера для шифрования
                    {
                        throw new SessionKeyException("Ошибка при шифровании. метод Encrypt");
                    }

                    writer.Write(block); // Данные к отправке

                    offset += length;
                }

                import.CryptDestroyKey(handleSessionKey);

                return result.ToArray();
            }
        }

        /// <summary>
        /// Any exception from decryption is replaced by a key-mismatch error. The plaintext is then
        /// checked by comparing the bytes from GetMd5HashByte with hash, so output that decrypted
        /// without error but does not match is still rejected.
        /// </summary>
        public byte[] Decrypt(byte[] file, byte[] hash, Action<int> progress = null)
        {
            byte[] data = null;
            try
            {
                data = Decrypt(file, progress);
            }
            catch (Exception)
            {
                throw new CryptoServiceException("Ключ не подходит к КИМ");
            }
            if (!data.GetMd5HashByte().SequenceEqual(hash))
            {
                throw new CryptoServiceException("Ошибка при проверке хеш-кода КИМ");
            }

            return data;
        }

        public byte[] Decrypt(byte[] data, Action<int> progress = null)
        {
            // Empty input returns before any key is duplicated.
            if (data.Length == 0)
            {
                return new byte[0];
            }

            var handleSessionKey = IntPtr.Zero;
            // Mirrors Encrypt: a duplicate key with VectorKey set, and 4 MiB blocks decrypted in
            // place with Final false, so the output is as long as the input.
            if (!import.CryptDuplicateKey(_handler, IntPtr.Zero,
                0, ref handleSessionKey))
            {
                throw new SessionKeyException("Ошибка при шифровании. метод Decrypt");
            }

            if (!import.CryptSetKeyParam(handleSessionKey,
                CryptConst.CryptConst.KP_IV,
                VectorKey, 0))
            {
                throw new SessionKeyException("Ошибка при шифровании. метод Decrypt");
            }

            int bufferSize = 1024 * 1024 * 4;

            int offset = 0;
            using (var result = new MemoryStream())
            using (var writer = new BinaryWriter(result))
            {
                while (true)
                {
                    var length = Math.Min(bufferSize, data.Length - offset);
                    var block = data.Skip(offset).Take(length).ToArray();

                    if (length == 0)
                    {
                        break;
                    }

                    var chunk = block.Length;
                    progress?.Invoke(chunk);
                    uint size = (uint)chunk;

                    if (!import.CryptDecrypt(handleSessionKey, IntPtr.Zero,
                        false, 0, block,
                        ref size))
                    {
                        throw new SessionKeyException("Ошибка при шифровании. метод Decrypt");
                    }

                    writer.Write(block); // Данные к отправке

                    offset += length;
                }

                import.CryptDestroyKey(handleSessionKey);

                return result.ToArray();
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            // A context with no key returns without marking itself disposed. Otherwise the key is
            // destroyed once, errors from that are ignored, and the handle is cleared so a
            // repeated call does nothing.
            if (_handler == IntPtr.Zero)
                return;

            try
            {
                import.CryptDestroyKey(_handler);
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
