namespace Evvetia.Common.Logger.Export
{
    using System.Xml.Serialization;

    public enum ExportEnum
    {
        /// <summary>
        /// The XML text is evvetia and key, so renaming members leaves serialized files unchanged.
        /// </summary>
        [XmlEnum(Name = "evvetia")] EvvetiaExport,
        [XmlEnum(Name = "key")] KeyExport
    }
}
