/*
 * Contract for checking key password bytes against a subject and an optional position, which
 * returns a ValidatorMessageTypes result and notifies OnCheckKeyPassword subscribers.
 */
#region

using System;
using Evvetia.ValidationMessage.Enums;

#endregion

namespace Evvetia.Crypto.PasswordKeyServices
{
    public interface IKeyPasswordService
    {
        event Action<byte[], string> OnCheckKeyPassword;
        ValidatorMessageTypes LoadKey(byte[] file, string filename, int subjectCode, int positionNumber);
        ValidatorMessageTypes LoadKey(byte[] file, string filename, int subjectCode);
    }
}
