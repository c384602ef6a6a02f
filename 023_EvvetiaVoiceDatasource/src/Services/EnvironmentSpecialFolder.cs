using System;
using System.IO;

namespace Evvetia.Voice.Datasource.Services
{
    /// <summary>
    /// Folders under the application data folder named after the version of the station; they are
    /// created when the folder names are set.
    /// </summary>
    public class EnvironmentSpecialFolder : IEnvironmentSpecialFolder
    {
        public string RecordPath { get; private set; }

        public string TestVoicePath { get; private set; }

        public string FontPath { get; private set; }

        public void OnActivated(string baseFolderName)
        {
            var baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), baseFolderName);
            RecordPath = Directory.CreateDirectory(Path.Combine(baseFolder, "Records")).FullName;
            TestVoicePath = Directory.CreateDirectory(Path.Combine(baseFolder, "TestVoice")).FullName;
            FontPath = Directory.CreateDirectory(Path.Combine(baseFolder, "Fonts")).FullName;
        }
    }
}
