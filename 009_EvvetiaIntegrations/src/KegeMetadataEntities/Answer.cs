/*
 * Answer settings of a question. The grid size defaults to 1×1, and a ValidationAnswerType left at
 * 0 gets the accept-all validator.
 */
namespace Evvetia.Integrations.KegeMetadataEntities
{
    using Evvetia.Integrations.Enums;

    public class Answer
    {
        public AnswerType AnswerType { get; set; }
        public ValidationAnswerType ValidationAnswerType { get; set; }
        public int Length { get; set; }
        public int TableAnswWidth { get; set; } = 1;
        public int TableAnswHeight { get; set; } = 1;
    }
}
