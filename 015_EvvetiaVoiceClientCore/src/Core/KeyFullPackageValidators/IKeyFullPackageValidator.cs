/*
 * Contract for checking keys and full-package metadata against exam parameters, and for building
 * result items for files that fail those checks.
 */
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Entities.Packages;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using UICommon;

namespace Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators
{
    /// <summary>
    /// Интерфейс с проверки ввода номера ключа
    /// </summary>
    public interface IKeyFullPackageValidator
    {
        /// <summary>
        /// Both full-package managers pass this to ReadEvvetiaPackageFromFullPackage when reading
        /// tasks from a package file.
        /// </summary>
        PackageType AllowPackageType { get; }

        Item NotExistType(KeyValuePair<string,FullPackageMetadata> file);

        Item InvalidMetadata(KeyValuePair<string, FullPackageMetadata> file, string invalidParamsMessage, 
                                     string errorsMessage, string recomendationMessage, CheckRuleResult crr);

        /// <summary>
        /// Parameter order here is region, subject, station. ValidateMetadata uses region, station,
        /// subject, and because all three are ints, swapping them still compiles.
        /// </summary>
        IEnumerable<EvvetiaValidatorMessage> ValidateKey(KeyExchangeMetadata keyMetadata, DateTime examDate,
                                                     int regionCode, int subjectCode,  int stationCode, bool isInternet);

        /// <summary>
        /// Checks one key against one package's metadata for a subject and returns validation
        /// messages.
        /// </summary>
        IEnumerable<EvvetiaValidatorMessage> KeyValidForPackage(KeyExchangeMetadata keyMetadata, FullPackageMetadata packageMetadata,
                                                    int subjectCode);

        FullPackageValidateResult ValidateMetadata(FullPackageMetadata packageMetadata, DateTime examDate, int regionCode,
                                         int stationCode, int subjectCode, bool useReservePack);
    }
}
