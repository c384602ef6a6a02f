/*
 * Keeps one process-wide ConfigurationItem holding the encryption, UI and exam types;
 * Configuration replaces it with a new item on each call, and UiType reads from it, so
 * Configuration must run before UiType is read.
 */
using System;
using Scheduler.Core.Enums;

namespace Evvetia.Common.Configurations
{
    public class ConfigurationService
    {
        public static void Configuration(EncryptionType encryptionType, UiTechnology uiType, ExamType examType)
        {
            ConfigurationItem = new ConfigurationItem
            {
                EncryptionType = encryptionType,
                UiType = uiType,
                ExamType = examType
            };
        }

        public static ConfigurationItem ConfigurationItem { get; set; }
        /// <summary>
        /// Throws NullReferenceException while ConfigurationItem is still null.
        /// </summary>
        public static UiTechnology UiType { get{ return ConfigurationItem.UiType;}}
    }

    [Serializable]
    public class ConfigurationItem
    {
        public EncryptionType EncryptionType { get; set; }
        public UiTechnology UiType { get; set; }
        public ExamType ExamType { get; set; }
    }
}
