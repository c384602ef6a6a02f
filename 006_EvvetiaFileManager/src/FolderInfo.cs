/*
 * A deletable folder with a fixed ObjectType of "Folder". Delete removes the folder with all of
 * its contents.
 */
using System.IO;

namespace Evvetia.FileManager
{
    public class FolderInfo : IDeletable
    {
        public string ObjectType => "Folder";
        public string Name { get; set; }
        public string FullName { get; set; }
        public long Size { get; set; }

        public void Delete()
        {
            // Throws if the folder no longer exists or if any file inside is locked.
            Directory.Delete(FullName, true);
        }
    }
}
