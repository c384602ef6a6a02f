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
        /// Ключ доступа к ЭМ загружен
        /// </summary>
        KeyLoaded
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
