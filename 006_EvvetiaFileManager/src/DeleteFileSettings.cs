/*
 * Holds the cleanup rules read from XML. DeleteOlder is the log cutoff, IgnoreList holds log days
 * to keep, and IgnoreVerList holds version strings to keep.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evvetia.FileManager
{
    [Serializable]
    public class DeleteFileSettings
    {
        public DateTime DeleteOlder { get; set; }

        [XmlArrayItem("IgnoreDate")]
        public List<DateTime> IgnoreList { get; set; }

        [XmlArrayItem("IgnoreVer")]
        public List<string> IgnoreVerList { get; set; }
    }
}
