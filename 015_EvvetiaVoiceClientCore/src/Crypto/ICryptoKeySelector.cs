using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;

namespace Evvetia.Voice.Client.Core.Crypto
{

    /// <summary>
    /// Предоставляет методы и свойства для определения ключа шифрования и расшифрования
    /// </summary>
    public interface ICryptoKeySelector
    {
        /// <summary>
        /// Возвращает список доступных для использования ключей для экзамена
        /// </summary>
        KeyExchange[] GetAvalibleKeys();

        /// <summary>
        /// Получает текущий ключ шифрования
        /// </summary>
        byte[] GetKey();
    }
}
