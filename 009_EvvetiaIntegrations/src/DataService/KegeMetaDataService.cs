/*
 * Turns a variant XML document into a KegeMetaDataVariant as soon as the object is constructed,
 * and stores the result in Data. ParceMetaData reads the Variant root's attributes and the
 * instruction page, then hands each Question element to ParseNodeQuestion. ParseNodeQuestion reads
 * the AnswerProperty, picks the validator, collects attachments and seeds an empty answer grid. A
 * missing required attribute or a non-numeric value throws, so a bad document makes the
 * constructor fail.
 */
namespace Evvetia.Integrations.DataService
{
    using System.Linq;
    using System.Xml;

    using Evvetia.Extension;
    using Evvetia.Integrations.AnswerValidators;
    using Evvetia.Integrations.KegeMetadataEntities;
    using Enums;

    public class KegeMetaDataService
    {
        public KegeMetaDataService(XmlDocument document)
        {
            Data = ParceMetaData(document);
        }

        public KegeMetaDataVariant Data { get; private set; }

        /// <summary>
        /// Парсинг xml. Формирование массива подготовок и ответов
        /// </summary>
        private KegeMetaDataVariant ParceMetaData(XmlDocument doc)
        {
            var variant = new KegeMetaDataVariant();

            // Looks for a root element named Variant. Any other root makes this null and the next
            // line throw.
            var rootNode = doc.SelectSingleNode("Variant");

            variant.ExamDate = rootNode.Attributes["ExamDate"].Value;
            variant.VariantCode = rootNode.Attributes["VariantCode"].Value;
            variant.SubjectCode = rootNode.Attributes["SubjectCode"].Value;
            variant.Duration = int.Parse(rootNode.Attributes["Duration"].Value);

            variant.DurationOvz = int.Parse(rootNode.Attributes["OVZDuration"].Value);

            // The //Instruction path searches the whole document and takes the first match,
            // wherever it sits.
            variant.Instruction = new MetadataInstruction
            {
                PdfPageNumber = int.Parse(doc.SelectSingleNode("//Instruction").Attributes["PDFPageNumber"].Value)
            };

            doc
                .SelectNodes("//Question")
                .Cast<XmlNode>()
                .Select(x => int.Parse(x.Attributes["Number"].Value.Replace(",", "").Replace(".", "").Replace("-", "")
                    .Replace("/", "").Replace("_", "").Replace(" ", ""))).Max(z => z);

            // The leading // searches the whole document, not just rootNode's children, so every
            // Question element is taken, in document order.
            foreach (XmlNode questionNode in rootNode.SelectNodes("//Question"))
            {
                variant.Questions.Add(ParseNodeQuestion(questionNode));
            }

            return variant;
        }


        /// <summary>
        /// Парсим узел заданий
        /// </summary>
        private IMetadataQuestion ParseNodeQuestion(XmlNode questionNode)
        {
            // Number and PDFPageNumber are converted through the To<int> extension, and Label is
            // copied as written.
            var variant = new MetadataQuestion
            {
                Number = questionNode.Attributes["Number"].Value.To<int>(),
                Label = questionNode.Attributes["Label"].Value,
                PdfPageNumber = questionNode.Attributes["PDFPageNumber"].Value.To<int>(),
            };

            var answerPropertyNode = questionNode.SelectSingleNode("AnswerProperty");
            // Lowercased so that "Table" or "FIELD" still match. Any other value leaves AnswerType
            // at its default, Field.
            var value = answerPropertyNode.Attributes["AnswerType"].Value.ToLower();
            switch (value)
            {
                case "field":
                    variant.AnswerType = Enums.AnswerType.Field;
                    break;
                case "table":
                    variant.AnswerType = Enums.AnswerType.Table;
                    break;
            }

            // Compared as exact text with no trimming. "3" selects Gia11_3, while " 3" or "9"
            // leave the default 0, which becomes the accept-all validator.
            value = answerPropertyNode.Attributes["ValidationAnswerType"].Value;
            switch (value)
            {
                case "1":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_1;
                    break;
                case "2":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_2;
                    break;
                case "3":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_3;
                    break;
                case "4":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_4;
                    break;
                case "5":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_5;
                    break;
                case "6":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_6;
                    break;
                case "7":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_7;
                    break;
                case "8":
                    variant.ValidationAnswerType = ValidationAnswerType.Gia11_8;
                    break;
            }

            // Must follow the switch, because the validator is chosen from the
            // ValidationAnswerType just set.
            variant.AnswerValidator = AnswerValidator.GetValidator(variant.ValidationAnswerType);

            // Length is optional and falls back to 0; the table width and height fall back to 1.
            variant.Length = answerPropertyNode.Attributes["Length"] != null
                ? answerPropertyNode.Attributes["Length"].Value.To<int>()
                : 0;
            // An explicit 0 is kept as is and yields a grid with no cells. A negative value makes
            // the array creation below throw OverflowException.
            variant.TableAnswWidth = answerPropertyNode.Attributes["TableAnswWidth"] != null
                ? answerPropertyNode.Attributes["TableAnswWidth"].Value.To<int>()
                : 1;
            variant.TableAnswHeight = answerPropertyNode.Attributes["TableAnswHeight"] != null
                ? answerPropertyNode.Attributes["TableAnswHeight"].Value.To<int>()
                : 1;

            // A relative path, so only the direct Attachment children of this Question are read.
            foreach (XmlNode attachmentNode in questionNode.SelectNodes("Attachment"))
            {
                variant.Attachments.Add(ParseNodeAttachment(attachmentNode));
            }

            // Seeds a width-by-height grid of null cells with time -1, so HasAnswer stays false
            // until a real answer is set; a 2×3 table gives string[2,3].
            variant.AnswerSet(new string[variant.TableAnswWidth, variant.TableAnswHeight], -1);

            return variant;
        }

        /// <summary>
        /// Парсим узел приаттаченных файлов
        /// </summary>
        private IMetadataAttachment ParseNodeAttachment(XmlNode attachmentNode)
        {
            // All four attributes are required. The Md5 text is stored but not checked against any
            // file.
            return new MetadataAttachment
            {
                Number = attachmentNode.Attributes["Number"].Value.To<int>(),
                File = attachmentNode.Attributes["File"].Value,
                FileName = attachmentNode.Attributes["FileName"].Value,
                Md5 = attachmentNode.Attributes["Md5"].Value,
            };
        }
    }
}
