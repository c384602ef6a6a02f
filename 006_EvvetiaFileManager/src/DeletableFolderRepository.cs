/*
 * Offers the "ScannerStation" folder under the user's roaming application-data directory as one
 * deletable item. Its size is the sum of every file beneath it. RootDirectory and the settings
 * file play no part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.FileManager
{
    public class DeletableFolderRepository : DeletableObjectBase<DeleteFileSettings>
    {
        public override IEnumerable<IDeletable> Load()
        {
            var deleteDic = new List<IDeletable>();

            var dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "ScannerStation");
            // If the folder is absent, the list stays empty, so nothing is offered.
            if (Directory.Exists(dataDir))
            {
                var directoryInfo = new DirectoryInfo(dataDir);
                // AllDirectories counts files in every subfolder, hidden ones included.
                var files = directoryInfo.GetFiles("*.*", SearchOption.AllDirectories);

                deleteDic.Add(new FolderInfo
                {
                    FullName = dataDir, 
                    Name = "ScannerStation", 
                    Size = files.Sum(f => f.Length)
                });
            }
            return deleteDic;
        }
    }
}
