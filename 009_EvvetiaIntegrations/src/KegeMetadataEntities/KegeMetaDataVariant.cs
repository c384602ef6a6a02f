/*
 * Result of both parsers: the variant's identity and exam date kept as raw strings, two durations,
 * the instruction page and the question list.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    using System.Collections.Generic;

    public class KegeMetaDataVariant
    {
        private IList<IMetadataQuestion> _questions;

        public string ExamDate { get; set; }
        public string VariantCode { get; set; }
        public string SubjectCode { get; set; }

        /// <summary>
        /// Продолжительность без учета ОВЗ
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Продолжительность с учетом ОВЗ
        /// </summary>
        public int DurationOvz { get; set; }
        
        public MetadataInstruction Instruction { get; set; }
        /// <summary>
        /// Created empty on first read so the parsers can Add at once; after a null assignment the
        /// next read starts a new list.
        /// </summary>
        public IList<IMetadataQuestion> Questions {
            get => _questions ?? (_questions = new List<IMetadataQuestion>());
            set => _questions = value;
        }
    }
}
