namespace Evvetia.Crypto.Interfaces
{
    /// <summary>
    /// Tells the caller what extra material, if any, must be supplied before a key can be used.
    /// </summary>
    public enum KeyLoadStatus  
    {
        /// <summary>
        /// Не требуется материал
        /// </summary>
        None,

        /// <summary>
        /// Нужна загрузка из файла
        /// </summary>
        LoadFile,

        /// <summary>
        /// Нужна загрузка - Пароль
        /// </summary>
        LoadPassword,

        /// <summary>
        /// Ключ доступа к ЭМ не загружен
        /// </summary>
        NotLoaded,

        /// <summary>
        /// Ключ доступа к ЭМ загружен из файла
        /// </summary>
        KeyLoaded,

        /// <summary>
        /// Загружен ключ по паролю
        /// </summary>
        Password,

        NoGts,
        OnlyFromArchive,
        WithCryptopro,

        // Names of the same states in the station's views.
        Empty = NotLoaded,
        Key = KeyLoaded,
        Success = KeyLoaded,
        Ok = KeyLoaded,
        StringKey = Password
    }

    /// <summary>
    /// Pairs a load state with the key bytes.
    /// </summary>
    public class LoadedKey
    {
        public KeyLoadStatus LoadStatus    { get; set; }
        public byte[]        Key           { get; set; }
    }

}
