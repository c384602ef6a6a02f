/*
 * Question as supplied to the object-based PrepareKegeVariant; Answer and Attachments must be set
 * before mapping.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    using System.Collections.Generic;

    public class Question
    {
        public int Number { get; set; }
        public int PDFPageNumber;
        public string Label { get; set; }
        public Answer Answer { get; set; }
        public IEnumerable<Attachment> Attachments { get; set; }
    }
}
