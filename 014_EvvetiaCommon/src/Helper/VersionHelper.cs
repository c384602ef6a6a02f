using System.Reflection;
using Evvetia.Common.Attributes;

namespace Evvetia.Common.Helper
{
    /// <summary>
    /// Версия приложения по его сборке
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// Major.Minor.Build
        /// </summary>
        public static string ApplicationVersion(Assembly assembly) => assembly.GetName().Version.ToString(3);

        public static string ApplicationVersion(Assembly assembly, string format) => string.Format(format, ApplicationVersion(assembly));

        public static string ApplicationVersionFull(Assembly assembly) => assembly.GetName().Version.ToString();

        /// <summary>
        /// The version of the database: the assembly's DataBaseVersion, else Major.Minor with two
        /// digits of minor ("1.05"), the form in which old database files are recognised.
        /// </summary>
        public static string ApplicationVersionForDBFull(Assembly assembly)
        {
            var attribute = assembly.GetCustomAttribute<DataBaseVersion>();
            if (attribute != null)
                return attribute.Version;
            var version = assembly.GetName().Version;
            return $"{version.Major}.{version.Minor:00}";
        }
    }
}
