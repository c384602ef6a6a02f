using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Evvetia.FileManager
{
    public static class DirectoryInfoExtension
    {
        /// <summary>
        /// Hidden or unreadable folders count as 0, as do hidden files and subfolders beneath them.
        /// </summary>
        public static long GetSize(this DirectoryInfo directoryInfo)
        {
            long result = 0;

            if (directoryInfo.Attributes.HasFlag(FileAttributes.Hidden))
                return result;

            if (!directoryInfo.CanRead())
                return result;

            Parallel.ForEach(directoryInfo.GetFiles().Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)),
                file =>
                {
                    // Interlocked is needed because the parallel bodies all add to one shared
                    // total.
                    Interlocked.Add(ref result, file.Length);
                });

            Parallel.ForEach(directoryInfo.GetDirectories().Where(d => !d.Attributes.HasFlag(FileAttributes.Hidden)),
                subFolder =>
                {
                    Interlocked.Add(ref result, GetSize(subFolder));
                });

            return result;
        }

        /// <summary>
        /// Mono on Linux reports no drive as removable; there a drive mounted under /media, where
        /// flash drives are mounted, counts as one, except the CD drive's stand-in /media/cdrom
        /// </summary>
        public static bool IsRemovable(this DriveInfo drive)
        {
            return drive.DriveType == DriveType.Removable || (Type.GetType("Mono.Runtime") != null && drive.Name.StartsWith("/media/") && drive.Name != Evvetia.Common.WMI.WmiService.MonoCdRomMount);
        }

        /// <summary>
        /// True only when some rule, inherited ones included, grants every bit of the mask below
        /// and no Deny rule holds all those bits; under Mono, which has no access rules, true.
        /// GetAccessControl itself can throw.
        /// </summary>
        public static bool CanRead(this DirectoryInfo directoryInfo)
        {
            bool isRead = false;
            bool isDenied = false;

            DirectorySecurity ds;
            try
            {
                ds = Directory.GetAccessControl(directoryInfo.FullName);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no Windows access rules; the file system's own rights answer when the files are read
                return true;
            }
            if (ds == null)
                return false;

            AuthorizationRuleCollection collection = ds.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
            
            foreach (FileSystemAccessRule rule in collection)
            {
                //FileSystemRights.Read | FileSystemRights.ReadAttributes | FileSystemRights.ReadData | FileSystemRights.ReadExtendedAttributes
                if ((((int)rule.FileSystemRights) & 131209) != 131209)
                {
                    continue;
                }
                    

                if (rule.AccessControlType == AccessControlType.Allow)
                    isRead = true;

                if (rule.AccessControlType == AccessControlType.Deny)
                    isDenied = true;
            }

            return isRead && !isDenied;
        }
    }
}
