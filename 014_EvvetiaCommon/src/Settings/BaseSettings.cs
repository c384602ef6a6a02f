/*
 * Builds the application's folder and file paths under a data folder taken from the DataFolder app
 * setting, and reads the certificate store location from configuration. Every property is static
 * and recomputed on each access: DataFolder is resolved again each time, so a changed setting or a
 * missing folder takes effect at once.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Common.Messages;

namespace Evvetia.Common.Settings
{
    public class BaseSettings
    {
        public static string DataFolder
        {
            get
            {
                // The setting may hold an absolute path or a path relative to the application.
                var dataFolder = ConfigurationManager.AppSettings["DataFolder"];
                // A path that exists as given wins; otherwise the setting is tried relative to the
                // application base directory. Example: setting Data with base directory C:\App\
                // returns C:\App\Data if that folder exists.
                if (Directory.Exists(dataFolder))
                    return dataFolder;

                // The ?? "" keeps Path.Combine from receiving null. When the setting is missing,
                // the combined path is the base directory itself, and that is returned.
                if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory ?? "",
                        dataFolder ?? "")))
                    return Path.Combine(AppDomain.CurrentDomain.BaseDirectory ?? "", dataFolder ?? "");
                
                // When neither path exists, listeners are notified through GlobalMessages and null
                // is returned. Properties that pass null to Path.Combine then throw
                // ArgumentNullException.
                GlobalMessages.Instance().DataFolderNotExist();
                return null;
            }

        }

        /// <summary>
        /// Getters that go through GetPath create the folder on first access. ExportInfo,
        /// EvvetiaDataBaseInfo, VoiceDbPath, GIA9DbPath and MasterKeys do not create anything.
        /// </summary>
        public static string LayerFolder
        {
            get{ return
                GetPath(
                   Path.Combine( DataFolder, "Layer"));
            }
        }
        public static string ExportInfo
        {
            get{
                return Path.Combine( DataFolder, "ExportInfo");
            }
        }

        public static string EvvetiaDataBaseInfo
        {
            get
            {
                return Path.Combine(DataFolder, "EvvetiaDataBaseInfo");
            }
        }
        public static string OriginalEvvetia
        {
            get
            {
                // The nested Path.Combine gives
                // DataFolder\Electronic_EVVETIA\EVVETIA_OriginalEVVETIA, and GetPath creates both
                // levels if they are missing.
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_OriginalEVVETIA")));
            }
        }

        public static string Temp
        {
            get { return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "Temp"))); }
        }

        public static string OriginalVoiceEvvetia
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_OriginalVoiceEVVETIA")));
            }
        }
        public static string OriginalGia9Evvetia
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_OriginalGia9Evvetia")));
            }
        }
        public static string EvvetiaEncoded
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_encoded")));
            }
        }
        public static string EvvetiaEncodedVoice
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_encodedVoice")));
            }
        }
        public static string EvvetiaKeys
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_keys")));
            }
        }
        public static string PrepareEvvetia
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_PrepareEVVETIA")));
            }
        }
        public static string PrepareVoiceEvvetia
        {
            get { return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_PrepareVoiceEVVETIA"))); }
        }
        public static string PrepareGia9Evvetia
        {
            get { return GetPath(Path.Combine(DataFolder, Path.Combine("Electronic_EVVETIA", "EVVETIA_PrepareGia9Evvetia"))); }
        }
        public static string FederalJournal
        {
            get
            {
                // Only the Electronic_EVVETIA folder is created. The file name is FederalJournal
                // followed by the local date as yyyy_MM_dd, so the path changes each day.
                return GetPath(Path.Combine(DataFolder, "Electronic_EVVETIA")) +
                       string.Format("\\FederalJournal{0}.xml", DateTime.Now.ToString("yyyy_MM_dd"));
            }
        }
        public static string AdminCerInfo
        {
            get
            {
                // For file paths like this one, only the parent folder is created; the file itself
                // is left to callers.
                return GetPath(Path.Combine(DataFolder, "Electronic_EVVETIA")) + "\\AdminCerInfo.xml";
            }
        }
        public static string Passwords
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, "Electronic_EVVETIA")) + "\\passwords.txt";
            }
        }

        public static StoreLocation CertificateStorage
        {
            get
            {
                // Only the exact, case-sensitive value LocalMachine selects the machine store. Any
                // other value, or a missing setting, gives CurrentUser.
                return ConfigurationManager.AppSettings["StoreLocation"] == "LocalMachine" ? StoreLocation.LocalMachine : StoreLocation.CurrentUser;

            }
        }

        public static string SheduleSetting
        {
            get
            {
                return GetPath(Path.Combine(DataFolder, "Electronic_EVVETIA")) + "\\timesone.txt";
            }
        }
        public static string VoiceDbPath
        {
            get{
                return Path.Combine(DataFolder, "VoiceDb");
            }
        }
        public static string GIA9DbPath
        {
            get
            {
                return Path.Combine(DataFolder, "GIA9Db");
            }
        }
        public static string MasterKeys
        {
            get
            {
                return Path.Combine(DataFolder, "MasterKeys");
            }
        }
        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders, so a nested path is made
        /// in one call.
        /// </summary>
        private static string GetPath(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
