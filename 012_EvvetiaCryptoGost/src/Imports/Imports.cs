using System;
using System.Runtime.InteropServices;
using System.Text;
using Evvetia.Crypto.Gost.CryptConst;
using CertCloseStoreFlag = Evvetia.Crypto.Gost.CryptConst.CertCloseStore;

namespace Evvetia.Crypto.Gost.Imports
{
    /// <summary>
    /// Обертка над функциями CSP.
    /// </summary>
    internal class Imports
    {
        /// <summary>
        /// Evaluated once when the type is initialised. Every wrapper below branches on it, and any
        /// platform that is not Linux, including macOS, goes to Win32Imports.
        /// </summary>
        private static bool isLinux = RuntimeInformation.IsOSPlatform(OSPlatform.Linux);

        /// <summary>
        /// Метод перечисления криптопровайдеров в системе.
        /// </summary>
        /// <param name="dwIndex">Индекс в просчете.</param>
        /// <param name="dwFlags">Флаг. Не используется.</param>
        /// <param name="pdwProvType">Тип криптопровайдера.</param>
        /// <param name="pszProvName">Имя криптопровайдера.</param>
        /// <param name="pcbProvName">Размер имени.</param>
        /// <returns>true/false.</returns>
        public bool CryptEnumProviders(
            uint dwIndex,
            uint dwFlags,
            ref uint pdwProvType,
            StringBuilder pszProvName,
            ref uint pcbProvName)
        {
            // The reserved argument is always IntPtr.Zero. pcbProvName is in/out: on entry it
            // gives the room in pszProvName, and on return the length written or needed. The
            // builder's capacity must therefore be at least the value passed in.
            return !isLinux
                ? Win32Imports.CryptEnumProviders(
                    dwIndex,
                    IntPtr.Zero,
                    dwFlags,
                    ref pdwProvType,
                    pszProvName,
                    ref pcbProvName)
                : LinuxImports.ApiCryptEnumProviders(
                    dwIndex,
                    IntPtr.Zero,
                    dwFlags,
                    ref pdwProvType,
                    pszProvName,
                    ref pcbProvName);
        }

        /// <summary>
        /// Метод получения дескриптора CSP.
        /// </summary>
        /// <param name="handle">Хэндл на контейнер (если мы его не знаем, то 0).</param>
        /// <param name="containerName">Имя контейнера (если мы не знаем, которового CSP имя, то имя).</param>
        /// <param name="providerName">Имя провайдера.</param>
        /// <param name="dwProvType">Тип CryptoProvider.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool CryptAcquireContext(
            ref IntPtr handle,
            string containerName,
            string providerName,
            int dwProvType,
            uint dwFlags)
        {
            // The provider handle written to handle is owned by the caller and must be passed to
            // CryptReleaseContext exactly once.
            return !isLinux
                ? Win32Imports.CryptAcquireContext(
                    ref handle,
                    containerName,
                    providerName,
                    dwProvType,
                    dwFlags)
                : LinuxImports.ApiCryptAcquireContext(
                    ref handle,
                    containerName,
                    providerName,
                    dwProvType,
                    dwFlags);
        }

        /// <summary>
        /// Метод освобождает дескриптор CSP.
        /// </summary>
        /// <param name="handle">Дескриптор CSP.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool CryptReleaseContext(IntPtr handle, uint dwFlags)
        {
            // Key and hash handles created through this context depend on it, so they should be
            // destroyed before it is released.
            return !isLinux
                ? Win32Imports.CryptReleaseContext(handle, dwFlags)
                : LinuxImports.ApiCryptReleaseContext(handle, dwFlags);
        }

        /// <summary>
        /// Метод получения параметров CSP.
        /// </summary>
        /// <param name="hProv">Дескриптор CSP.</param>
        /// <param name="dwParam">Код возвращаемого параметра.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="dwDataLen">Размер данных.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool CryptGetProvParam(
            IntPtr hProv,
            uint dwParam,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder pbData,
            ref uint dwDataLen,
            uint dwFlags)
        {
            // pbData is marshalled as an ANSI string buffer, so this overload suits only
            // parameters returned as text. dwDataLen is in/out, and the builder's capacity must
            // cover the value passed in.
            return !isLinux
                ? Win32Imports.CryptGetProvParam(hProv, dwParam, pbData, ref dwDataLen, dwFlags)
                : LinuxImports.ApiCryptGetProvParam(hProv, dwParam, pbData, ref dwDataLen, dwFlags);
        }

        /// <summary>
        /// Метод получает описатель ключа.
        /// </summary>
        /// <param name="handle">Описатель CSP.</param>
        /// <param name="dwKeySpec">Спецификация ключа.</param>
        /// <param name="phUserKey">Описатель ключа.</param>
        /// <returns>true/false.</returns>
        public bool CryptGetUserKey(IntPtr handle, uint dwKeySpec, ref IntPtr phUserKey)
        {
            // The returned key handle belongs to the caller and is released with CryptDestroyKey.
            return !isLinux
                ? Win32Imports.CryptGetUserKey(handle, dwKeySpec, ref phUserKey)
                : LinuxImports.ApiCryptGetUserKey(handle, dwKeySpec, ref phUserKey);
        }

        /// <summary>
        /// Метод получения параметра ключа.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="dwParam">Параметр ключа.</param>
        /// <param name="pbData">Данные параметра.</param>
        /// <param name="pdwDataLen">Размер данных параметра.</param>
        /// <param name="dwFlags">Флаги, определяющие экспорт.</param>
        /// <returns>true/false.</returns>
        public bool CryptGetKeyParam(
            IntPtr hKey,
            uint dwParam,
            byte[] pbData,
            ref uint pdwDataLen,
            uint dwFlags)
        {
            // pdwDataLen is in/out: the size of pbData going in, and the number of bytes written
            // or required coming out.
            return !isLinux
                ? Win32Imports.CryptGetKeyParam(hKey, dwParam, pbData, ref pdwDataLen, dwFlags)
                : LinuxImports.ApiCryptGetKeyParam(hKey, dwParam, pbData, ref pdwDataLen, dwFlags);
        }

        /// <summary>
        /// Метод устанавливает пин код.
        /// </summary>
        /// <param name="handle">Дескриптор CSP.</param>
        /// <param name="pin">Пин код.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool SetPin(IntPtr handle, string pin, uint dwFlags)
        {
            if (isLinux)
            {
                // Both branches use the same parameter code. On Linux the PIN is passed as a
                // string and the native side handles its encoding, and dwFlags is forwarded.
                return LinuxImports.ApiSetPin(handle, 0x00000021, pin, dwFlags);
            }

            // Encoding.ASCII turns every non-ASCII character into '?', so such a PIN reaches the
            // provider altered.
            byte[] b = Encoding.ASCII.GetBytes(pin);
            // One extra zero byte makes the buffer zero-terminated. For "1234", b has 4 bytes and
            // bb has 5, the last being 0.
            byte[] bb = new byte[b.Length + 1];
            Array.Copy(b, bb, b.Length);

            // dwFlags is not passed here; 0 is always sent on this branch.
            return Win32Imports.CryptSetProvParam(handle, 0x00000021, bb, 0);
        }

        /// <summary>
        /// Метод для экспорта ключа.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="hExpKey">Описатель ключа, которым шифруется hKey.</param>
        /// <param name="dwBlobType">Тип блоба.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="pdwDataLen">Размер буффера.</param>
        /// <returns>true/false.</returns>
        public bool CryptExportKey(
            IntPtr hKey,
            IntPtr hExpKey,
            uint dwBlobType,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen)
        {
            // pdwDataLen carries the capacity of pbData in and the blob length out. hExpKey is the
            // key protecting the exported material, or IntPtr.Zero when the blob type needs none.
            return !isLinux
                ? Win32Imports.CryptExportKey(
                    hKey,
                    hExpKey,
                    dwBlobType,
                    dwFlags,
                    pbData,
                    ref pdwDataLen)
                : LinuxImports.ApiCryptExportKey(
                    hKey,
                    hExpKey,
                    dwBlobType,
                    dwFlags,
                    pbData,
                    ref pdwDataLen);
        }

        /// <summary>
        /// Метод деструктор ключа.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <returns>true/false.</returns>
        public bool CryptDestroyKey(IntPtr hKey)
        {
            // Accepts handles from CryptGetUserKey, CryptGenKey, CryptDuplicateKey, CryptDeriveKey
            // and the import methods. Each one must be destroyed exactly once.
            return !isLinux
                ? Win32Imports.CryptDestroyKey(hKey)
                : LinuxImports.ApiCryptDestroyKey(hKey);
        }

        /// <summary>
        /// Метод генерации ключевой пары.
        /// </summary>
        /// <param name="handle">Дескриптор CSP.</param>
        /// <param name="Algid">Идентификтаор ключа .</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="phKey">Указатель на ключ.</param>
        /// <returns>true/false.</returns>
        public bool CryptGenKey(
            IntPtr handle,
            uint Algid,
            uint dwFlags,
            ref IntPtr phKey)
        {
            // phKey receives a new key handle owned by the caller.
            return !isLinux
                ? Win32Imports.CryptGenKey(handle, Algid, dwFlags, ref phKey)
                : LinuxImports.ApiCryptGenKey(handle, Algid, dwFlags, ref phKey);
        }

        /// <summary>
        /// Метод установки значения параметра ключа.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="dwParam">Параметр ключа.</param>
        /// <param name="pbData">Данные параметра.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool CryptSetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, uint dwFlags)
        {
            return !isLinux
                ? Win32Imports.CryptSetKeyParam(hKey, dwParam, pbData, dwFlags)
                : LinuxImports.ApiCryptSetKeyParam(hKey, dwParam, pbData, dwFlags);
        }

        /// <summary>
        /// Метод копирует ключ и связанные с ним параметры.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="pdwReserved">Зарезервированный параметр.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="phKey">Результирующий ключ.</param>
        /// <returns>true/false.</returns>
        public bool CryptDuplicateKey(
            IntPtr hKey,
            IntPtr pdwReserved,
            uint dwFlags,
            ref IntPtr phKey)
        {
            // The original and the duplicate are separate handles, and each must be destroyed on
            // its own.
            return !isLinux
                ? Win32Imports.CryptDuplicateKey(hKey, pdwReserved, dwFlags, ref phKey)
                : LinuxImports.ApiCryptDuplicateKey(hKey, pdwReserved, dwFlags, ref phKey);
        }

        /// <summary>
        /// Метод шифрует данные на ключе.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="hHash">Хэш.</param>
        /// <param name="Final">Окончательный блок.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="pdwDataLen">Размер данных.</param>
        /// <param name="dwBufLen">Размер буфера.</param>
        /// <returns>true/false.</returns>
        public bool CryptEncrypt(
            IntPtr hKey,
            IntPtr hHash,
            bool Final,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen,
            uint dwBufLen)
        {
            // pbData must be dwBufLen bytes long, because encryption happens in place. pdwDataLen
            // goes in as the plaintext length and comes out as the ciphertext length, which can be
            // larger when Final is true.
            return !isLinux
                ? Win32Imports.CryptEncrypt(
                    hKey,
                    hHash,
                    Final,
                    dwFlags,
                    pbData,
                    ref pdwDataLen,
                    dwBufLen)
                : LinuxImports.ApiCryptEncrypt(
                    hKey,
                    hHash,
                    Final,
                    dwFlags,
                    pbData,
                    ref pdwDataLen,
                    dwBufLen);
        }

        /// <summary>
        /// Метод для расшифровки данных на ключе.
        /// </summary>
        /// <param name="hKey">Описатель ключа.</param>
        /// <param name="hHash">Хэш.</param>
        /// <param name="Final">Окончательный блок.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="pdwDataLen">Размер данных.</param>
        /// <returns>true/false.</returns>
        public bool CryptDecrypt(
            IntPtr hKey,
            IntPtr hHash,
            bool Final,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen)
        {
            // Decryption happens in place in pbData. pdwDataLen goes in as the ciphertext length
            // and comes out as the plaintext length.
            return !isLinux 
                ? Win32Imports.CryptDecrypt(
                    hKey,
                    hHash,
                    Final,
                    dwFlags,
                    pbData,
                    ref pdwDataLen) 
                : LinuxImports.ApiCryptDecrypt(
                    hKey,
                    hHash,
                    Final,
                    dwFlags,
                    pbData,
                    ref pdwDataLen);
        }

        /// <summary>
        /// Метод, устанавливающий начало хэширования потока данных.
        /// </summary>
        /// <param name="hProv">Дескриптор CSP.</param>
        /// <param name="Algid">Алгоритм.</param>
        /// <param name="hKey">Ключ.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="phHash">Хэш.</param>
        /// <returns>true/false.</returns>
        public bool CryptCreateHash(
            IntPtr hProv,
            uint Algid,
            IntPtr hKey,
            uint dwFlags,
            ref IntPtr phHash)
        {
            // The hash handle in phHash is owned by the caller. hKey is IntPtr.Zero for unkeyed
            // algorithms.
            return !isLinux 
                ? Win32Imports.CryptCreateHash(hProv, Algid, hKey, dwFlags, ref phHash) 
                : LinuxImports.ApiCryptCreateHash(hProv, Algid, hKey, dwFlags, ref phHash);
        }

        /// <summary>
        /// Метод, устанавливающий хэширование потока данных.
        /// </summary>
        /// <param name="hHash">Хэш.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="dwDataLen">Размер данных.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <returns>true/false.</returns>
        public bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags)
        {
            // dwDataLen is the number of bytes hashed from pbData and must not exceed its length.
            // Repeated calls keep adding to the same hash.
            return !isLinux 
                ? Win32Imports.CryptHashData(hHash, pbData, dwDataLen, dwFlags) 
                : LinuxImports.ApiCryptHashData(hHash, pbData, dwDataLen, dwFlags);
        }

        /// <summary>
        /// Метод для генерации ключа сессии на основе хэша.
        /// </summary>
        /// <param name="hProv">Дескриптор CSP.</param>
        /// <param name="Algid">Идентификтаор алгоритма создания ключа .</param>
        /// <param name="hBaseData">Хэш.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="phKey">Указатель ключа.</param>
        /// <returns>true/false.</returns>
        public bool CryptDeriveKey(
            IntPtr hProv,
            uint Algid,
            IntPtr hBaseData,
            uint dwFlags,
            ref IntPtr phKey)
        {
            // hBaseData is a hash handle from CryptCreateHash that has already been fed through
            // CryptHashData. The derived key in phKey is owned by the caller.
            return !isLinux 
                ? Win32Imports.CryptDeriveKey(hProv, Algid, hBaseData, dwFlags, ref phKey) 
                : LinuxImports.ApiCryptDeriveKey(hProv, Algid, hBaseData, dwFlags, ref phKey);
        }

        /// <summary>
        /// Метод созданий сертификата .
        /// </summary>
        /// <param name="dwCertEncodingType">DER-кодированного закрытого ключа.</param>
        /// <param name="pbCertEncoded">Кодированные данные.</param>
        /// <param name="cbCertEncoded">Длина данных.</param>
        /// <returns>Структура, содержащая сертификат.</returns>
        public IntPtr CertCreateCertificateContext(uint dwCertEncodingType, byte[] pbCertEncoded, uint cbCertEncoded)
        {
            // A non-zero context is owned by the caller and must be passed to
            // CertFreeCertificateContext. A zero pointer means the encoded data was not accepted.
            return !isLinux
                    ? Win32Imports.CertCreateCertificateContext(dwCertEncodingType, pbCertEncoded, cbCertEncoded)
                    : LinuxImports.ApiCertCreateCertificateContext(
                        dwCertEncodingType,
                        pbCertEncoded,
                        cbCertEncoded);
        }

        /// <summary>
        /// Метод освобождающий сертификат.
        /// </summary>
        /// <param name="pCertContext">Указатель на освобождаемый контекст сертификата.</param>
        /// <returns>true/false.</returns>
        public bool CertFreeCertificateContext(IntPtr pCertContext)
        {
            return !isLinux
                ? Win32Imports.CertFreeCertificateContext(pCertContext)
                : LinuxImports.ApiCertFreeCertificateContext(pCertContext);
        }

        /// <summary>
        /// Метод для импорта пары Откр-Закр.
        /// </summary>
        /// <param name="hCryptProv">Дескриптор CSP.</param>
        /// <param name="dwCertEncodingType">Кодирование.</param>
        /// <param name="pInfo">Закрытый ключ.</param>
        /// <param name="aiKeyAlg">Алгоритм ключа.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="pvAuxInfo">Не используется.</param>
        /// <param name="phKey">Указатель на ключ.</param>
        /// <returns>true/false.</returns>
        public bool CryptImportPublicKeyInfoEx(
            IntPtr hCryptProv,
            uint dwCertEncodingType,
            IntPtr pInfo,
            uint aiKeyAlg,
            uint dwFlags,
            IntPtr pvAuxInfo,
            ref IntPtr phKey)
        {
            // phKey receives a key handle owned by the caller. pInfo and pvAuxInfo are passed
            // through as given.
            return !isLinux
                ? Win32Imports.CryptImportPublicKeyInfoEx(
                    hCryptProv,
                    dwCertEncodingType,
                    pInfo,
                    aiKeyAlg,
                    dwFlags,
                    pvAuxInfo,
                    ref phKey)
                : LinuxImports.ApiCryptImportPublicKeyInfoEx(
                    hCryptProv,
                    dwCertEncodingType,
                    pInfo,
                    aiKeyAlg,

                    dwFlags,
                    pvAuxInfo,
                    ref phKey);
        }

        /// <summary>
        /// Метод для импорта ключа в CSP provider.
        /// </summary>
        /// <param name="hProv">Дескриптор CSP.</param>
        /// <param name="pbData">Буфер данных.</param>
        /// <param name="dwDataLen">Длина данных.</param>
        /// <param name="hPubKey">Описатель открытого ключа.</param>
        /// <param name="dwFlags">Флаги.</param>
        /// <param name="phKey">Импортируемый ключ.</param>
        /// <returns>true/false.</returns>
        public bool CryptImportKey(
            IntPtr hProv,
            byte[] pbData,
            uint dwDataLen,
            IntPtr hPubKey,
            uint dwFlags,
            ref IntPtr phKey)
        {
            // dwDataLen is the blob length within pbData. hPubKey is IntPtr.Zero for blobs that
            // are not protected by a key.
            return !isLinux
                ? Win32Imports.CryptImportKey(hProv, pbData, dwDataLen, hPubKey, dwFlags, ref phKey)
                : LinuxImports.ApiCryptImportKey(hProv, pbData, dwDataLen, hPubKey, dwFlags, ref phKey);
        }

        /// <summary>
        /// Метод, определяющий системное хранилище.
        /// </summary>
        /// <param name="handler">Дескриптор CSP.</param>
        /// <param name="storage">Имя хранилища сертификатов.</param>
        /// <returns>Структура, содержащая сертификат.</returns>
        public IntPtr CertOpenSystemStore(IntPtr handler, string storage)
        {
            // A zero return means the store did not open. A non-zero handle must be closed with
            // CertCloseStore.
            return !isLinux
                ? Win32Imports.CertOpenSystemStore(handler, storage)
                : LinuxImports.ApiCertOpenSystemStore(handler, storage);
        }
        
        /// <summary>
        /// Метод, закрывающий хранилище.
        /// </summary>
        /// <param name="hStoreHandle">Дескриптор хранилища.</param>
        /// <param name="flag">Флаг.</param>
        public void CertCloseStore(IntPtr hStoreHandle, CertCloseStoreFlag flag)
        {
            // The native result is discarded on both branches, so a failed close is never reported
            // to the caller. The enum is passed as its int value.
            if (isLinux)
            {
                LinuxImports.ApiCertCloseStore(hStoreHandle, (int) flag);
            }
            else
            {
                Win32Imports.CertCloseStore(hStoreHandle, (int)flag);
            }
        }
    }

    /// <summary>
    /// Entry points in cryptoapi.so that mirror the Win32 signatures one for one under an Api
    /// prefix. The library is loaded on the first call, and Imports reaches these only on Linux.
    /// </summary>
    internal class LinuxImports
    {
        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptAcquireContext(
            ref IntPtr handle,
            string containerName,
            string providerName,
            int dwProvType,
            uint dwFlags);

        /// <summary>
        /// The PIN is marshalled as a string, so the zero-terminated byte buffer built on the
        /// Windows path is not needed here.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern bool ApiSetPin(IntPtr handle, uint dwParam, string pin, uint dwFlags);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptReleaseContext(IntPtr handle, uint dwFlags);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptGetKeyParam(
            IntPtr hKey,
            uint dwParam,
            byte[] pbData,
            ref uint pdwDataLen,
            uint dwFlags);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptGetUserKey(IntPtr handle, uint dwKeySpec, ref IntPtr phUserKey);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptExportKey(
            IntPtr hKey,
            IntPtr hExpKey,
            uint dwBlobType,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptImportKey(
            IntPtr handle,
            byte[] pbData,
            uint dwDataLen,
            IntPtr hPubKey,
            uint dwFlags,
            ref IntPtr phKey);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptGenKey(IntPtr handle, uint Algid, uint dwFlags, ref IntPtr phKey);

        /// <summary>
        /// Same LPStr marshalling as the Windows import, so the StringBuilder needs enough capacity
        /// before the call.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptGetProvParam(
            IntPtr hProv,
            uint dwParam,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder pbData,
            ref uint dwDataLen,
            uint dwFlags);

        /// <summary>
        /// szProvName's capacity must be at least pcbProvName on entry.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptEnumProviders(
            uint dwIndex,
            IntPtr pdwReserved,
            uint dwFlags,
            ref uint pdwProvType,
            StringBuilder szProvName,
            ref uint pcbProvName);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptDestroyKey(IntPtr hKey);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptSetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, uint dwFlags);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptDuplicateKey(IntPtr hKey, IntPtr pdwReserved, uint dwFlags, ref IntPtr phKey);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptEncrypt(
            IntPtr hKey,
            IntPtr hHash,
            bool Final,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen,
            uint dwBufLen);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptDecrypt(
            IntPtr hKey,
            IntPtr hHash,
            bool Final,
            uint dwFlags,
            byte[] pbData,
            ref uint pdwDataLen);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptCreateHash(
            IntPtr hProv,
            uint Algid,
            IntPtr hKey,
            uint dwFlags,
            ref IntPtr phHash);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptDeriveKey(
            IntPtr hProv,
            uint Algid,
            IntPtr hBaseData,
            uint dwFlags,
            ref IntPtr phKey);

        [DllImport("cryptoapi.so")]
        public static extern IntPtr ApiCertCreateCertificateContext(
            uint dwCertEncodingType,
            [MarshalAs(UnmanagedType.LPArray)] byte[] pbCertEncoded,
            uint cbCertEncoded);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCertFreeCertificateContext(IntPtr pCertContext);

        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptImportPublicKeyInfoEx(
            IntPtr hCryptProv,
            uint dwCertEncodingType,
            IntPtr pInfo,
            uint aiKeyAlg,
            uint dwFlags,
            IntPtr pvAuxInfo,
            ref IntPtr phKey);

        /// <summary>
        /// Declared with an IntPtr result, which Imports.CertCloseStore discards.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern IntPtr ApiCertCloseStore(IntPtr hStoreHandle, int dwFlags);
        
        [DllImport("cryptoapi.so")]
        public static extern IntPtr ApiCertOpenSystemStore(IntPtr hProv, string szSubsystemProtocol);

        /// <summary>
        /// Sizes here are int, unlike the uint lengths elsewhere. pcbEncryptedBlob is passed by
        /// reference so the native side can report a size back.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptEncryptMessage(
            IntPtr hProv,
            byte[] cert,
            int certSize,
            byte[] content,
            int contentSize,
            byte[] encrypted,
            ref int pcbEncryptedBlob);

        /// <summary>
        /// resultBlobSize is passed by reference so the native side can report a size back, and it
        /// is an int like the other sizes in this call.
        /// </summary>
        [DllImport("cryptoapi.so")]
        public static extern bool ApiCryptDecryptMessage(
            IntPtr hProv,
            IntPtr hStoreHandle,
            byte[] encrypted,
            int encryptedBlobSize,
            byte[] resultBlob,
            ref int resultBlobSize);
    }
}
