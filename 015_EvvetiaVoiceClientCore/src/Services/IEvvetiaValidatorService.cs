using System;
using System.Collections.Generic;
using Evvetia.Entities.Entity;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет методы, свойства и события для проверки файлов с КИМ
    /// </summary>
    public interface IEvvetiaValidatorService
    {
        /// <summary>
        /// Событие, возникающее при возникновении проверки КИМ
        /// </summary>
        event Action<string, CheckRuleResult, bool, DataError> Message;

        /// <summary>
        /// Проверяет указанные КИМ, а также отображает окно выбора экзамена
        /// </summary>
        /// <param name="kims">Проверяемые КИМ</param>
        /// <returns>true, если проверка завершена успешно</returns>
        bool Validate(IEnumerable<IEvvetiaValidationItem> kims, bool emptyCd);

        /// <summary>
        /// Проверяет полный пакет с КИМ
        /// </summary>
        /// <param name="header">Проверяемый КИМ</param>
        /// <returns>true, если проверка проверка была успешна</returns>
        bool ValidateOG(EvvetiaHeader header);

        /// <summary>
        /// Validates a task header against the key date, an optional alternative exam date, the
        /// region and the subject, and reports problems through the callback.
        /// </summary>
        bool ValidateEvvetia(EvvetiaHeader header,
                         DateTime keyDate, DateTime? alternativeExamDate,
            int regionCode, int subjCode,
            string keyFileName,
            Action<string, CheckRuleResult, bool, DataError> message);

        /// <summary>
        /// Outputs the corrected set of tasks alongside the overall result.
        /// </summary>
        bool ValidateEvvetiaPackage(IEnumerable<Tuple<string, byte[]>> evvetiaPackage,
                                out List<Tuple<string, byte[]>> correctedKims);
    }
}
