/*
 * Contract for creating an item from PDF and XML bytes, registration numbers, codes and an exam
 * date, and for reading items and their headers back. Most read operations come as FileInfo,
 * Stream and byte[] overloads. The Stream and byte[] overloads take the file name as a separate
 * argument.
 */
using Evvetia.Entities.Entity;
using Evvetia.Entities.Packages;
using System;
using System.Collections.Generic;
using System.IO;

namespace Evvetia.Creator
{
    public interface IEvvetiaCreator
    {
        /// <summary>
        /// waves is optional and defaults to null, and the result is written to saveTo rather than
        /// returned.
        /// </summary>
        void CreateEvvetia(
            byte[] pdfFile,
            byte[] xmlFile,
            VoiceEvvetiaRegistration[] registrationNumbers,
            int subjectCode,
            int region,
            DateTime examDate,
            int variantCode,
            Stream saveTo,
            IEnumerable<VoiceEvvetiaWav> waves = null);

        VoiceEvvetiaItem ReadEvvetia(Stream fromStream);
        VoiceEvvetiaItem ReadEvvetia(byte[] fromStream);

        CryptoEvvetia ReadFullPrintHeader(FileInfo file);
        CryptoEvvetia ReadFullPrintHeader(Stream evvetia, string fileName);
        CryptoEvvetia ReadFullPrintHeader(byte[] evvetia, string fileName);

        CryptoEvvetia ReadFullListeningHeader(byte[] evvetia, string fileName);

        CryptoEvvetia ReadVoiceHeader(FileInfo file);
        CryptoEvvetia ReadVoiceHeader(Stream evvetia, string fileName);
        CryptoEvvetia ReadVoiceHeader(byte[] evvetia, string fileName);

        CryptoEvvetia ReadKegeHeader(byte[] evvetia, string fileName);
        CryptoEvvetia ReadKegeHeader(FileInfo file);

        CryptoEvvetiaHeader ReadKegeMetadata(FileInfo file);
        CryptoEvvetia ReadKegeHeader(Stream evvetia, string fileName);

        byte[] CreateOge20Evvetia(byte[] data, VariantMetaData metaData);
        EvvetiaItem ReadOge20Evvetia(Stream fs);
        EvvetiaItem ReadOge20Evvetia(byte[] data);

        /// <summary>
        /// params lets callers pass any number of validation constants, including none. The second
        /// overload also returns a nullable value through an out parameter.
        /// </summary>
        CryptoEvvetia ReadEvvetiaHeader(Stream fs, params EvvetiaValidationConst[] evvetiaValidationKey);
        CryptoEvvetia ReadEvvetiaHeader(Stream fs, EvvetiaValidationConst[] evvetiaValidationKey, out EvvetiaValidationConst? headerType);
    }
}
