using System;
using System.IO;
using System.Runtime.InteropServices;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Datasource;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Puts the bundled Segoe UI fonts into the font folder and registers them with GDI for this
    /// session.
    /// </summary>
    public class FontService
    {
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;
        private readonly ILogger _logger;

        public FontService(IEnvironmentSpecialFolder environmentSpecialFolder, ILogger logger)
        {
            _environmentSpecialFolder = environmentSpecialFolder;
            _logger = logger;
        }

        /// <summary>
        /// Проверяет наличие необходимых шрифтов
        /// Если их не одного, то пытается установить
        /// </summary>
        public bool CheckFont()
        {
            // True when a font is registered; the registration lasts for the session, so it is made
            // on every run.
            bool isInstall = false;
            try
            {
                var fontDir = new DirectoryInfo(_environmentSpecialFolder.FontPath);
                if (!Directory.Exists(fontDir.FullName))
                    fontDir.Create();
                // A font file is written only if it is missing, and registered on every run.
                if (!File.Exists(Path.Combine(fontDir.FullName, "segoeuil")))
                {
                    File.WriteAllBytes(Path.Combine(fontDir.FullName, "segoeuil"), Properties.Resources.segoeuil);
                }
                var answer1 = AddFontResource(Path.Combine(fontDir.FullName, "segoeuil"));
                // AddFontResource returns the number of fonts added; zero means registration
                // failed.
                isInstall |= answer1 > 0;
                if (!File.Exists(Path.Combine(fontDir.FullName, "Segoe_UI")))
                {
                    File.WriteAllBytes(Path.Combine(fontDir.FullName, "Segoe_UI"), Properties.Resources.Segoe_UI);
                }
                var answer2 = AddFontResource(Path.Combine(fontDir.FullName, "Segoe_UI"));
                isInstall |= answer2 > 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
                _logger.Error("Не удалось установить шрифт", false);
            }
            return isInstall;
        }

        [DllImport("gdi32.dll", EntryPoint = "AddFontResource", CharSet = CharSet.Auto)]
        public static extern int AddFontResource([In] [MarshalAs(UnmanagedType.LPWStr)] string lpFileName);
    }
}
