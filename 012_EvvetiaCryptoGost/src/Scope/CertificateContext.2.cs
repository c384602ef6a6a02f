using System;
using System.Runtime.InteropServices;
using Evvetia.Crypto.Gost.CryptConst;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;

namespace Evvetia.Crypto.Gost.Scope
{
    /// <summary>
    /// Ðåàëèçóåò íàáîð ìåòîäîâ äëÿ ðàáîòû ñ ñåðòèôèêàòîì
    /// </summary>
    internal class CertificateContext
    {
        /// <summary>
        /// This is the combined X.509 and PKCS#7 encoding flag that CryptImportPublicKeyInfoEx
        /// expects; certificate contexts are created with X.509 encoding only.
        /// </summary>
        private const uint X509AndPkcs7Encoding = 65537;

        private readonly IntPtr _hProv;

        private Imports.Imports import = new Imports.Imports();


        public CertificateContext(IntPtr hProv)
        {
            _hProv = hProv;
        }

        /// <summary>
        /// Ïîëó÷åíèå äåñêðèïòîðà ñåðòèôèêàòà ïî åãî RAW êîíòåéíåðó
        /// </summary>
        public IntPtr GetCertHandle(byte[] recieverRawData)
        {
            
            // The returned handle is owned by the caller, which must release it with
            // CertFreeCertificateContext.
            return import.CertCreateCertificateContext(CryptoConsts.X509_ASN_ENCODING, recieverRawData, (uint)recieverRawData.Length); ;
        }

        /// <summary>
        /// Îñâîáîæäåíèå äåñêðèïòîðà ñåðòèôèêàòà
        /// </summary>
        public void CertFreeCertificateContext(IntPtr certContext)
        {
            import.CertFreeCertificateContext(certContext);
        }

        /// <summary>
        /// Ïîëó÷åíèå èíôîðìàöèè î ñåðòèôèêàòå
        /// </summary>
        public CERT_INFO Get_Cert_Info(byte[] recieverRawData)
        {
            //ïîëó÷èòü äåñêðèïòîð ñåðòèôèêàòà
            var hCertContext = IntPtr.Zero;
            // The certificate context is never freed here, so the CERT_INFO copy stays readable
            // only as long as that context lives.
            hCertContext = import.CertCreateCertificateContext(CryptoConsts.X509_ASN_ENCODING, recieverRawData, (uint)recieverRawData.Length);
            //çàïîëíèòü ñòðóêòóðó CERT_CONTEXT èíôîðìàöèåé î ñåðòèôèêàòå
            CERT_CONTEXT cert_context = (CERT_CONTEXT)Marshal.PtrToStructure(hCertContext, typeof(CERT_CONTEXT));
            //èç ñòðóêòóðû, íà êîòîðóþ ïîêàçûâàåò ïîëå cert_context.pCertInfo, çàïîëíÿåì ñòðóêòóðó CERT_INFO
            return (CERT_INFO)Marshal.PtrToStructure(cert_context.pCertInfo, typeof(CERT_INFO));

        }

        /// <summary>
        /// Ïîëó÷åíèå îòêðûòîãî êëþ÷à
        /// </summary>
        public byte[] GetPublicKeyBlob(byte[] recieverRawData)
        {
            //ïîëó÷èòü äåñêðèïòîð ñåðòèôèêàòà
            var hCertContext = IntPtr.Zero;
            // CryptExportKey is called twice: first with a null buffer to learn the size in
            // pcbData, then with a buffer of that size.
            uint pcbData = 0;
            var phKey = IntPtr.Zero;
            hCertContext = import.CertCreateCertificateContext(CryptoConsts.X509_ASN_ENCODING, recieverRawData, (uint)recieverRawData.Length);

            //çàïîëíèòü ñòðóêòóðó CERT_CONTEXT èíôîðìàöèåé î ñåðòèôèêàòå
            CERT_CONTEXT cert_context = (CERT_CONTEXT)Marshal.PtrToStructure(hCertContext, typeof(CERT_CONTEXT));

            //èç ñòðóêòóðû, íà êîòîðóþ ïîêàçûâàåò ïîëå cert_context.pCertInfo, çàïîëíÿåì ñòðóêòóðó CERT_INFO
            CERT_INFO cert_info = (CERT_INFO)Marshal.PtrToStructure(cert_context.pCertInfo, typeof(CERT_INFO));

            //ïîëîæèòü îòêðûòûé êëþ÷ èç cert_info â ñòðóêòóðó Subjec_PubKey_Info òèïà CERT_PUBLIC_KEY_INFO 
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(cert_info.SubjectPublicKeyInfo));
            // fDeleteOld is false because the unmanaged block is freshly allocated and holds no
            // earlier structure to release.
            Marshal.StructureToPtr(cert_info.SubjectPublicKeyInfo, ptr, false);


            //çàáèðàåì îòåê èç ñåðòèôèêàòà
            try
            {
                import.CryptImportPublicKeyInfoEx(_hProv, X509AndPkcs7Encoding, ptr, 0, 0, IntPtr.Zero, ref phKey);
            }
            catch (Exception ex)
            {
                throw new CertificateContextException(ex);
            }
            finally
            {
                // The marshalled key info is freed whether the import succeeds or throws.
                Marshal.FreeHGlobal(ptr);
            }

            import.CertFreeCertificateContext(hCertContext);

            // The imported key is destroyed once exported, and when the export fails.
            try
            {
                // ýêñïîðòèðóåì êëþ÷ â áëîá
                if (!import.CryptExportKey(phKey, IntPtr.Zero, CryptConst.CryptConst.PUBLICKEYBLOB, 0, null, ref pcbData))
                {
                    throw new CertificateContextException("Ошибка экспорта открытого ключа. метод GetPublicKeyBlob");
                }

                var pbData = new byte[pcbData];

                // pcbData is passed by reference again and may shrink to the number of bytes actually
                // written.
                if (!import.CryptExportKey(phKey, IntPtr.Zero, CryptConst.CryptConst.PUBLICKEYBLOB, 0, pbData, ref pcbData))
                {
                    throw new CertificateContextException("Ошибка экспорта открытого ключа. метод GetPublicKeyBlob");
                }

                return pbData;
            }
            finally
            {
                import.CryptDestroyKey(phKey);
            }
        }



    }

}
