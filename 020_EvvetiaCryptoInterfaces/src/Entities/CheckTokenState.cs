namespace Evvetia.Crypto.Interfaces.Entities
{
    /// <summary>
    /// Values are powers of two so several states can be combined as bit flags.
    /// </summary>
    public enum CheckTokenState
    {
        /// <summary>
        /// Хороший
        /// </summary>
        Good              = 1,

        /// <summary>
        /// Нет доступа  
        /// </summary>
        BadAccess         = 2,

        /// <summary>
        /// Плохой пароль
        /// </summary>
        BadPassword       = 4,

        /// <summary>
        /// Плохой симметричный ключ
        /// </summary>
        BadSymmetricKey   = 8,

        /// <summary>
        /// Оборвано пользователем
        /// </summary>
        Abort             = 16,

        /// <summary>
        /// Неможет установить лицензию
        /// </summary>
        BadLicensing      = 32,

        /// <summary>
        /// Distinct from BadSymmetricKey: an error while processing rather than a wrong key.
        /// </summary>
        ErrorSymmetricKey = 64,
        GeneralError      = 128,

        /// <summary>
        /// Checked separately so an expired certificate is reported even when access succeeds.
        /// </summary>
        CertificateExpired = 256,

        /// <summary>
        /// Names of the token check (012) and of the station's log-in dialog: aliases where a state
        /// above means the same.
        /// </summary>
        Ok = Good,
        CheckTokenSuccessfully = Good,
        Denied = BadPassword,
        RuntimeError = GeneralError,

        /// <summary>
        /// Ошибка криптопровайдера: лицензия или пробное шифрование
        /// </summary>
        CspError = 512,

        /// <summary>
        /// Контейнер не выбран или не проверен
        /// </summary>
        CheckContainerFail = 1024,

        /// <summary>
        /// Проверка не выполнялась
        /// </summary>
        InitilizationError = 2048,

    }
}
