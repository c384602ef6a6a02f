/*
 * Holds, in static state shared by every caller, the symmetric key metadata used for decryption
 * and the messages from its last load. Keys arrive as serialized metadata through SetKey or as a
 * password through SetKeyByPassword. SetKey checks the metadata against the auditorium settings
 * and, when online and saving, against the downloaded package. It collects the resulting messages
 * and stores the container through Events only when there are none. The read methods fetch the
 * stored container from Events on each call, and the type initializer fills the cached metadata
 * through RefreshKey, which checks the key again without saving it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Crypto.Infrastructure.KeyPassword;
using Evvetia.Crypto.Infrastructure.KeyPassword.Entities;
using Evvetia.Crypto.Interfaces;
using Evvetia.Creator.FullPackages;
using Evvetia.Entities.Packages;
using Evvetia.Serializer.Serializer;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core
{
    /// <summary>
    /// Класс работы со закрытым ключом
    /// </summary>
    public class AppConfigContainer
    {
        /// <summary>
        /// Static, so it is shared by all callers. SetKey, SetKeyByPassword and ClearKey empty it,
        /// and GetErrors hands out this same list.
        /// </summary>
        private static IList<EvvetiaValidatorMessage> _keyLoadErrors = new List<EvvetiaValidatorMessage>();
        private static KeyExchangeMetadata _keyMetadata;
        public static IBSerializer Serializer = AutofacBuilder.Get<IBSerializer>();
        /// <summary>
        /// Resolved from the service locator on every access rather than once.
        /// </summary>
        private static ISymmetricKeyContainerService SymmetricKeyContainerService => CommonServiceLocator
            .ServiceLocator
            .Current
            .GetInstance<ISymmetricKeyContainerService>();

        /// <summary>
        /// Fills the cache on first use of the type. If no stored container has status KeyLoaded,
        /// the cache stays null and each later GetContainerMetadata call tries RefreshKey again.
        /// </summary>
        static AppConfigContainer()
        {
            _keyMetadata = GetContainerMetadata();
        }

        /// <summary>
        /// Возвращает симметричные ключи
        /// </summary>
        /// <returns>Симметричные ключи</returns>
        public static KeyExchange[] GetKey()
        {
            var symmetricKeyContainer = Events.GetSymmetricKeyContainer();

            var symmetricKey = symmetricKeyContainer?.SymmetricKey;

            // Returns null, not an empty array, when there is no stored container or it has no
            // symmetric key.
            if (symmetricKey == null)
            {
                return null;
            }

            // Only key exchanges for the auditorium's current subject are returned.
            return symmetricKey.KeyExchanges
                .Where(keyExchangewFilter)
                .ToArray();
        }

        /// <summary>
        /// Возвращает ключ для проверки пароля на корректность
        /// </summary>
        public static byte[] GetPasswordKey()
        {
            var symmetricKeyContainer = Events.GetSymmetricKeyContainer();
            if (symmetricKeyContainer != null)
            {
                // The password key depends on exam date, region, station and subject, so an
                // auditorium with different values yields a different key from the same stored
                // password.
                var auditorium = Events.GetAuditoriumInfo();

                var decodedPasswordArgument = new DecodedPasswordArgument()
                {
                    ExamDate = auditorium.ExamDateDate,
                    RegionCode = auditorium.AuditoriumInfo.RegionCode,
                    StationCode = auditorium.AuditoriumInfo.StationCode,
                    SubjectCode = auditorium.SubjectCode.SubjectCode
                };
                return SymmetricKeyContainerService.GetPasswordKey(symmetricKeyContainer.KeyPassword, decodedPasswordArgument);
            }

            return null;
        }

        /// <summary>
        /// Возвращает статус ключа
        /// </summary>
        /// <returns></returns>
        public static KeyLoadStatus IsKeyToDecryptEvvetiaLoad()
        {
            var symmetricKeyContainer = Events.GetSymmetricKeyContainer();

            if (symmetricKeyContainer == null)
            {
                // With no stored container this reports NotLoaded. Otherwise it reports whatever
                // status the stored container carries.
                return KeyLoadStatus.NotLoaded;
            }

            return symmetricKeyContainer.Status;
        }

        /// <summary>
        /// Reads the subject code from the auditorium on each call, so a change of subject applies
        /// to the next GetKey without reloading the key.
        /// </summary>
        private static readonly Func<KeyExchange, bool> keyExchangewFilter = keys =>
        {
            return keys?.SubjectCode == Events.GetAuditoriumInfo().SubjectCode.SubjectCode;
        };

        /// <summary>
        /// Возвращает метаданные ключей загрузочного пакета
        /// </summary>
        /// <returns></returns>
        public static KeyExchangeMetadata GetContainerMetadata()
        {
            if (_keyMetadata == null)
            {
                RefreshKey();
            }

            return _keyMetadata;
        }

        /// <summary>
        /// Возвращает ошибки при загрузке и НЕзагрузке ключа
        /// </summary>
        public static IEnumerable<EvvetiaValidatorMessage> GetErrors()
        {
            return _keyLoadErrors;
        }

        /// <summary>
        /// Возвращает путь к файлу с ключом 
        /// </summary>
        public static string GetKeyFileName()
        {
            var result = String.Empty;
            if (Events.GetAuditoriumInfo() != null)
            {
                var filename = Events.GetAuditoriumInfo().FileKeyName;

                if (!String.IsNullOrEmpty(filename))
                {
                    // Keeps only the name part, e.g. "C:\keys\a.key" becomes "a.key". Without an
                    // auditorium or a file name the result stays empty.
                    result = Path.GetFileName(filename);
                }
            }

            return result;
        }

        /// <summary>
        /// Обновляет ключ 
        /// </summary>
        public static void RefreshKey()
        {
            var symmetricKeyContainer = Events.GetSymmetricKeyContainer();
            var path = Events.GetSymmetricKeyFileName();
            // Only a container already marked KeyLoaded is checked again. Passing false means
            // nothing is saved, but the error list is still replaced with fresh messages.
            if ((symmetricKeyContainer != null) && (symmetricKeyContainer.Status == KeyLoadStatus.KeyLoaded))
            {
                SetKey(symmetricKeyContainer.SymmetricKey, path, false);
            }
        }

        private static KeyExchangeMetadata TryDeserializeKey(byte[] keysData)
        {
            try
            {
                return Serializer.Deserialize<KeyExchangeMetadata>(keysData);
            }
            catch (Exception ex)
            {
                // Any deserialization failure is logged and turned into null, so SetKey treats
                // corrupt data like a missing key.
                AutofacBuilder.Get<ILogger>().Error(ex.Message, ex);
                return null;
            }
        }

        public static bool SetKey(byte[] keyMetaData, string fileName)
        {
            return SetKey(TryDeserializeKey(keyMetaData), fileName);
        }

        public static bool SetKey(KeyExchangeMetadata keyMetaData, string fileName, bool saveKey = true)
        {
            // The cache takes the new metadata, even null or invalid metadata, before any check
            // runs.
            _keyMetadata = keyMetaData;

            _keyLoadErrors.Clear();

            // Null metadata records message 101 and stores a null container under the file name,
            // replacing whatever key was stored before.
            if (keyMetaData == null)
            {
                _keyLoadErrors.Add(EvvetiaValidatorMessage.GetByCode(101));
                Events.SaveSymmetricKeyContainer(null, fileName);
                return false;
            }

            var auditorium = Events.GetAuditoriumInfo();

            // In online mode the date and region come from the downloaded package. Offline, and
            // online with no package loaded, they come from the auditorium settings.
            var examDate = Events.IsInternet() ? auditorium.FullPackage?.ExamDate ?? auditorium.ExamDateDate : auditorium.ExamDateDate;
            var regionCode = Events.IsInternet() ? auditorium.FullPackage?.RegionCode ?? auditorium.AuditoriumInfo.RegionCode : auditorium.AuditoriumInfo.RegionCode;
             
            // Checks date, region, subject and station, passing the online flag. Every message is
            // logged with its numeric type and kept.
            var checkMessages = VoiceApplicationContainer.Instance.KeyFullPackageValidator
                .ValidateKey(_keyMetadata, examDate,
                    regionCode, auditorium.SubjectCode.SubjectCode, auditorium.AuditoriumInfo.StationCode, Events.IsInternet());

            foreach (var checkMessage in checkMessages)
            {
                VoiceApplicationContainer.Instance.Logger.Info($"Ошибка загрузки ключа {(int)checkMessage.MessageType}");
                _keyLoadErrors.Add(checkMessage);
            }

            if (Events.IsInternet())
            {
                FullPackageMetadata fullPackageMetadata = null;

                // The check against the downloaded package runs only on a saving call. RefreshKey
                // passes false, so a refresh never opens the package file and only repeats the
                // date, region, station and subject checks. Without the package file the metadata
                // stays null, which the package check reports as message 107.
                if (saveKey)
                {
                    var fullPackagePath = VoiceApplicationContainer.Instance.FullPackageManager.GetFullPackage(auditorium);
                    if (File.Exists(fullPackagePath))
                    {
                        using (var stream = new FileStream(fullPackagePath, FileMode.Open, FileAccess.Read))
                        {
                            // Only the package metadata is read, with the hash check turned off.
                            fullPackageMetadata = CommonServiceLocator.ServiceLocator.Current.GetInstance<FullPackageSerialiser>().ReadFullPackageMetadata(stream, new FullPackageMetadataValidator()
                            {
                                IgnoreHash = true
                            });
                        }
                    }

                    var internetKeyMessages = VoiceApplicationContainer.Instance.KeyFullPackageValidator
                        .KeyValidForPackage(_keyMetadata, fullPackageMetadata, auditorium.SubjectCode.SubjectCode);

                    foreach (var keyMessage in internetKeyMessages)
                    {
                        VoiceApplicationContainer.Instance.Logger.Info($"Ошибка загрузки ключа {(int)keyMessage.MessageType}");
                        _keyLoadErrors.Add(keyMessage);
                    }
                }
            }

            // Saving needs an empty message list, while the return value only needs the absence of
            // Error messages. For example, a single non-Error message returns true but leaves the
            // key unsaved.
            if (saveKey && _keyLoadErrors.Count == 0)
            {
                Events.SaveSymmetricKeyContainer(new SymmetricKeyContainer(keyMetaData, new byte[]{}), fileName);
            }

            return _keyLoadErrors.All(x => x.CheckResult != CheckRuleResult.Error);
        }

        /// <summary>
        /// Stores the password with no metadata and no validation, and resets the cached metadata
        /// and messages.
        /// </summary>
        public static void SetKeyByPassword(byte[] password, string fileName)
        {
            _keyMetadata = null;
            _keyLoadErrors.Clear();
            Events.SaveSymmetricKeyContainer(new SymmetricKeyContainer(null, password), fileName);
        }

        /// <summary>
        /// Очистка информации о симметричном ключе
        /// </summary>
        public static void ClearKey()
        {
            // Drops the cache and messages and stores a null container with no file name.
            _keyMetadata = null;
            _keyLoadErrors.Clear();
            Events.SaveSymmetricKeyContainer(null, null);
        }
    }
}
