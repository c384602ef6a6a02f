/*
 * Base for the repositories. Subclasses implement Load, and share RootDirectory and a loader for
 * the XML settings file.
 */
using System.Collections.Generic;
using System.IO;

namespace Evvetia.FileManager
{
    public abstract class DeletableObjectBase<T> : IDeletableRepository
        where T : DeleteFileSettings, new()
    {
        public abstract IEnumerable<IDeletable> Load();

        protected virtual string DeleteFileSettingsName { get; } = "DeleteFileSettings.xml";

        public virtual string RootDirectory { get; set; }

        public virtual T LoadDeleteSettings()
        {
            // DeleteFileSettingsName is a relative path, resolved against the process's current
            // directory. A missing file or any deserialization error returns default(T), which is
            // null here, so callers must handle null.
            if (!File.Exists(DeleteFileSettingsName))
                return default(T);

            try
            {
                return Evvetia.Serializer.Serializer.XSerializer.Deserialize<T>(DeleteFileSettingsName);
            }
            catch
            {
            }

            return default(T);
        }
    }
}
