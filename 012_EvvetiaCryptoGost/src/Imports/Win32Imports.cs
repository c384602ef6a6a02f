/*
 * Declares the native CryptoAPI functions for provider contexts, keys, hashes, certificates and
 * enveloped messages, called through P/Invoke. Every import sets SetLastError, so after a false or
 * zero result Marshal.GetLastWin32Error gives the cause. Functions that take text use the W entry
 * points with Unicode strings, except where a parameter is marshalled as LPStr. Handles come back
 * as raw IntPtr values, and each must be passed to its matching release call: CryptReleaseContext,
 * CryptDestroyKey, CertFreeCertificateContext, CertCloseStore or CryptMsgClose.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Evvetia.Crypto.Gost.CryptConst;

namespace Evvetia.Crypto.Gost.Imports
{
    /// <summary>
    /// Функции CryptoAPI Windows (advapi32, crypt32); на Linux не загружаются.
    /// </summary>
    internal static class Win32Imports
    {
        private const string Advapi = "advapi32.dll";
        private const string Crypt32 = "crypt32.dll";

        /// <summary>
        /// Called once with a null name to learn pcbProvName, the size in bytes, then again with a
        /// buffer of that size; it returns false once dwIndex is past the last provider.
        /// </summary>
        [DllImport(Advapi, EntryPoint = "CryptEnumProvidersW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CryptEnumProviders(uint dwIndex, IntPtr pdwReserved, uint dwFlags, ref uint pdwProvType,
            StringBuilder pszProvName, ref uint pcbProvName);

        [DllImport(Advapi, EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr phProv, string pszContainer, string pszProvider, int dwProvType, uint dwFlags);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);

        /// <summary>
        /// The buffer is marshalled as an ANSI string, so this overload can only read parameters
        /// whose value is text, such as container names.
        /// </summary>
        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptGetProvParam(IntPtr hProv, uint dwParam, [MarshalAs(UnmanagedType.LPStr)] StringBuilder pbData,
            ref uint pdwDataLen, uint dwFlags);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptSetProvParam(IntPtr hProv, uint dwParam, byte[] pbData, uint dwFlags);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptGetUserKey(IntPtr hProv, uint dwKeySpec, ref IntPtr phUserKey);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptGetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, ref uint pdwDataLen, uint dwFlags);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptSetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, uint dwFlags);

        /// <summary>
        /// With pbData null, only pdwDataLen is filled, which gives the size to allocate before the
        /// second call.
        /// </summary>
        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptExportKey(IntPtr hKey, IntPtr hExpKey, uint dwBlobType, uint dwFlags, byte[] pbData, ref uint pdwDataLen);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptImportKey(IntPtr hProv, byte[] pbData, uint dwDataLen, IntPtr hPubKey, uint dwFlags, ref IntPtr phKey);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptGenKey(IntPtr hProv, uint Algid, uint dwFlags, ref IntPtr phKey);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptDestroyKey(IntPtr hKey);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptDuplicateKey(IntPtr hKey, IntPtr pdwReserved, uint dwFlags, ref IntPtr phKey);

        /// <summary>
        /// pdwDataLen holds the plaintext length going in and the ciphertext length coming out,
        /// while dwBufLen is the capacity of pbData, which must leave room for padding.
        /// </summary>
        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptEncrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, byte[] pbData, ref uint pdwDataLen, uint dwBufLen);

        /// <summary>
        /// Decrypts pbData in place, and pdwDataLen comes back as the plaintext length.
        /// </summary>
        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, byte[] pbData, ref uint pdwDataLen);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr hProv, uint Algid, IntPtr hKey, uint dwFlags, ref IntPtr phHash);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags);

        [DllImport(Advapi, SetLastError = true)]
        public static extern bool CryptDeriveKey(IntPtr hProv, uint Algid, IntPtr hBaseData, uint dwFlags, ref IntPtr phKey);

        /// <summary>
        /// Returns IntPtr.Zero on failure; a non-zero context must be freed with
        /// CertFreeCertificateContext.
        /// </summary>
        [DllImport(Crypt32, SetLastError = true)]
        public static extern IntPtr CertCreateCertificateContext(uint dwCertEncodingType, byte[] pbCertEncoded, uint cbCertEncoded);

        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CertFreeCertificateContext(IntPtr pCertContext);

        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CryptImportPublicKeyInfoEx(IntPtr hCryptProv, uint dwCertEncodingType, IntPtr pInfo, uint aiKeyAlg,
            uint dwFlags, IntPtr pvAuxInfo, ref IntPtr phKey);

        /// <summary>
        /// Returns IntPtr.Zero on failure; an opened store must be closed with CertCloseStore.
        /// </summary>
        [DllImport(Crypt32, EntryPoint = "CertOpenSystemStoreW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CertOpenSystemStore(IntPtr hProv, string szSubsystemProtocol);

        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CertCloseStore(IntPtr hCertStore, int dwFlags);

        /// <summary>
        /// The parameter struct is passed by read-only reference; the function is called first with
        /// a null blob to learn pcbEncryptedBlob.
        /// </summary>
        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CryptEncryptMessage(in CRYPT_ENCRYPT_MESSAGE_PARA pEncryptPara, int cRecipientCert, IntPtr[] rgpRecipientCert,
            byte[] pbToBeEncrypted, int cbToBeEncrypted, byte[] pbEncryptedBlob, ref int pcbEncryptedBlob);

        /// <summary>
        /// ppXchgCert receives the certificate context used to decrypt, and the caller must free
        /// it.
        /// </summary>
        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CryptDecryptMessage(ref CRYPT_DECRYPT_MESSAGE_PARA pDecryptPara, byte[] pbEncryptedBlob, int cbEncryptedBlob,
            byte[] pbDecrypted, ref int pcbDecrypted, ref IntPtr ppXchgCert);

        /// <summary>
        /// Opens a streamed enveloped message; data is then fed through CryptMsgUpdate with fFinal
        /// true only on the last chunk, and the handle is closed with CryptMsgClose.
        /// </summary>
        [DllImport(Crypt32, SetLastError = true)]
        public static extern IntPtr CryptMsgOpenToEncode(uint dwMsgEncodingType, uint dwFlags, uint dwMsgType, in CMSG_ENVELOPED_ENCODE_INFO pvMsgEncodeInfo,
            [MarshalAs(UnmanagedType.LPStr)] string pszInnerContentObjID, in CMSG_STREAM_INFO pStreamInfo);

        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CryptMsgUpdate(IntPtr hCryptMsg, byte[] pbData, int cbData, bool fFinal);

        [DllImport(Crypt32, SetLastError = true)]
        public static extern bool CryptMsgClose(IntPtr hCryptMsg);
    }
}
