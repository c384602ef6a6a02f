/*
 * Builds a KegeMetaDataVariant by two routes. One parses an item's raw XML metadata bytes through
 * KegeMetaDataService; the other copies fields from an already built KegeMetaDataItem. The object
 * route repeats the service's per-question steps, but clamps grid sizes to at least 1 and leaves
 * attachment Md5 unset, since Attachment carries none.
 */
namespace Evvetia.Integrations.Extensions
{
    using System.IO;
    using System.Xml;

    using Evvetia.Integrations.AnswerValidators;
    using Evvetia.Integrations.DataService;
    using Evvetia.Integrations.KegeMetadataEntities;
    using Evvetia.Integrations.EvvetiaInterface;
    using Enums;

    public static class KegeMetaDataExtension
    {
        /// <summary>
        /// Парсинг xml. Формирование массива подготовок и ответов
        /// </summary>
        public static KegeMetaDataVariant PrepareKegeVariant(this IVoiceEvvetiaItem evvetiaItem)
        {
            KegeMetaDataService service;
            // Metadata must not be null, because MemoryStream throws on a null buffer.
            using (var stream = new MemoryStream(evvetiaItem.Metadata))
            {
                var doc = new XmlDocument();
                // With no resolver, loading follows no external DTD or entity references in the
                // metadata.
                doc.XmlResolver = null;
                doc.Load(stream);

                // Parsing finishes inside the constructor, so the stream can be disposed right
                // after.
                service = new KegeMetaDataService(doc);
            }

            return service?.Data;
        }

        public static KegeMetaDataVariant PrepareKegeVariant(this KegeMetaDataItem metaDataItem)
        {
            var variant = new KegeMetaDataVariant();
            variant.ExamDate = metaDataItem.ExamDate;
            variant.VariantCode = metaDataItem.VariantCode;
            variant.SubjectCode = metaDataItem.SubjectCode;
            variant.Duration = metaDataItem.Duration;
            variant.DurationOvz = metaDataItem.OVZDuration;
            
            variant.Instruction = new MetadataInstruction {PdfPageNumber = metaDataItem.InstructionPDFPageNumber};

            // Questions must not be null, and each question's Answer and Attachments must be set
            // too, or the mapping throws NullReferenceException.
            foreach (var kegeMetaDataItemQuestion in metaDataItem.Questions)
            {
                variant.Questions.Add(ParseNodeQuestion(kegeMetaDataItemQuestion));
            }
            
            return variant;
        }


        /// <summary>
        /// Парсим узел заданий
        /// </summary>
        private static IMetadataQuestion ParseNodeQuestion(Question question)
        {
            var variant = new MetadataQuestion
            {
                Number = question.Number,
                Label = question.Label,
                PdfPageNumber = question.PDFPageNumber
            };

            var answer = question.Answer;
            variant.AnswerType = answer.AnswerType;
            variant.ValidationAnswerType = answer.ValidationAnswerType;
            // Chosen after ValidationAnswerType is copied; a value outside 1 to 8 gives the
            // accept-all validator.
            variant.AnswerValidator = AnswerValidator.GetValidator(variant.ValidationAnswerType);
            variant.Length = answer.Length;
            variant.TableAnswWidth = answer.TableAnswWidth;
            variant.TableAnswHeight = answer.TableAnswHeight;
            
            foreach (var attachment in question.Attachments)
            {
                variant.Attachments.Add(ParseNodeAttachment(attachment));
            }
            
            // Math.Max keeps each dimension at 1 or more, so width 0 and height 3 give string[1,3]
            // rather than an empty grid.
            variant.AnswerSet(new string[System.Math.Max(variant.TableAnswWidth,1), System.Math.Max(variant.TableAnswHeight,1)], -1);
            
            return variant;
        }

        /// <summary>
        /// Парсим узел приаттаченных файлов
        /// </summary>
        private static IMetadataAttachment ParseNodeAttachment(Attachment attachment)
        {
            return new MetadataAttachment
            {
                Number = attachment.Number,
                File = attachment.File,
                FileName = attachment.FileName,
            };
        }
    }
}
