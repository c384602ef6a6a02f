/*
 * Exception thrown when loading a key password fails. It carries a ValidatorMessageTypes value so
 * the caller can read why.
 */
#region

using System;
using Evvetia.ValidationMessage.Enums;

#endregion

namespace Evvetia.Crypto.PasswordKeyServices.Execptions
{
    public class KeyPasswordLoadException : Exception
    {
        public ValidatorMessageTypes ValidatorMessage { get; private set; }

        public KeyPasswordLoadException(ValidatorMessageTypes validatorMessage)
        {
            ValidatorMessage = validatorMessage;
        }
    }
}
