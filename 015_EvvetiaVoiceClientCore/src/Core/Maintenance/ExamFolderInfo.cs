/*
 * Describes one exam folder found on disk, with its name, full path, parsed date and size; Delete
 * removes the folder with everything beneath it.
 */
using System;
using System.IO;
using Evvetia.FileManager;

namespace Evvetia.Voice.Client.Core.Core.Maintenance
{
    public class ExamFolderInfo : IDeletable
    {
        public string ObjectType => "ExamFolder";

        public String Name { get; set; }

        public String FullName { get; set; }

        public DateTime Date { get; set; }

        public Int64 Size { get; set; }

        public void Delete()
        {
            var dirInfo = new DirectoryInfo(FullName);
            dirInfo.Delete(true);
        }
    }
}
