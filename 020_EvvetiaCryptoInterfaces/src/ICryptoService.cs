using Evvetia.Crypto.Interfaces.Entities;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Interfaces
{
    /// <summary>
    /// Holds a loaded container and session keys; dispose to release them.
    /// </summary>
    public interface ICryptoService : IDisposable
    {
        IEnumerable<ICspProvider> GetContainerNames();
        /// <summary>
        /// Password is optional because some containers need none; returns false when loading
        /// fails.
        /// </summary>
        bool LoadContainer(ICspProvider container, string password = null); 

        bool IsContainerLoaded { get; }

      

        /// <summary>
        /// Шифрование данных
        /// </summary>
        /// <param name="data">Данные для шифрования</param>
        /// <param name="salt">Добавлять ли проверочную соль, для контроля правильности шифрования/дешифрования</param>
        /// <returns></returns>
        byte[] Encrypt(byte[] data, bool salt, int? keyId = null, Action<int> progress = null);

        /// <summary>
        /// Расшифрование данных
        /// </summary>
        /// <param name="data">Данные для расшифровывания</param>
        /// <returns>Расшифрованные данные</returns>
        byte[] Decrypt(byte[] data, int? keyId = null);

        /// <summary>
        /// Расшифровывание данных с проверкой соли
        /// </summary>
        /// <param name="data">Данные для расшифровывания</param>
        /// <param name="checkResult">Проверь результат расшифровывания</param>
        /// <returns></returns>
        byte[] DecryptWithSalt(byte[] data, bool checkResult, int? keyId = null);

        /// <summary>
        /// Экспорт ключа сессии в сертификат
        /// </summary>
        /// <param name="certificate">Сертификат для экспорта ключа сессии</param>
        /// <returns></returns>
        ExportedKey ExportSessionKey(X509Certificate2 certificate, int? keyId = null);

        /// <summary>
        /// Импорт ключа сессии
        /// </summary>
        /// <param name="exportedKey">Данные по ключу сессии</param>
        void ImportSessionKey(ExportedKey exportedKey);

        /// <summary>
        /// Packs data with one exported key per certificate; output matches the EncryptConverter
        /// layout.
        /// </summary>
        byte[] EncryptMessage  (byte [  ]                       data,        IEnumerable<X509Certificate2> certificate, CryptoProgressDelegate progress = null);
        /// <summary>
        /// Needs a loaded container whose certificate is among the recipients.
        /// </summary>
        byte[] DecryptMessage  (byte [  ]                       data,                                                   CryptoProgressDelegate progress = null);

        /// <summary>
        /// Установка пароля для проверки
        /// </summary>
        /// <param name="password"></param>
        void SetPassword(byte[] password);

        /// <summary>
        /// Установка пароли для проверки
        /// </summary>
        /// <param name="password"></param>
        void SetPassword(string password);

        /// <summary>
        /// Certificate of the currently loaded container.
        /// </summary>
        X509Certificate2 GetCertificate();
        X509Certificate2 GetCertificate(ICspProvider container, string password = null);

        ICspProvider GetContainer { get; }


        /// <summary>
        /// Wraps an arbitrary item as the given provider type.
        /// </summary>
        ICspProvider Convert<T>(object item) where T : ICspProvider;

    }
}
