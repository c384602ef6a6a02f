/*
 * A deletable log file that records its last-write time in Date, with ObjectType always "LogFile".
 */
using System;
using System.IO;

namespace Evvetia.FileManager
{
    public class LogFileInfo : IDeletable
    {
        public LogFileInfo() => ObjectType = "LogFile";

        public string ObjectType { get; private set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public DateTime Date { get; set; }
        public long Size { get; set; }

        /// <summary>
        /// File.Delete does not throw when the file is already gone.
        /// </summary>
        public void Delete() => File.Delete(FullName);
    }
}
