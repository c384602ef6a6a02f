using System;

namespace Scheduler.Core
{
    /// <summary>
    /// Экзамен расписания: дата, этап и предмет
    /// </summary>
    public class ExamItem
    {
        public int ExamGlobalId { get; set; }

        public DateTime ExamDate { get; set; }

        public int WaveCode { get; set; }

        public int SubjectCode { get; set; }
    }

    public class RegionItem
    {
        public int RegionCode { get; set; }

        public string RegionName { get; set; }
    }

    public class SubjectItem
    {
        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        /// <summary>
        /// Имя культуры языка экзамена
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// Время экзамена в минутах
        /// </summary>
        public int ExamTime { get; set; }
    }

    /// <summary>
    /// Этап экзамена; коды от 90 - тренировочные этапы
    /// </summary>
    public class WaveItem
    {
        public int WaveCode { get; set; }

        public string WaveName { get; set; }
    }
}
