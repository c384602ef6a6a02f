/*
 * Looks up when a cryptographic provider's license expires on Windows. It picks the provider's
 * registry subkey whose name and integer Type value both match, reads its ProductCode, and passes
 * that code to the license COM object created from its ProgID. A date at exactly midnight is
 * reported as DateTime.MaxValue, and other dates pass through unchanged. A missing match, a
 * non-date result or any exception yields null.
 */
using System;
using Microsoft.Win32;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost.License
{
    class ArmExpiredWin
    {
        private static readonly string root = @"Software\Microsoft\Cryptography\Defaults\Provider";
        public static DateTime? ArmExpired(string password, ICspProvider provider)
        {
            try
            {
                var reg = Registry.LocalMachine.OpenSubKey(root, RegistryKeyPermissionCheck.ReadSubTree);
                var subKeyNames = reg.GetSubKeyNames();
                string path = "";
                // Only the first subkey matching both name and type is used; the loop stops there.
                foreach (var subKeyName in subKeyNames)
                {
                    reg = Registry.LocalMachine.OpenSubKey($"{root}\\{subKeyName}", RegistryKeyPermissionCheck.ReadSubTree);
                    var v = reg.GetValue("Type");
                    if (v is int)
                    {
                        var t = (int)v;
                        if (provider.ProviderNumber == t && subKeyName == provider.Provider)
                        {
                            path = reg.GetValue("ProductCode") as string;
                            break;
                        }
                    }
                }

                if (path == "")
                {
                    return null;
                }

                dynamic license = Activator.CreateInstance(Type.GetTypeFromProgID("CPCSPLicense.CPCSPLicense"));
                object license1 = license.GetExpireDate(path);
                if (license1 is System.DateTime d)
                {
                    // Only the time of day is tested, so any date whose time part is exactly
                    // 00:00:00 counts as unlimited, whatever its day.
                    if (d.Hour == 0 && d.Minute == 0 && d.Second == 0)
                    {
                        return DateTime.MaxValue;
                    }
                    return d;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
