namespace Evvetia.Integrations
{
    using System.Collections.Generic;
    using System.IO.Compression;

    using Evvetia.Integrations.AnswerValidators;
    using Enums;

    /// <summary>
    /// Задания в метаданных
    /// </summary>
    public interface IMetadataQuestion
    {
        /// <summary>
        /// Номер задания
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Страница в pdf
        /// </summary>
        int PdfPageNumber { get; set; }

        /// <summary>
        /// Метка
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Тип ответа
        /// </summary>
        AnswerType AnswerType { get; set; }

        /// <summary>
        /// Задание содержит ответ
        /// </summary>
        bool HasAnswer { get;  }

        /// <summary>
        /// Время задания
        /// </summary>
        int AnswerTime { get; }

        /// <summary>
        /// Валидатор ответов
        /// </summary>
        AnswerValidator AnswerValidator { get; set; }

        /// <summary>
        /// Проверка кандидата
        /// </summary>
        /// <param name="a">Ответ</param>
        /// <returns>OK</returns>
        bool CheckAnswerCandidate(string[,] a);

        /// <summary>
        /// Задать ответы
        /// </summary>
        /// <param name="a">Ответ</param>
        /// <param name="time">Время</param>
        /// <returns>ОК</returns>
        bool AnswerSet(string[,] a, int time);

        /// <summary>
        /// Ответ
        /// </summary>
        /// <returns>Ответ</returns>
        string[,] AnswerGet();

        /// <summary>
        /// Причина отвнягти ответ
        /// </summary>
        string GetDenyReason();

        /// <summary>
        /// Ответы на подготовку
        /// </summary>
        IList<IKegeMetaDataPreparation> Preparations { get; set; }

        /// <summary>
        /// Приаттаченные файлы
        /// </summary>
        IList<IMetadataAttachment> Attachments { get; set; }

        /// <summary>
        /// Chooses which AnswerValidator the parsers create.
        /// </summary>
        ValidationAnswerType ValidationAnswerType { get; set; }
        /// <summary>
        /// Set to 0 when the XML omits it.
        /// </summary>
        int Length { get; set; }

        /// <summary>
        /// Grid columns, the first array dimension. Conversion from ready objects makes it at least
        /// 1 for the grid.
        /// </summary>
        int TableAnswWidth { get; set; }

        /// <summary>
        /// Grid rows, the second array dimension.
        /// </summary>
        int TableAnswHeight { get; set; }
    }
}
