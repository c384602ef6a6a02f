using System;

namespace Evvetia.Crypto.Interfaces.Exceptions
{
    public class AgreeKeyContextException : Exception
    {
        /// <summary>
        /// The only constructor takes an inner exception; there is no message-only form.
        /// </summary>
        public AgreeKeyContextException(string message, Exception exception) : base(message, exception) { }
    }
}
