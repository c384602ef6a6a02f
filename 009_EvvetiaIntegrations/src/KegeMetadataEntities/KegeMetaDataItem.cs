/*
 * Source object for the object-based PrepareKegeVariant, which copies its exam data, both
 * durations, the instruction page and each question into a variant.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    using System.Collections.Generic;

    public class KegeMetaDataItem
    {
        public string ExamDate { get; set; } 
        public string VariantCode { get; set; }
        public string SubjectCode { get; set; }
        public int Duration { get; set; }
        public int OVZDuration;
        public int InstructionPDFPageNumber;
        public IEnumerable<Question> Questions { get; set; }
    }
}
