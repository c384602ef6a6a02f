/*
 * Chooses the certificate encryption implementation at run time: Linux gets the Linux version, and
 * every other OS gets the Windows one.
 */
using System.Runtime.InteropServices;

namespace Evvetia.Crypto.Gost.PlatformImplementations
{
    internal class PlatformEncryptOnCertificateFactory
    {
        public IPlatformEncryptOnCertificate Get()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return new LinuxEncryptOnCertificate();
            }
            return new WindowsEncryptOnCertificate();
        }
    }
}
