/*
 * Answers lookups over a password blob. Each public method decodes the blob with
 * DecodedPasswordDecoder.Decode and keeps records of one PasswordType for the argument's subject.
 * Distribution and reserve lookups also narrow by computer position. GetPasswordKey passes the
 * first matching password, together with the argument's region, station, date and subject, to
 * KeyPasswordExtensions.Decode. Most failures come back as null rather than as exceptions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evvetia.Crypto.Infrastructure.KeyPassword.Entities;
using Evvetia.Crypto.Infrastructure.Extensions;

namespace Evvetia.Crypto.Infrastructure.KeyPassword
{
    using Evvetia.Crypto.Infrastructure.KeyPassword.Entities;

    public class SymmetricKeyContainerService : ISymmetricKeyContainerService
    {
        public byte[] GetPasswordKey(byte[] keyPassword, DecodedPasswordArgument argument)
        {
            if (keyPassword == null)
            {
                return null;
            }

            // Any exception from decoding or key derivation is swallowed, so null means either a
            // missing record or bad data.
            try
            {
                DecodedPasswordPassword decodePassword = GetPasswordItem(keyPassword, argument);

                if (decodePassword != null)
                {
                    // Only the password string comes from the blob; every other input to the key
                    // is taken from the argument.
                    return KeyPasswordExtensions.Decode(argument.RegionCode, argument.StationCode, argument.ExamDate,
                        argument.SubjectCode, decodePassword.Password);
                }
            }
            catch (Exception exd)
            {
                return null;
            }

            return null;
        }

        public DecodedPasswordPassword GetPasswordItem(byte[] keyPassword, DecodedPasswordArgument argument)
        {
            // Decode runs before the null check and outside the try, so its exceptions reach the
            // caller instead of becoming null.
            IEnumerable<DecodedPasswordItems> decodedPassword = DecodedPasswordDecoder.Decode(keyPassword);
            if (keyPassword == null)
            {
                return null;
            }

            try
            {
                // If several password records share the subject, the first in decoded order wins.
                // Because Decode reverses the array, that is the last one serialized.
                DecodedPasswordPassword decodePassword =
                    decodedPassword.Where(
                        x => x.SubjectCode == argument.SubjectCode && x.PasswordType == PasswordType.Password)
                        .FirstOrDefault() as DecodedPasswordPassword;
                return decodePassword;
            }
            catch (Exception exd)
            {
                return null;
            }
        }

        public IEnumerable<DecodedPasswordDistribution> GetDistributionItem(byte[] keyPassword,
            DecodedPasswordArgument argument)
        {
            // As in GetPasswordItem, decoding errors escape here because the call sits outside the
            // try.
            IEnumerable<DecodedPasswordItems> decodedPassword = DecodedPasswordDecoder.Decode(keyPassword);
            List<DecodedPasswordDistribution> decodedPasswordDistributions =
                new List<DecodedPasswordDistribution>();
            if (keyPassword == null)
            {
                return null;
            }

            try
            {
                // SkipDelta is the running total of EvvetiaNumbersCount for all earlier distribution
                // records of the subject, across every workstation. The order of the decoded
                // records therefore determines the offsets.
                Dictionary<int, int> skipInfo = new Dictionary<int, int>();

                foreach (DecodedPasswordItems item in
                    decodedPassword
                        .Where(
                            x =>
                                x.SubjectCode == argument.SubjectCode &&
                                x.PasswordType == PasswordType.Distribution)
                        .ToArray())
                {
                    DecodedPasswordDistribution distribution = item as DecodedPasswordDistribution;
                    if (distribution != null)
                    {
                        // Every item already has the argument's subject, so the dictionary only
                        // ever holds one key.
                        if (!skipInfo.ContainsKey(distribution.SubjectCode))
                        {
                            skipInfo[distribution.SubjectCode] = 0;
                        }

                        // Example: records with counts 5, 3 and 4 for positions 1, 2 and 1 get
                        // SkipDelta 0, 5 and 8. Asking for position 1 returns the records with
                        // SkipDelta 0 and 8.
                        distribution.SkipDelta = skipInfo[distribution.SubjectCode];

                        // The total advances for every record, including ones at other positions,
                        // because offsets are shared across workstations.
                        skipInfo[distribution.SubjectCode] += distribution.EvvetiaNumbersCount;
                        if (distribution.ComputerPosition == argument.ComputerPosition)
                        {
                            decodedPasswordDistributions.Add(distribution);
                        }
                    }
                }

                return decodedPasswordDistributions;
            }
            catch (Exception exd)
            {
                return null;
            }
        }

        public IEnumerable<DecodedPasswordReserve> GetReserveItem(byte[] keyPassword, DecodedPasswordArgument argument)
        {
            IEnumerable<DecodedPasswordItems> decodedPassword = DecodedPasswordDecoder.Decode(keyPassword);
            if (keyPassword == null)
            {
                return null;
            }

            try
            {
                // The query is lazy and runs when the caller enumerates it, after this try has
                // exited, so its errors are not caught here. It reads the argument at that later
                // time.
                var resultReserve =
                    decodedPassword.Where(
                        x => x.SubjectCode == argument.SubjectCode && x.PasswordType == PasswordType.Reserve)
                        .Select(x => x as DecodedPasswordReserve)
                        .Where(x => x != null && x.ComputerPosition == argument.ComputerPosition);
                return resultReserve;
            }
            catch (Exception exd)
            {
                return null;
            }
        }
    }
}
