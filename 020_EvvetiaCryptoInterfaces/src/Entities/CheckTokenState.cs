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

    }
}
