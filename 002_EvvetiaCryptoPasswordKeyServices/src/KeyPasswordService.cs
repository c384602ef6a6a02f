/*
 * Checks key password bytes before handing them to OnCheckKeyPassword subscribers. The
 * four-argument LoadKey decodes the bytes and requires an item that matches the subject. Unless
 * positionNumber is int.MinValue, it also requires an item that matches both the position and the
 * subject. The three-argument overload passes int.MinValue to skip the position check. Validation
 * runs only while at least one subscriber is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Crypto.Infrastructure.KeyPassword.Entities;
using Evvetia.Crypto.PasswordKeyServices.Execptions;
using Evvetia.ValidationMessage.Enums;

namespace Evvetia.Crypto.PasswordKeyServices
{
    public class KeyPasswordService : IKeyPasswordService
    {
        public event Action<byte[], string> OnCheckKeyPassword;

        public ValidatorMessageTypes LoadKey(byte[] keyPassword, string filename, int subjectCode, int positionNumber)
        {
            try
            {
                // With no subscribers, nothing is decoded or checked, and Success is returned for
                // any input.
                if (OnCheckKeyPassword != null)
                {
                    var decodePassword = DecodedPasswordDecoder.Decode(keyPassword);
                    if (!ValidateBySubject(subjectCode, decodePassword))
                    {
                        // When a check fails, subscribers receive the four bytes of -1 with the
                        // filename, in place of the key.
                        OnCheckKeyPassword(BitConverter.GetBytes(-1), filename);
                        return ValidatorMessageTypes.DevicePasswordSubjectNotMatch;
                    }

                    // Items of both Position and IP type are accepted here, and any mismatch
                    // returns DevicePasswordIPAddressNotMatch.
                    if (positionNumber != int.MinValue && !ValidateByAuditory(positionNumber, subjectCode, decodePassword))
                    {
                        OnCheckKeyPassword(BitConverter.GetBytes(-1), filename);
                        return ValidatorMessageTypes.DevicePasswordIPAddressNotMatch;
                    }
                }
                OnCheckKeyPassword?.Invoke(keyPassword, filename);
                return ValidatorMessageTypes.Success;
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by a subscriber, is written to the console
                // and replaced by a KeyPasswordLoadException holding DevicePasswordInvalid,
                // without the original kept as an inner exception.
                Console.WriteLine(e);
                throw new KeyPasswordLoadException(ValidatorMessageTypes.DevicePasswordInvalid);
            }
        }

        public ValidatorMessageTypes LoadKey(byte[] keyPassword, string filename, int subjectCode)
        {
            return LoadKey(keyPassword, filename, subjectCode, int.MinValue);
        }

        /// <summary>
        /// Returns true at the first IDecodedPasswordPosition of type Position or IP whose
        /// ComputerPosition and SubjectCode both match. An empty sequence gives false.
        /// </summary>
        private bool ValidateByAuditory(int positionNumber, int subjectCode, IEnumerable<DecodedPasswordItems> pass)
        {
            foreach (var passwordItem in pass)
            {
                if (passwordItem is IDecodedPasswordPosition positionPassword)
                    if (positionPassword.PasswordType == PasswordType.Position ||
                        positionPassword.PasswordType == PasswordType.IP)
                    {
                        if (positionPassword.ComputerPosition == positionNumber &&
                            positionPassword.SubjectCode == subjectCode)
                        {
                            return true;
                        }
                    }
            }

            return false;
        }

        /// <summary>
        /// True if any decoded item is a Subject entry with the given code. An empty sequence gives
        /// false.
        /// </summary>
        private bool ValidateBySubject(int subjectCode, IEnumerable<DecodedPasswordItems> pass)
        {
            return pass.Any(x => x.PasswordType == PasswordType.Subject && x.SubjectCode == subjectCode);
        }
    }
}
