using System;
using System.Xml.Serialization;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    /// <summary>
    /// Serialized to XML under the element name EvvetiaResult, so renaming the class does not change
    /// the exported format.
    /// </summary>
    [XmlType("EvvetiaResult")]
    public class EvvetiaExportItem
    {
        public string EvvetiaNumber { get; set; }

        public string RegistrationNumber { get; set; }

        public int RecordCount { get; set; }

        public string StartTime { get; set; }

        public double TotalTime { get; set; }

        /// <summary>
        /// Display-only text kept out of the XML so the export carries just the raw TotalTime.
        /// </summary>
        [XmlIgnore]
        public string TotalTimeFormatted
        {
            // Splits TotalTime seconds into minutes and seconds, e.g. 125.0 gives "02 мин. 05
            // сек."; a fractional remainder is rounded by the 00 format.
            get { return string.Format("{0:00} мин. {1:00} сек.", Math.Floor(TotalTime / 60d), TotalTime % 60d); }
        }

        public bool IsSaved { get; set; }
    }
}
