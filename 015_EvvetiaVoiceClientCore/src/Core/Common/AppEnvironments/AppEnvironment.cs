/*
 * Groups process-level actions for the client. It restarts or exits the application after
 * disposing SingleRun, switches the current thread to ru-ru with dd.MM.yyyy dates, reports the
 * entry assembly version, and maps the Windows version onto OsVersionVoice.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;

namespace Evvetia.Voice.Client.Core.Core.Common.AppEnvironments
{
    public class AppEnvironment : IAppEnvironment, IAutoRegystry<IAppEnvironment>
    {
        private readonly ILogger _logger;

        public AppEnvironment(ILogger logger)
        {
            _logger = logger;
        }

        public void Restart()
        {
            // SingleRun is disposed before Application.Restart, which launches a new instance and
            // closes this one.
            SingleRun.Dispose();
            Application.Restart();
        }

        public void Exit()
        {
            SingleRun.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Only the calling thread is affected. Both long and short dates become dd.MM.yyyy, and
        /// passing false ignores the user's own ru-ru overrides.
        /// </summary>
        public void SetCulture()
        {
            var format = new System.Globalization.DateTimeFormatInfo
            {
                LongDatePattern = @"dd.MM.yyyy",
                ShortDatePattern = @"dd.MM.yyyy"
            };
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ru-ru", false)
            {
                DateTimeFormat = format
            };
        }

        public Version ApplicationVersion => System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

        public string Build()
        {
            _logger.Info($"Last Build - {ApplicationVersion}");
            return ApplicationVersion.ToString();
        }

        /// <summary>
        /// Only exact major.minor pairs match: 5.1 maps to WinXp, 6.0 to Vista and 6.1 to Win7.
        /// Anything else, such as 6.2 or 10.0, yields None.
        /// </summary>
        public OsVersionVoice CurrentOperatingSystem()
        {
            if (Environment.OSVersion.Version.Major == 5 &&
                Environment.OSVersion.Version.Minor == 1)
            {
                return OsVersionVoice.WinXp;
            }

            if (Environment.OSVersion.Version.Major == 6 &&
                Environment.OSVersion.Version.Minor == 0)
            {
                return OsVersionVoice.Vista;
            }

            if (Environment.OSVersion.Version.Major == 6 &&
                Environment.OSVersion.Version.Minor == 1)
            {
                return OsVersionVoice.Win7;
            }

            return OsVersionVoice.None;
        }
        public bool RecordChange { get; set; }
        
    }
}
