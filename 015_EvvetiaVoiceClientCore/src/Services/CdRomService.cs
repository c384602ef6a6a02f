/*
 * Works out where exam material is read from and records the result in the configurator.
 * GetCdRomes picks one source by event mode: ready removable drives in USB mode, folders filled
 * from downloaded packages in internet mode, and otherwise the physical CD drive letters found
 * through WMI. Whatever list results, even an empty one, is passed as an array to CdRom.SetCdRom
 * before it is returned.
 */
using System;
using System.IO;
using Evvetia.FileManager;
using System.Linq;
using System.Collections.Generic;
using Core = Evvetia.Voice.Client.Core.Core;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.WMI;
using Evvetia.Voice.Client.Core.Wizard.Configuration;

namespace Evvetia.Voice.Client.Core.Services
{
    public class CdRomService
    {
        public static List<string> GetCdRomes()
        {
            var set = new List<string>();

            if (Core.Loggers.Events.IsUsb())
            {
                set.AddRange(GetUsbFlash());
            }
            else if (Core.Loggers.Events.IsInternet())
            {
                set.AddRange(GetFromFullPackage());
            }
            else
            {
                set.AddRange(AutofacBuilder.Get<IWmiService>().FindRealCdDrivesLetters());
            }
            AutofacBuilder.Get<IConfigurator>().CdRom.SetCdRom(set.ToArray());

            return set;
        }

        public static List<string> GetUsbFlash()
        {
            // Drive names lose their backslash, so E:\ becomes E:.
            return
            (
                from drive in DriveInfo.GetDrives()
                where drive.IsRemovable() && drive.IsReady
                select drive.Name.Replace(@"\", "")
            ).ToList();
        }

        private static List<string> GetFromFullPackage()
        {
            var set = new List<string>();

            // A non-null ReservePackage switches all three choices below together: which packages
            // are fetched, which temp folder is prepared and which root path the files go under.
            var packages = Core.Loggers.Events.GetAuditoriumInfo().ReservePackage != null ?
                VoiceApplicationContainer.Instance.FullPackageManager.GetEvvetiaReservePackage(Core.Loggers.Events.GetAuditoriumInfo()) :
                VoiceApplicationContainer.Instance.FullPackageManager.GetEvvetiaFullPackage(Core.Loggers.Events.GetAuditoriumInfo());

            // The temp folder is prepared before the package folders are created inside it.
            if(Core.Loggers.Events.GetAuditoriumInfo().ReservePackage != null) 
                VoiceApplicationContainer.Instance.FullPackageManager.CreateEmptyReserveTempFolder();
            else
                VoiceApplicationContainer.Instance.FullPackageManager.CreateEmptyTempFolder();

            var path = Core.Loggers.Events.GetAuditoriumInfo().ReservePackage != null ?
            VoiceApplicationContainer.Instance.FullPackageManager.TempReservePackageFolder :
            VoiceApplicationContainer.Instance.FullPackageManager.TempFullPackageFolder;

            if (packages.Any())
            {
                foreach (var package in packages)
                {
                    // Each package gets path\Item1\Item2 with Item2 padded to two digits, so Item1
                    // = 37 and Item2 = 5 give path\37\05. The folder is listed even if writing its
                    // files later fails.
                    string folderName = Path.Combine(path, package.Item1.ToString(), package.Item2.ToString("00"));
                    set.Add(folderName);
                    if (!Directory.Exists(folderName))
                    {
                        Directory.CreateDirectory(folderName);
                    }

                    foreach (var evvetia in package.Item3)
                    {
                        try
                        {
                            // FileMode.Create overwrites a file of the same name. A failed write
                            // is logged and the loop moves on to the next file.
                            using (var fs =
                                new FileStream(Path.Combine(folderName, evvetia.FileName),
                                    FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                            {
                                fs.Write(evvetia.Evvetia, 0, evvetia.Evvetia.Length);
                            }
                        }
                        catch(Exception ex)
                        {
                            AutofacBuilder.Get<global::Evvetia.Common.Infrastructure.ILogger>().Error(ex, true);
                        }
                        
                    }
                }
            }

            return set;
        }
    }
}
