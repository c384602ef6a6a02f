/*
 * Encrypts data for recipient certificates and decrypts such messages through Win32 CryptoAPI
 * message functions, using GOST 28147 as the content cipher. The byte-array methods use the
 * one-shot calls, each made twice: once for the output size and once to fill a buffer of that
 * size. The stream method builds an enveloped message step by step. It copies each recipient's
 * certificate info into unmanaged memory and opens an encode handle whose stream info points at
 * StreamOutputCallback. It then feeds the input in blocks, while the callback writes each encoded
 * piece to the output stream kept in a field.
 */
using Evvetia.Crypto.Gost.CryptConst;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Gost.Scope;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Gost.PlatformImplementations
{
    class WindowsEncryptOnCertificate : IPlatformEncryptOnCertificate
    {

        /// <summary>
        /// Set by the stream EncryptMessage and read by StreamOutputCallback, so one instance can
        /// serve only one streaming encryption at a time.
        /// </summary>
        private Stream encryptMessageStream;
        private Imports.Imports import = new Imports.Imports();
        private uint CMSG_ENVELOPED = 3;
        /// <summary>
        /// Input chunk size for the streaming encoder; the last chunk is shorter when the input
        /// length is not a multiple of it.
        /// </summary>
        private int BlockSize = 4096;

        public byte[] EncryptMessage(System.IntPtr hProv, byte[] data, X509Certificate2 x509Certificate2)
        {
            // The native context built from the raw certificate bytes is the single recipient of
            // the message.
            var certificateContext = new CertificateContext(hProv);
            // The certificate context is freed on every path below before leaving the method.
            var certificateContextHandle = certificateContext.GetCertHandle(x509Certificate2.RawData);

            var cryptAlgorithmIdentifier = new CRYPT_ALGORITHM_IDENTIFIER
            {
                pszObjId = szOID.szOID_CP_GOST_28147
            };

            var encryptMessagePara = new CRYPT_ENCRYPT_MESSAGE_PARA
            {
                cbSize = Marshal.SizeOf(typeof(CRYPT_ENCRYPT_MESSAGE_PARA)),
                dwMsgEncodingType = CryptConst.CryptConst.TYPE,
                hCryptProv = hProv,
                ContentEncryptionAlgorithm = cryptAlgorithmIdentifier
            };

            int encryptedPacketLength = 0;

            if (!Win32Imports.CryptEncryptMessage
            (
                encryptMessagePara,
                1, // Кол-во сертификатов
                new[] { certificateContextHandle }, // Контекст сертификата
                data,
                data.Length,
                null,
                ref encryptedPacketLength
            ))
            {
                certificateContext.CertFreeCertificateContext(certificateContextHandle);
                throw new EncryptMessageException("Ошибка при получении длинны сообщения для шифрования.");
            }


            var encryptedPacketBytes = new byte[encryptedPacketLength];

            if (!Win32Imports.CryptEncryptMessage
                    (
                    encryptMessagePara,
                    1, // Кол-во сертификатов
                    new[] { certificateContextHandle }, // Контекст сертификата
                    data,
                    data.Length,
                    encryptedPacketBytes,  // Заполняем буфер уже шифрованными данными
                    ref encryptedPacketLength))
            {
                certificateContext.CertFreeCertificateContext(certificateContextHandle);
                throw new EncryptMessageException("Ошибка при шифровании для сертификата. sn-" + x509Certificate2.SerialNumber);
            }
            certificateContext.CertFreeCertificateContext(certificateContextHandle);
            // The size reported by the first call can exceed the bytes actually written, so the
            // array is trimmed to the final length.
            Array.Resize(ref encryptedPacketBytes, encryptedPacketLength);
            return encryptedPacketBytes;
        }

        public byte[] DecryptMessage(System.IntPtr hProv, byte[] data, ref System.IntPtr hStoreHandle)
        {
            hStoreHandle = import.CertOpenSystemStore(hProv, "my");

            // Pinning the boxed store handle gives a fixed address that serves as a one-element
            // array of store handles for rghCertStore; it must stay pinned until both decrypt
            // calls finish, which is why it is freed in finally.
            var coll = GCHandle.Alloc(hStoreHandle, GCHandleType.Pinned);
            try
            {
                var dcryptPara = new CRYPT_DECRYPT_MESSAGE_PARA
                {
                    cbSize = Marshal.SizeOf(typeof(CRYPT_DECRYPT_MESSAGE_PARA)),
                    dwMsgAndCertEncodingType = CryptConst.CryptConst.TYPE,
                    cCertStore = 1,
                    rghCertStore = coll.AddrOfPinnedObject()
                };

                var decrMsgLenght = 0;  // Длина расшифрованного сообщения
                var certHandle = IntPtr.Zero;

                if (!Win32Imports.CryptDecryptMessage(
                    ref dcryptPara,
                    data,
                    data.Length,
                    null,
                    ref decrMsgLenght,
                    ref certHandle))
                {
                    throw new DecryptMessageException("Ошибка при получении длинны сообщения для расшифровкишифрования.");
                }

                var packMsgBuf = new byte[decrMsgLenght];
                if (!Win32Imports.CryptDecryptMessage(
                        ref dcryptPara,
                        data,
                        data.Length,
                        packMsgBuf,
                        ref decrMsgLenght,
                        ref certHandle))
                {
                    throw new EncryptMessageException("Ошибка при расшифровке");
                }

                Array.Resize(ref packMsgBuf, decrMsgLenght);
                return packMsgBuf;
            }
            finally
            {
                coll.Free();
            }
        }

        public bool EncryptMessage(System.IntPtr hProv, IEnumerable<X509Certificate2> certsCollection, Stream inFile, Stream outFile)
        {
            var result = false;
            encryptMessageStream = outFile;

            CMSG_ENVELOPED_ENCODE_INFO coinfo;
            CMSG_STREAM_INFO stinfo;
            CERT_CONTEXT[] certInfos;
            CERT_INFO[] lists;

            var infoPtrsPtr = IntPtr.Zero;
            var encodeInfoPtr = IntPtr.Zero;
            var messageHandle = IntPtr.Zero;
            GCHandle handle = new GCHandle();
            int len;
            var updated = false;
            var pointers = new List<IntPtr>();
            try
            {
                // The total content length is declared up front from inFile.Length; the blocks fed
                // below add up to exactly that length.
                stinfo = new CMSG_STREAM_INFO((uint)inFile.Length, StreamOutputCallback, IntPtr.Zero);

                var count = certsCollection.Count();
                certInfos = new CERT_CONTEXT[count];
                lists = new CERT_INFO[count];

                int j = 0;
                foreach (X509Certificate2 certificate in certsCollection)
                {
                    // Each X509Certificate2.Handle is read as a native CERT_CONTEXT, and its
                    // pCertInfo is dereferenced to copy the CERT_INFO that identifies the
                    // recipient.
                    certInfos[j] = (CERT_CONTEXT)Marshal.PtrToStructure(certificate.Handle, typeof(CERT_CONTEXT));
                    lists[j] = (CERT_INFO)Marshal.PtrToStructure(certInfos[j].pCertInfo, typeof(CERT_INFO));
                    j++;
                }

                var ptrSize = Marshal.SizeOf(typeof(IntPtr));
                // Holds one pointer per recipient: for two certificates in a 64-bit process,
                // ptrSize is 8, the array takes 16 bytes and recipient i sits at offset i * 8.
                infoPtrsPtr = Marshal.AllocHGlobal(ptrSize * count);

                for (var i = 0; i < count; i++)
                {
                    // Выделить память для каждого указателя на контекст сертификата и записать их в буфер указателя.
                    var infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CERT_INFO)));
                    pointers.Add(infoPtr); //Добавляем указатель в список указателей
                    // The managed copy is marshalled into unmanaged memory, giving the encoder a
                    // stable address that stays valid until finally frees it.
                    Marshal.StructureToPtr(lists[i], infoPtr, false);
                    Marshal.WriteIntPtr(infoPtrsPtr, i * ptrSize, infoPtr);
                }

                coinfo = new CMSG_ENVELOPED_ENCODE_INFO(Marshal.SizeOf(typeof(CMSG_ENVELOPED_ENCODE_INFO)));
                coinfo.hCryptProv = hProv;
                coinfo.ContentEncryptionAlgorithm.pszObjId = szOID.szOID_CP_GOST_28147; //Алгоритм шифрования
                coinfo.cRecipients = (uint)count;
                coinfo.rgpRecipients = infoPtrsPtr;

                encodeInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(coinfo));
                Marshal.StructureToPtr(coinfo, encodeInfoPtr, false);

                // Opening with the enveloped type, the recipient list in coinfo and the stream
                // info makes output arrive through StreamOutputCallback rather than being held in
                // memory.
                messageHandle = Win32Imports.CryptMsgOpenToEncode(
                    CryptConst.CryptConst.TYPE, 0,
                    (uint)CMSG_ENVELOPED, coinfo, null, stinfo);

                if (messageHandle.Equals(IntPtr.Zero))
                {
                    throw new Exception("CryptMsgOpenToEncode error #"
                      + Marshal.GetLastWin32Error(),
                      new Win32Exception(Marshal.GetLastWin32Error()));
                }

                var bytes = inFile.Length;

                // len is the chunk size: the whole input when it is smaller than BlockSize,
                // otherwise BlockSize. An empty input gives len 0, the loop never runs and no
                // update is sent.
                if (bytes < BlockSize)
                    len = (int)bytes;
                else
                    len = BlockSize;

                while (bytes > 0)
                {
                    var blockData = new byte[len];
                    inFile.Read(blockData, 0, len);
                    try
                    {
                        // The final flag is true only for the block that reaches the end. For
                        // 10000 bytes the blocks are 4096 (final false, 5904 left), 4096 (final
                        // false, 1808 left, len becomes 1808) and 1808 (final true), after which
                        // bytes is 0.
                        updated = Win32Imports.CryptMsgUpdate
                    (messageHandle, blockData, blockData.Length, bytes <= len);
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc);
                        throw;
                    }


                    if (!updated)
                    {
                        throw new CryptographicException("CryptMsgUpdate error #"
                          + Marshal.GetLastWin32Error(),
                      new Win32Exception(Marshal.GetLastWin32Error()));
                    }
                    bytes -= len;
                    if (bytes < len)
                        len = (int)bytes;
                }
                // Keeps stinfo, which carries the callback delegate, reachable until every update
                // has run, so the delegate that native code calls back into is not collected
                // mid-encoding.
                GC.KeepAlive(stinfo);
                result = true;
            }
            catch (Exception exc)
            {
                // Any failure, including the exceptions thrown above, is written to the console
                // and becomes a false return instead of propagating.
                Console.WriteLine(exc);
            }
            finally
            {
                if (handle.IsAllocated)
                {
                    handle.Free();
                }
                // Cleanup runs whether or not encoding succeeded: the pointer array, each
                // CERT_INFO copy and the message handle are released, each only if it was created.
                if (!infoPtrsPtr.Equals(IntPtr.Zero))
                {
                    Marshal.FreeHGlobal(infoPtrsPtr);
                }
                foreach (var p in pointers)
                {
                    if (!p.Equals(IntPtr.Zero))
                    {
                        Marshal.FreeHGlobal(p);
                    }
                }
                if (!messageHandle.Equals(IntPtr.Zero))
                {
                    Win32Imports.CryptMsgClose(messageHandle);
                }
            }
            return result;
        }

        /// <summary>
        /// Called by the native encoder during CryptMsgUpdate with each piece of encoded output. It
        /// copies the bytes into a managed array and appends them to the stored output stream.
        /// Returning true lets encoding continue.
        /// </summary>
        public bool StreamOutputCallback(IntPtr pvArg, IntPtr pbData, uint cbData, bool fFinal)
        {
            var dataBlock = new byte[cbData];
            Marshal.Copy(pbData, dataBlock, 0, (int)cbData);
            encryptMessageStream.Write(dataBlock, 0, dataBlock.Length);

            return true;
        }
    }
}
