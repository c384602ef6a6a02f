using System;

namespace Evvetia.Common.Observer
{
    /// <summary>
    /// Данные об экзамене
    /// </summary>
    public class Exam
    {
        /// <summary>
        /// Глобальный id
        /// </summary>
        public int GlobalId { get; set; }

        /// <summary>
        /// Код экзамена
        /// </summary>
        public int SubjectCode { get; set; }

        /// <summary>
        /// Имя экзамена
        /// </summary>
        public string SubjectName { get; set; }

        /// <summary>
        /// Номер волны
        /// </summary>
        public int WaveCode { get; set; }


        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Auditory, StationInfo and IsDeleted have no description here. They are filled in by the
        /// code that sends the exam to ExamTracker.
        /// </summary>
        public Auditory Auditory { get; set; }

        public StationInfo StationInfo { get; set; }

        /// <summary>
        /// IsDeleted marks an exam that has been removed. It is still delivered through the same
        /// OnNext call as other exams.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
