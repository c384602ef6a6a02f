using System.Collections.Generic;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.ValidationMessage;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет свойства и методы для валидации ключа
    /// </summary>
    public interface IKeyValidatorService
    {
        /// <summary>
        /// Валидирует указанный ключ
        /// </summary>
        /// <param name="key">Валидируемый ключ</param>
        IEnumerable<EvvetiaValidatorMessage> Validate(KeyExchangeMetadata key);
    }
}
