/*
 * Holds just the PDF page number of the instruction.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    public class MetadataInstruction
    {
        public int PdfPageNumber { get; set; }
    }
}
