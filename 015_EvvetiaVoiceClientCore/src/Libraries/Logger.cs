/*
 * Writes the station's log through one log4net logger named "Voice". The first Logger created in
 * the process loads log4net's settings from the configuration file, and every later instance
 * reuses them. Most overloads map straight to a log4net level: LoggerState picks Info or Error by
 * its result flag, and Error with an exception can also pass the message to ErrorUI subscribers.
 * GetLogPath reports where the file appenders write.
 */
using System;
using System.IO;
using System.Linq;
using Evvetia.Common.Infrastructure;
using log4net;
using log4net.Appender;
using log4net.Config;

namespace Logger.Logger
{
    /// <summary>
    /// The station's log over log4net, configured from the program's configuration file; errors
    /// meant for the user are also raised through ErrorUI.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly object Sync = new object();
        private static bool _configured;
        private readonly ILog _log;

        public Logger()
        {
            // The lock and the static flag keep XmlConfigurator.Configure to a single call, even
            // when loggers are created on several threads at once.
            lock (Sync)
            {
                if (!_configured)
                {
                    XmlConfigurator.Configure();
                    _configured = true;
                }
            }
            _log = LogManager.GetLogger("Voice");
        }

        public event Action<string> ErrorUI;

        public void Error(Exception exception, bool displayOnUI = true)
        {
            // The exception is logged whether or not the UI is told; with displayOnUI false, or
            // with no ErrorUI handler, nothing else happens.
            _log.Error(exception.Message, exception);
            if (displayOnUI)
                ErrorUI?.Invoke(exception.Message);
        }

        public void Error(string message, Exception twainException) => _log.Error(message, twainException);

        /// <summary>
        /// Environment.StackTrace is taken here, so the appended trace starts with this logger's
        /// own frames before the caller's.
        /// </summary>
        public void Error(string message, bool showStack = true) => _log.Error(showStack ? message + Environment.NewLine + Environment.StackTrace : message);

        public void LoggerState(Exception exe) => _log.Error(exe.Message, exe);

        public void LoggerState(object sender, string item, bool result) => LoggerState(sender?.GetType().Name, item, result);

        /// <summary>
        /// A true result logs "sender: item" at Info and a false one logs the same text at Error; a
        /// null sender from the object overloads leaves the part before the colon empty.
        /// </summary>
        public void LoggerState(string sender, string item, bool result)
        {
            if (result)
                _log.Info($"{sender}: {item}");
            else
                _log.Error($"{sender}: {item}");
        }

        public void LoggerState(object sender, string item, bool result, string message) =>
            LoggerState(sender?.GetType().Name, $"{item} {message}", result);

        public void Debug(string format, params object[] args) => _log.DebugFormat(format, args);

        public void Info(string message) => _log.Info(message);

        public void Info(string message, params object[] param) => _log.InfoFormat(message, param);

        public void Debug(Exception format) => _log.Debug(format.Message, format);

        public void Debug(string format) => _log.Debug(format);

        public void Debug(object format) => _log.Debug(format);

        /// <summary>
        /// The file of the first file appender, or a file in the temporary folder when there is none
        /// </summary>
        public string GetLogPath() =>
            LogManager.GetRepository().GetAppenders().OfType<FileAppender>().Select(x => x.File).FirstOrDefault()
            ?? Path.Combine(Path.GetTempPath(), "voice.log");
    }
}
