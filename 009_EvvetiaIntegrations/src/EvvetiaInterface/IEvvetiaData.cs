namespace Evvetia.Integrations.EvvetiaInterface
{
    using System.Collections.Generic;

    /// <summary>
    /// Exam session data used by the client: registration, tasks, answer count, timing, audio and
    /// the PDF. GetDuration is in minutes.
    /// </summary>
    public interface IEvvetiaData
    {
        /// <summary>
        /// Регистация пользователя
        /// </summary>
        IVoiceEvvetiaRegistration EvvetiaRegistration { get; }

        /// <summary>
        /// Количество заданий
        /// </summary>
        int TasksCount { get; }

        /// <summary>
        /// Количество ответов пользователя
        /// </summary>
        int AnswerCount { get; }

        /// <summary>
        /// Оставшееся время
        /// </summary>
        int RemainingTime { get; set; }

        /// <summary>
        /// Все задания
        /// </summary>
        IList<IMetadataQuestion> Tasks();

        /// <summary>
        /// Озвучка задания
        /// </summary>
        IVoiceEvvetiaWav[] EvvetiaWav { get; }

        /// <summary>
        /// Повторить испытание с начала
        /// </summary>
        bool StartAgain { get; }

        /// <summary>
        /// Длительность испытания в минутах
        /// </summary>
        int GetDuration();

        /// <summary>
        /// Наименование ким
        /// </summary>
        string EvvetiaTitle { get; }

        /// <summary>
        /// Сообщение при успешном завершении
        /// </summary>
        string FinishViewText { get; }

        /// <summary>
        /// Данные PDF
        /// </summary>
        byte[] PdfEvvetia { get; }
        
        /// <summary>
        /// Является демонстрационной версией Кима?
        /// </summary>
        bool IsDemoEvvetia { get; }
        
        /// <summary>
        /// Вывод заданий с контролем таблиц
        /// </summary>
        bool TableModeControlled { get; set; }
    }
}
