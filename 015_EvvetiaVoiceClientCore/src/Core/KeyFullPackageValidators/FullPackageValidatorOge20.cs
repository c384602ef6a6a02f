/*
 * Performs the package and key checks for the OGE 2020 package variant and builds rejection Items
 * worded for a package with exam materials. Compared with FullPackageValidatorEge, there are
 * several differences. The accepted item type is AnswerVideoFull, and the key type list holds only
 * OgeResponses. ValidateKey has no subject check, and KeyValidForPackage does not filter exchanges
 * by subject. ValidateMetadata compares only date, region and subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Crypto.Infrastructure;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Entities.Packages;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using UICommon;
using Evvetia.Extension;
using System.IO;
using Evvetia.Voice.Client.Core.Core.Loggers;

namespace Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators
{
    /// <summary>
    /// Интернет-пакет для ОГЭ 2020
    /// </summary>
    public class FullPackageValidatorOge20 : IKeyFullPackageValidator
    {
        /// <summary>
        /// An iterator property that yields a single key type, OgeResponses. A fresh enumeration
        /// runs each time the property is read.
        /// </summary>
        public IEnumerable<KeyType> AllowKeyTypes
        {
            get
            {
                yield return KeyType.OgeResponses;
            }
        }

        /// <summary>
        /// Only package items of this type satisfy KeyValidForPackage.
        /// </summary>
        public PackageType AllowPackageType => PackageType.AnswerVideoFull;
        
        /// <summary>
        /// A lazy iterator. A date mismatch yields code 103 alone; otherwise region and station
        /// mismatches yield 104 and 105, in that order. There is no subject check (code 112), so a
        /// key for any subject passes here.
        /// </summary>
        public IEnumerable<EvvetiaValidatorMessage> ValidateKey(
            KeyExchangeMetadata keyMetadata,
            DateTime examDate, 
            int regionCode, 
            int subjectCode, 
            int stationCode,
            bool isInternet)
        {
            // Проверка ключевого обмена на наличие ошибок
            if (keyMetadata.ExamDate != examDate)
                yield return EvvetiaValidatorMessage.GetByCode(103);

            else
            {
                if (keyMetadata.RegionCode != regionCode)
                    yield return EvvetiaValidatorMessage.GetByCode(104);

                if (keyMetadata.StationCode != stationCode)
                    yield return EvvetiaValidatorMessage.GetByCode(105);
            }
        }

        /// <summary>
        /// Yields code 107 once, either for a null package or when the check below fails; otherwise
        /// it yields nothing.
        /// </summary>
        public IEnumerable<EvvetiaValidatorMessage> KeyValidForPackage(
            KeyExchangeMetadata keyMetadata, 
            FullPackageMetadata package, 
            int subjectCode)
        {
            // На этапе сравнения параметров ключевого обмена (подтверждение импорта данных)

            if (package == null)
                yield return EvvetiaValidatorMessage.GetByCode(107);

            else
            {
                // True when the key has at least one exchange of any subject, the package's
                // subject equals subjectCode, and the package has an AnswerVideoFull item. An
                // empty KeyExchanges list always gives 107.
                if (!keyMetadata.KeyExchanges.Any(x => package.SubjectCode == subjectCode && package.Items.Any(y => y.PackageType == AllowPackageType)))
                    yield return EvvetiaValidatorMessage.GetByCode(107);
            }
        }

        /// <summary>
        /// Returns Valid when date, region and subject all match, and otherwise Error combined with
        /// one flag per differing field. Reserve-package use does not affect the result here.
        /// </summary>
        public FullPackageValidateResult ValidateMetadata(
            FullPackageMetadata packageMetadata,
            DateTime examDate, 
            int regionCode, 
            int stationCode, 
            int subjectCode, 
            bool useReservePack)
        {
            if (packageMetadata.ExamDate == examDate
                && packageMetadata.RegionCode == regionCode
                && packageMetadata.SubjectCode == subjectCode)
                return FullPackageValidateResult.Valid;

            // For example, a package where only the subject differs gives Error | SubjectCode.
            var result = FullPackageValidateResult.Error;
            if (packageMetadata.ExamDate != examDate)
                result |= FullPackageValidateResult.InvalidDate;
            if (packageMetadata.RegionCode != regionCode)
                result |= FullPackageValidateResult.InvalidRegion;
            if (packageMetadata.SubjectCode != subjectCode)
                result |= FullPackageValidateResult.SubjectCode;
            return result;
        }

        #region Checking packMetadata to PDF StationTypeItem
        
        public Item NotExistType(KeyValuePair<string, FullPackageMetadata> file)
        {
            // A null Items list falls back to an empty list, and Distinct lists each type once.
            var packageMetadataTypes = file.Value.Items?.Select(x => x.PackageType).Distinct().ToList() ?? new List<PackageType>();
            // The Any guard avoids the exception Aggregate throws on an empty list. With no types
            // the field shows "-"; two types are joined as "A, B".
            var types = packageMetadataTypes.Any()
                ? packageMetadataTypes.Select(x => x.GetDescription(", ")).Aggregate((f, s) => f + ", " + s)
                : "-";
            // Codes are padded to two digits with 00, so subject 2 shows as "02 - " followed by
            // its name.
            var regionName = $"{file.Value.RegionCode:00} - {file.Value.RegionCode.GetRegionName()}";
            var subjectName = $"{file.Value.SubjectCode:00} - {file.Value.SubjectCode.GetSubjectName()}";
            
            // Builds a BadFile Item keyed by the full path. The visible texts show only the file
            // name, and Data keeps the original pair for the caller.
            return new Item(file.Key)
            {
                CheckResult = CheckRuleResult.BadFile,
                Text = $"{Path.GetFileName(file.Key)}.\n" +
                       $"Загрузка запрещена. В пакете с ЭМ отсутствуют материалы для текущего типа станции",
                DataError = new DataError()
                {
                    Title = "В пакете с ЭМ отсутствуют материалы для текущего типа станции",
                    RedText = $"Пакет с ЭМ не может быть загружен.\n" +
                              $"{Path.GetFileName(file.Key)}",
                    Header = $"В пакете с ЭМ отсутствуют материалы для станции. Загрузка невозможна.",
                    Text = $"Дальнейшие действия: \r\n" +
                           $"Обратитесь на горячую линию, сообщив:\r\n" +
                           $"- Ошибка: В пакете с ЭМ отсутствуют материалы для текущего типа станции.\r\n" +
                           $"- Имя файла: {Path.GetFileName(file.Key)}\r\n" +
                           $"- Сведения о пакете с ЭМ:\r\n" +
                           $"    Дата подготовки: {file.Value.CreateDate:dd.MM.yyyy HH:mm}\r\n" +
                           $"    Регион: {regionName}\r\n" +
                           $"    Дата экзамена: {file.Value.ExamDate:dd.MM.yyyy}\r\n" +
                           $"    Предмет: {subjectName}\r\n" +
                           $"    Технологии: {types}"
                },
                Data = file
            };
        }

        /// <summary>
        /// The caller passes the wording for the mismatched parameters, the header, the
        /// recommendation text and the CheckRuleResult to report.
        /// </summary>
        public Item InvalidMetadata(KeyValuePair<string, FullPackageMetadata> file, string invalidParamsMessage, string errorsMessage, string recomendationMessage, CheckRuleResult crr)
        {
            var regionName = $"{file.Value.RegionCode:00} - {file.Value.RegionCode.GetRegionName()}";
            var subjectName = $"{file.Value.SubjectCode:00} - {file.Value.SubjectCode.GetSubjectName()}";
            
            // Station values are read from Events.GetAuditoriumInfo when the Item is built. The
            // station code prints with format 0000, so 42 becomes "0042".
            var examInfo = Events.GetAuditoriumInfo();

            var stationRegionName = $"{examInfo.AuditoriumInfo.RegionCode:00} - {examInfo.AuditoriumInfo.RegionCode.GetRegionName()}";
            var stationSubjectName = $"{examInfo.SubjectCode.SubjectCode:00} - {examInfo.SubjectCode.SubjectName}";

            return new Item(file.Key)
            {
                CheckResult = crr,
                Text = $"{Path.GetFileName(file.Key)}.\n" +
                       $"Загрузка запрещена. {invalidParamsMessage} пакета не соответствуют текущим настройкам станции",
                DataError = new DataError()
                {
                    Title = "Пакет не соответствует настройкам станции записи ответов",
                    RedText = $"Пакет не может быть загружен.\n" +
                              $"{Path.GetFileName(file.Key)}",
                    Header = errorsMessage,
                    Text = $"{recomendationMessage}\r\n" +
                           $"Если проблема не решена, обратитесь на горячую линию, сообщив: \r\n" +
                           $"- Ошибка: {invalidParamsMessage} интернет-пакета не соответствуют текущим настройкам станции.\r\n" +
                           $"- Имя файла: {Path.GetFileName(file.Key)}\r\n" +
                           $"- Сведения о пакете с ЭМ:\r\n" +
                           $"    Дата подготовки: {file.Value.CreateDate:dd.MM.yyyy HH:mm}\r\n" +
                           $"    Регион: {regionName}\r\n" +
                           $"    Дата экзамена: {file.Value.ExamDate:dd.MM.yyyy}\r\n" +
                           $"    Предмет: {subjectName}\r\n" +
                           $"- Сведения о станции:\r\n" +
                           $"    Регион: {stationRegionName}\r\n" +
                           $"    ППЭ: {examInfo.AuditoriumInfo.StationCode:0000}\r\n" +
                           $"    Дата экзамена: {examInfo.ExamDateDate:dd.MM.yyyy}\r\n" +
                           $"    Предмет: {stationSubjectName}"
                },
                Data = file
            };
        }
        #endregion
    }
}
