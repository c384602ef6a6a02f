using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет методы для работы с экзаменом
    /// </summary>
    public interface IExamService
    {
        /// <summary>
        /// Удаляет запись об экзамене
        /// </summary>
        void DeleteExam(ExamInfo examInfo);
    }
}
