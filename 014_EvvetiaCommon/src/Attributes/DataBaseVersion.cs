/*
 * Attribute that attaches a version string to whatever it decorates, read back through Version.
 */
namespace Evvetia.Common.Attributes
{
    using System;

    public class DataBaseVersion : Attribute
    {
        public string Version { get; private set; }
        public DataBaseVersion(string version)
        {
            Version = version;
        }
    }
}
