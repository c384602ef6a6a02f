/*
 * Message-only ApplicationException; the constructor just forwards the message to its base.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public class EvvetiaDecryptException : ApplicationException
    {
        public EvvetiaDecryptException(string message) : base(message)
        {
        }
    }
}
