/*
 * Logging contract: error, state, debug and info writes, the log location, and an ErrorUI event
 * carrying message text.
 */
using System;

namespace Evvetia.Common.Infrastructure
{


    public interface ILogger
    {

        /// <summary>
        /// The default of displayOnUI (true) is compiled into callers that use this interface,
        /// whatever an implementation declares.
        /// </summary>
        void Error(Exception exception, bool displayOnUI = true);
        void Error(string message, Exception twainException);
        void Error(string message, bool showStack = true);

        void LoggerState(Exception exe);
        /// <summary>
        /// Overloads take the sender as an object or a string, with or without a message; a string
        /// argument binds to the string overload.
        /// </summary>
        void LoggerState(object sender, string item, bool result);
        void LoggerState(string sender, string item, bool result);
        void LoggerState(object sender, string item, bool result, string message);


        /// <summary>
        /// The params overload and Debug(string) both accept a single string; the compiler picks
        /// Debug(string) when no further arguments follow.
        /// </summary>
        void Debug(string format, params object[] args);
        void Info(string message);
        void Info(string message, params object[] param);
        void Debug(Exception format);
        void Debug(string format);
        void Debug(object format);

        string GetLogPath();

        /// <summary>
        /// Carries a message string for display.
        /// </summary>
        event Action<string> ErrorUI;
    }
}
