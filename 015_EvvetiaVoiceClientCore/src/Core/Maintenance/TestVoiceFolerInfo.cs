/*
 * Describes one test voice folder with its name, full path, parsed date and byte size; Delete
 * removes the folder recursively together with all its contents.
 */
using System;
using System.IO;
using Evvetia.FileManager;

namespace Evvetia.Voice.Client.Core.Core.Maintenance
{
    public class TestVoiceFolerInfo : IDeletable
    {
        public string ObjectType => "TestVoiceFolder";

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
