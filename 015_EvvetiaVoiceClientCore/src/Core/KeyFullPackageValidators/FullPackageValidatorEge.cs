/*
 * Checks an answer-recording package and its key-exchange metadata against the station's exam
 * date, region, station and subject. It also builds the Item records shown to the user when a
 * package file is rejected. ValidateKey and KeyValidForPackage return lazy sequences of validator
 * messages, where an empty sequence means no problem was found. ValidateMetadata returns a
 * combined flag result. NotExistType and InvalidMetadata turn a (file path, metadata) pair into an
 * Item carrying a detailed error text for the hotline. Only VoyageAnswerFull items count as
 * material for this validator.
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
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource.Data;
using UICommon;
using Evvetia.Extension;
using System.IO;

namespace Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators
{
    public class FullPackageValidatorEge : IKeyFullPackageValidator
    {
        /// <summary>
        /// Only package items of this type satisfy KeyValidForPackage.
        /// </summary>
        public PackageType AllowPackageType => PackageType.VoyageAnswerFull;
        
        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates it. A date mismatch
        /// yields code 103 alone and skips every other check. Otherwise region, station and subject
        /// can each add their own code; for example, a key with the right date but the wrong region
        /// and station yields 104 and then 105.
        /// </summary>
        public IEnumerable<EvvetiaValidatorMessage> ValidateKey(
            KeyExchangeMetadata keyMetadata, 
            DateTime examDate, 
            int regionCode, 
            int subjectCode, 
            int stationCode, 
            bool isInternet)
        {
            if (keyMetadata.ExamDate != examDate)
                yield return EvvetiaValidatorMessage.GetByCode(103);

            else
            {
                if (keyMetadata.RegionCode != regionCode)
                    yield return EvvetiaValidatorMessage.GetByCode(104);

                if (keyMetadata.StationCode != stationCode)
                    yield return EvvetiaValidatorMessage.GetByCode(105);

                // The subject is matched against any of the key's exchanges rather than a single
                // field, so an empty KeyExchanges list always yields 112.
                if (!keyMetadata.KeyExchanges.Any(x => x.SubjectCode == subjectCode))
                    yield return EvvetiaValidatorMessage.GetByCode(112);
            }
        }
        /// <summary>
        /// Yields at most one message, code 107, either for a null package or when the check below
        /// fails.
        /// </summary>
        public IEnumerable<EvvetiaValidatorMessage> KeyValidForPackage(
            KeyExchangeMetadata keyMetadata,
            FullPackageMetadata package,
            int subjectCode)
        {
            if (package == null)
                yield return EvvetiaValidatorMessage.GetByCode(107);

            else
            {
                // Passes only if at least one key exchange has subjectCode, the package's own
                // subject equals subjectCode, and the package holds an item of AllowPackageType.
                // The last two tests do not depend on which exchange is being examined.
                if (!keyMetadata.KeyExchanges.Where(x => x.SubjectCode == subjectCode)
                    .Any(x => package.SubjectCode == subjectCode && package.Items.Any(y => y.PackageType == AllowPackageType)))
                    yield return EvvetiaValidatorMessage.GetByCode(107);
            }
        }

        /// <summary>
        /// The reserve flag is compared only on the mismatch path. When date, region and subject
        /// all match, Valid is returned whatever useReservePack is.
        /// </summary>
        public FullPackageValidateResult ValidateMetadata(FullPackageMetadata packageMetadata, DateTime examDate, int regionCode, int stationCode, int subjectCode, bool useReservePack)
        {
            if (packageMetadata.ExamDate == examDate &&
                packageMetadata.RegionCode == regionCode &&
                packageMetadata.SubjectCode == subjectCode)
                return FullPackageValidateResult.Valid;

            // Starts from Error and ORs in one flag per differing field, so callers can test each
            // flag separately. For example, a package with the wrong date and region returns Error
            // | InvalidDate | InvalidRegion.
            var result = FullPackageValidateResult.Error;
            if (packageMetadata.ExamDate != examDate)
                result |= FullPackageValidateResult.InvalidDate;
            if (packageMetadata.RegionCode != regionCode)
                result |= FullPackageValidateResult.InvalidRegion;
            if (packageMetadata.SubjectCode != subjectCode)
                result |= FullPackageValidateResult.SubjectCode;
            if (packageMetadata.IsReservePackage != useReservePack)
                result |= FullPackageValidateResult.InvalidReservePackageUsing;
            return result;
        }

        #region Checking packMetadata to PDF StationTypeItem

        public Item NotExistType(KeyValuePair<string, FullPackageMetadata> file)
        {
            // A null Items list is treated as empty, and Distinct lists each package type only
            // once.
            var packageMetadataTypes = file.Value.Items?.Select(x => x.PackageType).Distinct().ToList() ?? new List<PackageType>();
            // Aggregate without a seed throws on an empty sequence, which is why the Any guard
            // falls back to "-".
            var types = packageMetadataTypes.Any()
                ? packageMetadataTypes.Select(x => x.GetDescription(", ")).Aggregate((f, s) => f + ", " + s)
                : "-";
            // Format 00 pads the code to two digits, so region 7 becomes "07 - " followed by the
            // looked-up name.
            var regionName = $"{file.Value.RegionCode:00} - {file.Value.RegionCode.GetRegionName()}";
            var subjectName = $"{file.Value.SubjectCode:00} - {file.Value.SubjectCode.GetSubjectName()}";

            // The full path is the Item key and the whole pair is kept in Data, while the
            // displayed texts show only the file name via Path.GetFileName. CheckResult is fixed
            // at BadFile.
            return new Item(file.Key)
            {
                CheckResult = CheckRuleResult.BadFile,
                Text = $"{Path.GetFileName(file.Key)}.\n" +
                       $"Загрузка запрещена. В интернет-пакете отсутствуют материалы для текущего типа станции",
                DataError = new DataError()
                {
                    Title = "В интернет-пакете отсутствуют материалы для текущего типа станции",
                    RedText = $"Интернет-пакет не может быть загружен.\n" +
                              $"{Path.GetFileName(file.Key)}",
                    Header = $"В интернет-пакете отсутствуют материалы для станции. Загрузка невозможна.",
                    Text = $"Дальнейшие действия: \r\n" +
                           $"Обратитесь на горячую линию, сообщив:\r\n" +
                           $"- Ошибка: В интернет-пакете отсутствуют материалы для текущего типа станции.\r\n" +
                           $"- Имя файла: {Path.GetFileName(file.Key)}\r\n" +
                           $"- Сведения об интернет-пакете:\r\n" +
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
        /// Uses the same layout as NotExistType, but the caller supplies the mismatched-parameter
        /// wording, the header, the recommendation and the result kind. The detail text lists the
        /// package values next to the station's values.
        /// </summary>
        public Item InvalidMetadata(KeyValuePair<string, FullPackageMetadata> file, string invalidParamsMessage, string errorsMessage, string recomendationMessage, CheckRuleResult crr)
        {
            var regionName = $"{file.Value.RegionCode:00} - {file.Value.RegionCode.GetRegionName()}";
            var subjectName = $"{file.Value.SubjectCode:00} - {file.Value.SubjectCode.GetSubjectName()}";
            
            // Station-side values are read from Events.GetAuditoriumInfo at call time, not taken
            // from the arguments given to ValidateMetadata.
            var examInfo = Events.GetAuditoriumInfo();
            var stationRegionName = $"{examInfo.AuditoriumInfo.RegionCode:00} - {examInfo.AuditoriumInfo.RegionCode.GetRegionName()}";
            var stationSubjectName = $"{examInfo.SubjectCode.SubjectCode:00} - {examInfo.SubjectCode.SubjectName}";

            // The station code is printed with format 0000, so station 42 appears as "0042".
            return new Item(file.Key)
            {
                CheckResult = crr,
                Text = $"{Path.GetFileName(file.Key)}.\n" +
                       $"Загрузка запрещена. {invalidParamsMessage} интернет-пакета не соответствуют текущим настройкам станции",
                DataError = new DataError()
                {
                    Title = "Интернет-пакет не соответствует настройкам станции записи ответов",
                    RedText = $"Интернет-пакет не может быть загружен.\n" +
                              $"{Path.GetFileName(file.Key)}",
                    Header = errorsMessage,
                    Text = $"{recomendationMessage}\r\n" +
                           $"Если проблема не решена, обратитесь на горячую линию, сообщив: \r\n" +
                           $"- Ошибка: {invalidParamsMessage} интернет-пакета не соответствуют текущим настройкам станции.\r\n" +
                           $"- Имя файла: {Path.GetFileName(file.Key)}\r\n" +
                           $"- Сведения об интернет-пакете:\r\n" +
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
