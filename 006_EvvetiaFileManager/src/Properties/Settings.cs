using System.Configuration;

namespace Evvetia.FileManager.Properties
{
    /// <summary>
    /// Пользовательские настройки удаления устаревших данных
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Искать устаревшие данные при запуске
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckForObsolete
        {
            get => (bool)this[nameof(CheckForObsolete)];
            set => this[nameof(CheckForObsolete)] = value;
        }
    }
}
