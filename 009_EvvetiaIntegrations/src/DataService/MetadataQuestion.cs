/*
 * Keeps one question's metadata together with its current answer grid and answer time; HasAnswer
 * is derived from the time, with -1 meaning no answer. Checks and rejection messages are delegated
 * to AnswerValidator, which must be assigned before CheckAnswerCandidate or GetDenyReason is
 * called.
 */
namespace Evvetia.Integrations.DataService
{
    using System.Collections.Generic;

    using Evvetia.Integrations.AnswerValidators;
    using Evvetia.Integrations.Enums;

    /// <summary>
    /// Задание в метаданных
    /// </summary>
    public class MetadataQuestion: IMetadataQuestion
    {
        private IList<IKegeMetaDataPreparation> _preparations;
        private IList<IMetadataAttachment> _attachments;
        /// <summary>
        /// Null until AnswerSet runs; both parsers call AnswerSet with an empty grid.
        /// </summary>
        private string[,] _answer;

        /// <summary>
        /// Номер задания
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Страница в pdf
        /// </summary>
        public int PdfPageNumber { get; set; }

        public string Label { get; set; }
        public AnswerType AnswerType { get; set; }

        /// <summary>
        /// Задание содержит ответ
        /// </summary>
        public bool HasAnswer => AnswerTime != -1;

        /// <summary>
        /// Время задания
        /// </summary>
        public int AnswerTime { get; private set; } = -1;

        public AnswerValidator AnswerValidator { get; set; }

        public bool CheckAnswerCandidate(string[,] a)
        {
            return AnswerValidator.CheckAnswer(a);
        }

        /// <summary>
        /// Stores the grid reference itself, so later edits to the caller's array or to AnswerGet's
        /// result change the stored answer. Passing -1 marks the question unanswered again. Always
        /// returns true.
        /// </summary>
        public bool AnswerSet(string[,] a, int time)
        {
            AnswerTime = time;
            _answer = a;
            return true;
        }

        public string[,] AnswerGet()
        {
            return _answer;
        }

        public string GetDenyReason()
        {
            return AnswerValidator.GetMessage();
        }


        /// <summary>
        /// Ответы на подготовку
        /// </summary>
        public IList<IKegeMetaDataPreparation> Preparations
        {
            // Created empty on first read; after a null assignment the next read creates a fresh
            // list.
            get => _preparations ?? (_preparations = new List<IKegeMetaDataPreparation>());
            set => _preparations = value;
        }

        /// <summary>
        /// Приаттаченные файлы
        /// </summary>
        public IList<IMetadataAttachment> Attachments
        {
            get => _attachments ?? (_attachments = new List<IMetadataAttachment>());
            set => _attachments = value;
        }

        public ValidationAnswerType ValidationAnswerType { get; set; }
        public int Length { get; set; }
        /// <summary>
        /// Both default to a single cell, matching the parsers' fallback when the size attributes
        /// are absent.
        /// </summary>
        public int TableAnswWidth { get; set; } = 1;
        public int TableAnswHeight { get; set; } = 1;
    }
}
