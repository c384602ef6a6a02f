namespace Evvetia.Integrations
{
    /// <summary>
    /// Answer record of one task, with its time and answered flag.
    /// </summary>
    public interface IEvvetiaKegeAnswer
    {
        /// <summary>
        /// Номер задания
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Время ответа
        /// </summary>
        int AnswerTime { get; }

        /// <summary>
        /// Ответ
        /// </summary>
        string[,] Answer { get; }

        /// <summary>
        /// Задание содержит ответ
        /// </summary>
        bool HasAnswer { get; }
    }
}
