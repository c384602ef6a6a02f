/*
 * Reads the installed license's expiry on Linux by running the cpconfig utility and scanning its
 * text output line by line. The first line that matches one of three patterns decides the result.
 * A permanent license gives DateTime.MaxValue, an expired or not-yet-valid license gives
 * DateTime.MinValue, and a day count gives a date counted from now. No match, or any failure,
 * gives null.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost.License
{
    class ArmExpiredLinux
    {

        /// <summary>
        /// Shared by every call; shell execution is off because that is required to redirect the
        /// child's standard output into a readable stream.
        /// </summary>
        static ProcessStartInfo startInfo = new ProcessStartInfo()
        {
            FileName = "/opt/cprocsp/sbin/amd64/cpconfig",
            Arguments = "-license -view",
            RedirectStandardOutput = true,
            UseShellExecute = false,
            CreateNoWindow = true,
        };
        public static DateTime? ArmExpired(string password, ICspProvider provider)
        {
            try
            {
                // В linux есть возможность получения информации о установленной лицензии из консоли утилитой cpconfig
                using (var pS = Process.Start(startInfo))
                {
                    // Reading all output before waiting keeps the child from blocking on a full
                    // pipe; the wait is capped at five seconds.
                    var result = pS.StandardOutput.ReadToEnd();
                    pS.WaitForExit(5000);
                    foreach (var line in result.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                    {
                        // A line such as "License is expired or not yet valid" also passes this
                        // test, but none of its space- or hyphen-separated words is "permanent",
                        // so it falls through to the next check.
                        if (line.Trim().StartsWith("license", StringComparison.OrdinalIgnoreCase))
                        {
                            var parts = line.Trim().Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var part in parts)
                            {
                                if (part.Equals("permanent", System.StringComparison.OrdinalIgnoreCase))
                                {
                                    return DateTime.MaxValue;
                                }
                            }
                        }

                        if (line.Trim().StartsWith("License is expired or not yet valid", StringComparison.OrdinalIgnoreCase))
                        {
                            return DateTime.MinValue;
                        }

                        if (line.Trim().StartsWith("Expires", StringComparison.OrdinalIgnoreCase))
                        {
                            var regex = new Regex(@"Expires:\s*(\d+)\s*day", RegexOptions.IgnoreCase);
                            var match = regex.Match(line.Trim());
                            if (match.Success)
                            {
                                var daysLeft = int.Parse(match.Groups[1].Value);
                                // For "Expires: 30 days" the group captures 30 and the result is
                                // now plus 29 days; the pattern needs the colon, and a count too
                                // large for int throws and ends in null.
                                return DateTime.Now.AddDays(daysLeft - 1);
                            }
                        }
                    }
                    return null;
                }

            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
