using Evvetia.Extension;
using Evvetia.ValidationMessage.Enums;

namespace Evvetia.ValidationMessage
{
    /// <summary>
    /// Этот интерфейс нужно имплементировать в пакеты для валидации сообщений (ошибок)
    /// </summary>
    public interface IEvvetiaValidatorMessage
    {
        /// <summary>
        /// Этот метод нужно вызывать из метода static void Main (при инициализации)
        /// </summary>
        void EvvetiaValidatorMessageInitialize();

        /// <summary>
        /// Получить сообщение по типу кода ошибки
        /// </summary>
        /// <param name="errorcode">Типа кода ошибки</param>

        string GetByCode(ValidatorMessageTypes errorcode);
    }
}
