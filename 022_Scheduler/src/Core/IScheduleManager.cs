/*
 * Contracts for the schedule: one source per record kind, each with a Load that returns a list,
 * and IScheduleManager, which exposes the four lists that ScheduleManager fills from those
 * sources.
 */
using System.Collections.Generic;

namespace Scheduler.Core
{
    public interface IExamSource
    {
        IList<ExamItem> Load();
    }

    public interface IRegionSource
    {
        IList<RegionItem> Load();
    }

    public interface ISubjectSource
    {
        IList<SubjectItem> Load();
    }

    public interface IWaveSource
    {
        IList<WaveItem> Load();
    }

    /// <summary>
    /// Сведения о предметах версии станции
    /// </summary>
    public interface ISubjectInfo
    {
    }

    /// <summary>
    /// Расписание, прочитанное из источников
    /// </summary>
    public interface IScheduleManager
    {
        /// <summary>
        /// Same lists the sources returned; nothing here implies the contents are sorted or keyed.
        /// </summary>
        IList<ExamItem> Exams { get; }

        IList<RegionItem> Regions { get; }

        IList<SubjectItem> Subjects { get; }

        IList<WaveItem> Waves { get; }
    }
}
