/*
 * Builds the two-letter prefix used in a EVVETIA name from the package type and subject code.
 */
using Evvetia.Entities.Packages;

namespace Evvetia.Entities.Extensions
{
    public static class PackagetypeExtensions
    {
        /// <summary>
        ///     Префикс в имени КИМа в зависимости от типа упаковки
        /// </summary>
        public static string PackagetypePrefix(PackageType packageType, int subjectCode = 0)
        {
            switch (packageType)
            {
                case PackageType.Voice:

                    if (subjectCode == 29)
                    {
                        return "УА";
                    }

                    if (subjectCode == 30)
                    {
                        return "УН";
                    }

                    if (subjectCode == 31)
                    {
                        return "УФ";
                    }

                    if (subjectCode == 33)
                    {
                        return "УИ";
                    }

                    if (subjectCode == 34)
                    {
                        return "УК";
                    }

                    // Any other Voice code ends up here, including the default 0. For example,
                    // Voice with subject 32 returns "00".
                    return "00";
                case PackageType.Listening:

                    if (subjectCode == 9)
                    {
                        return "ПА";
                    }

                    if (subjectCode == 10)
                    {
                        return "ПН";
                    }

                    if (subjectCode == 11)
                    {
                        return "ПФ";
                    }

                    if (subjectCode == 13)
                    {
                        return "ПИ";
                    }

                    if (subjectCode == 14)
                    {
                        return "ПК";
                    }

                    return "00";
                // KEGE ignores subjectCode entirely.
                case PackageType.KEGE:
                    return "КК";
                // Em, AnswerVideoFull, VoyageAnswerFull and the unnamed value 0 all return an
                // empty string.
                default:
                    return "";
            }
        }
    }
}
