/*
 * Constants and sequential structs that mirror Windows CryptoAPI definitions for P/Invoke, plus a
 * Winapi callback delegate for streamed message output. Field order and types in each struct
 * follow the native layout, so reordering or retyping a field breaks marshalling.
 */
using System;
using System.Runtime.InteropServices;

namespace Evvetia.Crypto.Gost.CryptConst
{
    /// <summary>
    /// Константы CryptoAPI
    /// </summary>
    public static class CryptConst
    {
        /// <summary>
        /// Acquires a provider context without a key container, for work that needs no private key.
        /// </summary>
        public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
        public const uint CRYPT_SILENT = 0x40;
        public const uint CRYPT_EXPORTABLE = 0x1;
        public const uint CALG_G28147 = 0x661E;
        public const uint KP_IV = 1;
        public const uint KP_CERTIFICATE = 26;
        public const uint SIMPLEBLOB = 1;
        public const uint PUBLICKEYBLOB = 6;

        /// <summary>
        /// X509_ASN_ENCODING | PKCS_7_ASN_ENCODING
        /// </summary>
        public const uint TYPE = 0x00010001;
    }

    public enum CertCloseStore
    {
        /// <summary>
        /// CertCloseStore flags: FORCE frees every context still held from the store, while CHECK
        /// only reports that some are still open.
        /// </summary>
        CERT_CLOSE_STORE_FORCE_FLAG = 1,
        CERT_CLOSE_STORE_CHECK_FLAG = 2
    }

    /// <summary>
    /// OID string of the GOST 28147 cipher, for use as a CRYPT_ALGORITHM_IDENTIFIER's pszObjId.
    /// </summary>
    public static class szOID
    {
        public const string szOID_CP_GOST_28147 = "1.2.643.2.2.21";
    }

    /// <summary>
    /// Counted buffer: cbData bytes starting at the unmanaged address pbData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPTOAPI_BLOB
    {
        public uint cbData;
        public IntPtr pbData;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPT_BIT_BLOB
    {
        public uint cbData;
        public IntPtr pbData;
        public uint cUnusedBits;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPT_ALGORITHM_IDENTIFIER
    {
        /// <summary>
        /// Marshalled as an ANSI null-terminated string, matching the native char pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string pszObjId;
        public CRYPTOAPI_BLOB Parameters;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CERT_PUBLIC_KEY_INFO
    {
        public CRYPT_ALGORITHM_IDENTIFIER Algorithm;
        public CRYPT_BIT_BLOB PublicKey;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FILETIME
    {
        /// <summary>
        /// Together the two halves form one 64-bit count: dwHighDateTime shifted left 32 bits plus
        /// dwLowDateTime, so high 1 and low 5 give 4294967301.
        /// </summary>
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CERT_INFO
    {
        public uint dwVersion;
        public CRYPTOAPI_BLOB SerialNumber;
        public CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
        public CRYPTOAPI_BLOB Issuer;
        public FILETIME NotBefore;
        public FILETIME NotAfter;
        public CRYPTOAPI_BLOB Subject;
        public CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
        public CRYPT_BIT_BLOB IssuerUniqueId;
        public CRYPT_BIT_BLOB SubjectUniqueId;
        public uint cExtension;
        public IntPtr rgExtension;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CERT_CONTEXT
    {
        public uint dwCertEncodingType;
        public IntPtr pbCertEncoded;
        public uint cbCertEncoded;
        /// <summary>
        /// Points to a native CERT_INFO, which Marshal.PtrToStructure can read into the struct
        /// above.
        /// </summary>
        public IntPtr pCertInfo;
        public IntPtr hCertStore;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPT_ENCRYPT_MESSAGE_PARA
    {
        /// <summary>
        /// cbSize must hold the size of this struct, as given by Marshal.SizeOf, before the native
        /// call.
        /// </summary>
        public int cbSize;
        public uint dwMsgEncodingType;
        public IntPtr hCryptProv;
        public CRYPT_ALGORITHM_IDENTIFIER ContentEncryptionAlgorithm;
        public IntPtr pvEncryptionAuxInfo;
        public uint dwFlags;
        public uint dwInnerContentType;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPT_DECRYPT_MESSAGE_PARA
    {
        public int cbSize;
        public uint dwMsgAndCertEncodingType;
        public uint cCertStore;
        public IntPtr rghCertStore;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CMSG_ENVELOPED_ENCODE_INFO
    {
        public uint cbSize;
        public IntPtr hCryptProv;
        public CRYPT_ALGORITHM_IDENTIFIER ContentEncryptionAlgorithm;
        public IntPtr pvEncryptionAuxInfo;
        public uint cRecipients;
        public IntPtr rgpRecipients;

        /// <summary>
        /// C# makes a struct constructor assign every field; this one stores the size and clears
        /// the pointers and counts, leaving the algorithm and recipients to be filled.
        /// </summary>
        public CMSG_ENVELOPED_ENCODE_INFO(int size)
        {
            cbSize = (uint)size;
            hCryptProv = IntPtr.Zero;
            ContentEncryptionAlgorithm = new CRYPT_ALGORITHM_IDENTIFIER();
            pvEncryptionAuxInfo = IntPtr.Zero;
            cRecipients = 0;
            rgpRecipients = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Native code calls this through a function pointer, so the delegate must stay referenced for
    /// as long as it may be called, or the garbage collector can reclaim it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    public delegate bool StreamOutputCallback(IntPtr pvArg, IntPtr pbData, uint cbData, [MarshalAs(UnmanagedType.Bool)] bool fFinal);

    [StructLayout(LayoutKind.Sequential)]
    public struct CMSG_STREAM_INFO
    {
        public uint cbContent;
        public StreamOutputCallback pfnStreamOutput;
        public IntPtr pvArg;

        public CMSG_STREAM_INFO(uint content, StreamOutputCallback output, IntPtr arg)
        {
            cbContent = content;
            pfnStreamOutput = output;
            pvArg = arg;
        }
    }
}
