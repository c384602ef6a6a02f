/*
 * Wraps the creation and throwing of several standard exceptions so callers can raise them with
 * one call, passing the text through as the constructor argument.
 */
using System;
using System.IO;

namespace Evvetia.Common.Exceptions
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// The argument goes to ArgumentNullException's single-string constructor, which treats it
        /// as the parameter name rather than the message.
        /// </summary>
        public static void ThrowArgumentNullException(string exception)
        {
            // These methods always throw, but being void, the compiler still treats the code after
            // a call as reachable, so callers may need their own return or throw.
            throw new ArgumentNullException(exception);
        }

        public static void ThrowArgumentException(string exception)
        {
            throw new ArgumentException(exception);
        }

        public static void ThrowFileNotFoundException(string exception)
        {
            throw new FileNotFoundException(exception);
        }

        public static void ThrowDirectoryNotFoundException(string exception)
        {
            throw new DirectoryNotFoundException(exception);
        }

        public static void ThrowOutOfMemoryException(string exception)
        {
            throw new OutOfMemoryException(exception);
        }

        public static void ThrowUnauthorizedAccessException(string exception)
        {
            throw new UnauthorizedAccessException(exception);
        }
        }
}
