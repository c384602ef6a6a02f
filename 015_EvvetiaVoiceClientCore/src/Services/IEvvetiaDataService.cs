using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evvetia.Entities.Entity;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Datasource.Data;


namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет свойства и методы для управлением данных о КИМ в процессе выполнения экзамена
    /// </summary>
    public interface IEvvetiaDataService
    {
        /// <summary>
        /// Событие, происходящее при возникновении ошибки приложения
        /// </summary>
        event Action<string, CheckRuleResult, DataError> Message;

        /// <summary>
        /// Контейнер с данными об экзамене
        /// </summary>
        EvvetiaDataContainer Container { get; }

        /// <summary>
        /// Асинхронно расшифровывает файлы с КИМ
        /// </summary>
        /// <param name="evvetiaOnDisk">Расшифровываемые КИМ</param>
        /// <param name="owner">Родительское окно</param>
        /// <returns>true, если файлы были расшифрованы успешно</returns>
        Task<bool> DecryptFiles(IEnumerable<IEvvetiaValidationItem> evvetiaOnDisk,IntPtr owner);

        /// <summary>
        /// Decrypts named task byte arrays synchronously; the result reports success.
        /// </summary>
        bool DecryptPackage(IEnumerable<Tuple<string, byte[]>> kims, IntPtr owner);
    }
}
