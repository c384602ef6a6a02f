/*
 * Plain holder for one attached file: its number, file reference, display name and MD5 text as
 * read from the metadata.
 */
namespace Evvetia.Integrations.DataService
{
    /// <summary>
    /// Файлы, приаттаченные к заданию
    /// </summary>
    public class MetadataAttachment: IMetadataAttachment
    {
        public int Number { get; set; }
        public string File { get; set; }
        public string FileName { get; set; }
        public string Md5 { get; set; }
    }
}
