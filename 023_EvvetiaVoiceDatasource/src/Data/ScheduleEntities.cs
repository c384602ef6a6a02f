/*
 * Plain schedule records for the store. Exam carries WaveCode and SubjectCode fields, which Wave
 * and Subject also declare. Every type derives from DatasourceEnity, so the store keeps all of
 * them in one list and tells them apart by Key.
 */
using System;
using Evvetia.Common.Services;

namespace Evvetia.Voice.Datasource.Data
{
    /// <summary>
    /// Экзамен расписания
    /// </summary>
    public class Exam : DatasourceEnity
    {
        public int ExamGlobalId { get; set; }
        public DateTime ExamDate { get; set; }
        public int WaveCode { get; set; }
        public int SubjectCode { get; set; }
    }

    /// <summary>
    /// Предмет: язык экзамена (имя культуры) и время экзамена в минутах
    /// </summary>
    public class Subject : DatasourceEnity
    {
        public int SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public string Culture { get; set; }
        public int ExamTime { get; set; }

        /// <summary>
        /// The 00 format pads the code to two digits: code 7 named Math prints as "07 - Math".
        /// Codes of 100 and above print in full.
        /// </summary>
        public override string ToString() => $"{SubjectCode:00} - {SubjectName}";
    }

    public class Region : DatasourceEnity
    {
        public int RegionCode { get; set; }
        public string RegionName { get; set; }

        public override string ToString() => $"{RegionCode:00} - {RegionName}";
    }

    /// <summary>
    /// Этап экзамена
    /// </summary>
    public class Wave : DatasourceEnity
    {
        public int WaveCode { get; set; }
        public string WaveName { get; set; }

        /// <summary>
        /// Only the name is shown. Two waves with the same name look alike in a list.
        /// </summary>
        public override string ToString() => WaveName;
    }
}
