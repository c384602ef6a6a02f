/*
 * Reads each source once, in the constructor, in the order exams, regions, subjects, waves, and
 * keeps the returned lists. Later changes in a source are not seen, and an exception from any Load
 * stops construction.
 */
using System.Collections.Generic;
using Scheduler.Core;

namespace Scheduler
{
    /// <summary>
    /// Расписание версии станции, прочитанное из ее источников один раз
    /// </summary>
    public class ScheduleManager : IScheduleManager
    {
        public ScheduleManager(IExamSource exams, IRegionSource regions, ISubjectSource subjects, IWaveSource waves)
        {
            Exams = exams.Load();
            Regions = regions.Load();
            Subjects = subjects.Load();
            Waves = waves.Load();
        }

        public IList<ExamItem> Exams { get; }

        public IList<RegionItem> Regions { get; }

        public IList<SubjectItem> Subjects { get; }

        public IList<WaveItem> Waves { get; }
    }
}
