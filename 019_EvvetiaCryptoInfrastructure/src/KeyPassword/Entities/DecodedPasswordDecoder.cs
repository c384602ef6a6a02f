/*
 * Turns a serialized PasswordExchange array into typed password, distribution and reserve records.
 * The blob is deserialized with the service-located serializer and its entries are reversed. Each
 * PassWord is then read as code page 1251 text, and its first character is matched against the
 * PasswordType descriptions to choose a parser. Each parser slices fixed-width fields and expands
 * them with DigitCompress.DeCompress. An entry whose type character matches no description is
 * skipped, and any exception is written to the console and passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evvetia.Extension;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems;
using Evvetia.Serializer.Serializer;
using CommonServiceLocator;

namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    public class DecodedPasswordDecoder
    {
        private static IBSerializer Serializer => ServiceLocator.Current.GetInstance<IBSerializer>();

        public static IEnumerable<DecodedPasswordItems> Decode(byte[] passwordData)
        {
            try
            {
                // Reversal means the last serialized entry is decoded first, and the output keeps
                // that order. Callers rely on this order when they pick the first match and when
                // they compute SkipDelta offsets.
                var decodedPasswordItems =
                    Serializer.Deserialize<PasswordExchange[]>(passwordData)
                        .Reverse()
                        .ToArray();
                List<DecodedPasswordItems> passwordItems = new List<DecodedPasswordItems>();
                foreach (PasswordExchange exchange in decodedPasswordItems)
                {
                    string progData = Encoding.GetEncoding(1251)
                        .GetString(exchange.PassWord);
                    // An empty PassWord makes Substring throw, and the catch below rethrows that
                    // exception.
                    string secretTypeCode = progData.Substring(0, 1);
                    // The type character is compared with each PasswordType's description text.
                    if (secretTypeCode == PasswordType.Password.GetDescription(", "))
                    {
                        passwordItems.Add(DecodePassword(progData));
                    }
                    else if (secretTypeCode == PasswordType.Distribution.GetDescription(", "))
                    {
                        // AddRange enumerates the lazy iterator right away, so its parsing errors
                        // surface inside this try.
                        passwordItems.AddRange(DecodeDistribution(progData));
                    }
                    else if (secretTypeCode == PasswordType.Reserve.GetDescription(", "))
                    {
                        passwordItems.Add(DecodeReserve(progData));
                    }
                }

                return passwordItems;
            }
            catch (Exception exd)
            {
                Console.WriteLine(exd);
                throw exd;
            }
        }

        private static DecodedPasswordReserve DecodeReserve(string data)
        {
            // Layout: a 2-character position, a 1-character count, then the first EVVETIA number,
            // which takes up the rest of the string.
            string encodedString2 = data.Substring(2);
            // The offsets below are relative to encodedString2, which is data minus its first two
            // characters. So the position is data[2..3], the count is data[4] and the first number
            // runs from data[5] to the end; a string shorter than six characters throws.
            return new DecodedPasswordReserve
            {
                SubjectCode = (int) DigitCompress.DeCompress(data.Substring(1, 1)),
                ComputerPosition = (int) DigitCompress.DeCompress(encodedString2.Substring(0, 2)),
                EvvetiaNumbersCount = (int) DigitCompress.DeCompress(encodedString2.Substring(2, 1)),
                FirstEvvetiaNumber = (int) DigitCompress.DeCompress(encodedString2.Substring(3, encodedString2.Length - 3))
            };
        }

        private static IEnumerable<DecodedPasswordDistribution> DecodeDistribution(string data)
        {
            // After the type and subject characters, the body is a run of three-character groups:
            // a two-character position followed by a one-character count.
            string distributions = data.Substring(2);

            // For a six-character body the loop runs at i=0 and i=3 and yields two records. A
            // length that is not a multiple of three makes the last Substring throw.
            for (int i = 0; i < distributions.Length; i += (2 + 1))
            {
                // The subject is read again from data[1] on every pass, so every record in the run
                // shares it.
                int SubjectCode = (int) DigitCompress.DeCompress(data.Substring(1, 1));
                int EvvetiaNumbersCount = (int) DigitCompress.DeCompress(distributions.Substring(i + 2, 1));
                DecodedPasswordDistribution item =
                    new DecodedPasswordDistribution
                    {
                        SubjectCode = SubjectCode,
                        ComputerPosition =
                            (int) DigitCompress.DeCompress(distributions.Substring(i, 2)),
                        EvvetiaNumbersCount = EvvetiaNumbersCount
                    };
                yield return item;
            }
        }

        /// <summary>
        /// The password fills characters 2 through 16, which is the 15 characters
        /// PasswordGenerator.GetValue produces. Anything shorter than 17 characters throws.
        /// FirstEvvetiaNumber stays long here, whereas the reserve parser casts it to int.
        /// </summary>
        private static DecodedPasswordPassword DecodePassword(string data)
        {
            // Layout: type, subject, a 15-character password, and then the first EVVETIA number taking
            // the rest of the string.
            return new DecodedPasswordPassword
            {
                SubjectCode = (int) DigitCompress.DeCompress(data.Substring(1, 1)),
                Password = data.Substring(2, 15),
                FirstEvvetiaNumber = DigitCompress.DeCompress(data.Substring(17))
            };
        }
    }
}
