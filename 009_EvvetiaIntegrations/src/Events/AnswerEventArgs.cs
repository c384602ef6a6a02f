/*
 * Carries a submitted answer with its time, variant, question number and metadata. HasAnswer is
 * the only settable member and stays false unless set after construction.
 */
namespace Evvetia.Integrations.Events
{
    using System;

    public class AnswerEventArgs : EventArgs
    {
        public AnswerEventArgs(int time, string[,] answer, int variantNumber, int questionNumber, IMetadataQuestion metadataQuestion)
        {
            Time = time;
            VariantNumber = variantNumber;
            QuestionNumber = questionNumber;
            Answer = answer;
            MetadataQuestion = metadataQuestion;
        }

        public int Time { get; }
        public int VariantNumber { get; }
        public int QuestionNumber { get; }
        public string[,] Answer { get; }
        public bool HasAnswer { get; set; }
        public IMetadataQuestion MetadataQuestion { get; }
    }
}
