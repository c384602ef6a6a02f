/*
 * Exception types for the GOST crypto layer, one for each failing step (session key, public key,
 * encryption, decryption, certificate context), each carrying only a message; DebugError wraps the
 * last Win32 error as an exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Evvetia.Crypto.Gost.Exceptions
{
    public class SessionKeyException : Exception
    {
        public SessionKeyException(string message) : base(message) { }
    }

    public class PublicKeyException : Exception
    {
        public PublicKeyException(string message) : base(message) { }
    }

    public class EncryptMessageException : Exception
    {
        public EncryptMessageException(string message) : base(message) { }
    }

    public class DecryptMessageException : Exception
    {
        public DecryptMessageException(string message) : base(message) { }
    }

    public class CertificateContextException : Exception
    {
        public CertificateContextException(string message) : base(message) { }

        /// <summary>
        /// Takes the inner exception's message as its own; a null inner throws
        /// NullReferenceException before the base constructor runs.
        /// </summary>
        public CertificateContextException(Exception inner) : base(inner.Message, inner) { }
    }

    /// <summary>
    /// Последняя ошибка криптопровайдера
    /// </summary>
    public static class DebugError
    {
        public static Exception GetError() => new Win32Exception(Marshal.GetLastWin32Error());
    }
}
