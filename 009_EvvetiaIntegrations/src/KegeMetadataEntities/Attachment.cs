/*
 * Attached file entry without an MD5, unlike MetadataAttachment.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    public class Attachment
    {
        public int Number { get; set; }
        public string File { get; set; }
        public string FileName { get; set; }
    }
}
