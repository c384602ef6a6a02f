/*
 * Exception type that can be raised with a message alone or with the inner exception that caused
 * it.
 */
using System;

namespace Evvetia.Crypto.Interfaces.Exceptions
{
    public class CryptoServiceException : Exception
    {
        public CryptoServiceException(string message) : base(message)
        {
        }

        public CryptoServiceException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
