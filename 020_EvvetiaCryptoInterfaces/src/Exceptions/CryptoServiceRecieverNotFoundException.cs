/*
 * Exception type built with no argument, with a message, or with a message and an inner cause.
 */
using System;

namespace Evvetia.Crypto.Interfaces.Exceptions
{
    public class CryptoServiceRecieverNotFoundException : Exception
    {
        /// <summary>
        /// The base Exception supplies its default message here.
        /// </summary>
        public CryptoServiceRecieverNotFoundException() { }
        public CryptoServiceRecieverNotFoundException(string message) : base(message) { }
        public CryptoServiceRecieverNotFoundException(string message, Exception exception) : base(message, exception) { }
    }
}
