/*
 * Turns a DER-encoded certificate into native structures and key blobs, using the provider handle
 * supplied by ContainerContext. GetPublicKeyBlob is the path used when exporting session keys: it
 * parses the certificate, imports its SubjectPublicKeyInfo into the provider as a key, and exports
 * that key as a public key blob. GetCertHandle returns a native certificate context that the
 * caller releases through CertFreeCertificateContext.
 */
using System;
using Evvetia.Crypto.Gost.CryptConst;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Interfaces.Exceptions;

namespace Evvetia.Crypto.Gost.Scope
{
    internal class CertificateContext
    {
        private const uint X509_PKCS7_ENCODING = 0x00010001;

        private readonly IntPtr _hProv;
        Imports.Imports import = new Imports.Imports();
        /// <summary>
        /// Stores the provider handle only; it is neither duplicated nor released here.
        /// </summary>
        public CertificateContext(IntPtr hProv) {  _hProv = hProv; }

        public IntPtr GetCertHandle(byte[] recieverRawData)
        {
            return import.CertCreateCertificateContext(IMPORT_CERT.X509_ASN_ENCODING,
                recieverRawData, (uint) recieverRawData.Length);
        }

        public void CertFreeCertificateContext(IntPtr certContext)
        {
            import.CertFreeCertificateContext(certContext);
        }

        /// <summary>
        /// Parses the certificate and copies its CERT_INFO structure into managed memory, following
        /// the CERT_CONTEXT's pCertInfo pointer.
        /// </summary>
        public CERT_INFO Get_Cert_Info(byte[] recieverRawData)
        {
            var pCertContext = import.CertCreateCertificateContext(IMPORT_CERT.X509_ASN_ENCODING, recieverRawData,
                (uint) recieverRawData.Length);
            var pstCertContext = (CERT_CONTEXT) System.Runtime.InteropServices.Marshal.PtrToStructure(pCertContext, typeof (CERT_CONTEXT));
            var pstCertInfo = (CERT_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(pstCertContext.pCertInfo, typeof(CERT_INFO));

            return pstCertInfo;
        }

        public byte[] GetPublicKeyBlob(byte[] recieverRawData)
        {
            var pFcryptKey = IntPtr.Zero;
            uint dwSize = 0;
            var pCertContext = import.CertCreateCertificateContext(IMPORT_CERT.X509_ASN_ENCODING, recieverRawData,
                (uint)recieverRawData.Length);
            var pstCertContext = (CERT_CONTEXT)System.Runtime.InteropServices.Marshal.PtrToStructure(pCertContext, typeof(CERT_CONTEXT));
            var pstCertInfo = (CERT_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(pstCertContext.pCertInfo, typeof(CERT_INFO));
            // SubjectPublicKeyInfo is copied into unmanaged memory because the import call takes a
            // pointer to it.
            var ptr5 =
                System.Runtime.InteropServices.Marshal.AllocHGlobal(
                    System.Runtime.InteropServices.Marshal.SizeOf(pstCertInfo.SubjectPublicKeyInfo));
            System.Runtime.InteropServices.Marshal.StructureToPtr(pstCertInfo.SubjectPublicKeyInfo, ptr5, false);
            try
            {
                import.CryptImportPublicKeyInfoEx(_hProv, X509_PKCS7_ENCODING, ptr5, 0, 0, IntPtr.Zero,
                    ref pFcryptKey);
            }
            catch (Exception ex)
            {
                throw new CertificateContextException(ex);
            }
            import.CertFreeCertificateContext(pCertContext);
            // Получаем BLOB ключа.
            if (!import.CryptExportKey(pFcryptKey, IntPtr.Zero, (uint) ExportKeyType.PUBLICKEYBLOB, 0, null, ref dwSize))
            {
                throw new CertificateContextException("Ошибка экспорта открытого ключа. метод GetPublicKeyBlob");
            }
            // dwSize now holds the length reported by the first call, and the second call fills a
            // buffer of exactly that size.
            var keyBlob = new byte[dwSize];
            // Снова получаем BLOB ключа, но уже с четким значением PPUBKEY
            if (!import.CryptExportKey(pFcryptKey, IntPtr.Zero, (uint) ExportKeyType.PUBLICKEYBLOB, 0, keyBlob, ref dwSize))
            {
                throw new CertificateContextException("Ошибка экспорта открытого ключа. метод GetPublicKeyBlob");
            }
            return keyBlob;
        }
    }
}
