/*
 * The loader takes the manager's exam, region, subject and wave lists and copies each one field by
 * field into new store entities. Before that it empties all four types in the injected store, and
 * it does nothing at all when the store failed to load.
 */
using System.Linq;
using Evvetia.Voice.Datasource.Data;
using Scheduler.Core;

namespace Evvetia.Voice.Datasource.ScheduleInit
{
    public interface IScheduleLoaderService
    {
        void LoadSchedule(IScheduleManager scheduleManager);
    }

    /// <summary>
    /// Replaces the exams, regions, subjects and waves of the store with the schedule of this build.
    /// </summary>
    public class ScheduleLoaderService : IScheduleLoaderService
    {
        private readonly IVoiceDatasourceService _datasource;

        public ScheduleLoaderService(IVoiceDatasourceService datasource)
        {
            _datasource = datasource;
        }

        public void LoadSchedule(IScheduleManager scheduleManager)
        {
            // An invalid store would throw FailDatabaseException from Remove and SaveCollection,
            // so the loader leaves it untouched and returns without loading.
            if (!_datasource.IsValidDatabase())
                return;

            // With DatasourceService, each Remove and each SaveCollection rewrites the whole file,
            // so one reload makes eight writes. If a later step throws, the removals already
            // written stay in the file.
            _datasource.Remove<Data.Exam>(x => true);
            _datasource.Remove<Region>(x => true);
            _datasource.Remove<Subject>(x => true);
            _datasource.Remove<Wave>(x => true);

            // Select is lazy: with DatasourceService, the mapping runs inside SaveCollection while
            // the store lock is held.
            _datasource.SaveCollection(scheduleManager.Exams.Select(x => new Data.Exam
                { ExamGlobalId = x.ExamGlobalId, ExamDate = x.ExamDate, WaveCode = x.WaveCode, SubjectCode = x.SubjectCode }));
            _datasource.SaveCollection(scheduleManager.Regions.Select(x => new Region { RegionCode = x.RegionCode, RegionName = x.RegionName }));
            _datasource.SaveCollection(scheduleManager.Subjects.Select(x => new Subject
                { SubjectCode = x.SubjectCode, SubjectName = x.SubjectName, Culture = x.Culture, ExamTime = x.ExamTime }));
            _datasource.SaveCollection(scheduleManager.Waves.Select(x => new Wave { WaveCode = x.WaveCode, WaveName = x.WaveName }));
        }
    }
}
