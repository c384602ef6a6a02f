/*
 * Tests the voice datasource store and the shipped schedule through an Autofac container
 * registered the way the program's configurators register it. xUnit makes a new instance for each
 * test, so each test gets its own container, installed with AutofacBuilder.Init, over a folder
 * named with a fresh GUID. Dispose disposes the store and deletes the folder that holds
 * RecordPath. AutofacBuilder is reached statically, so the tests share the "Station container"
 * collection, which xUnit runs one test at a time.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Voice.Datasource.ScheduleInit;
using Evvetia.Voice.Datasource.Services;
using Scheduler;
using Scheduler.Core;
using Scheduler.Ege;
using Xunit;

namespace Evvetia.Tests
{
    /// <summary>
    /// The store, the folders and the schedule registered the way the program's configurators do.
    /// </summary>
    [Collection("Station container")]
    public class DatasourceTests : IDisposable
    {
        /// <summary>
        /// Passed to Configure both at registration and in Reopen, so a reopened store opens the
        /// file that the container's store wrote.
        /// </summary>
        private const string DbVersion = "1.10";
        private readonly string _baseFolder = "EvvetiaTests-" + Guid.NewGuid().ToString("N");

        public DatasourceTests()
        {
            var builder = new ContainerBuilder();
            RegisterStore(builder, _baseFolder);
            AutofacBuilder.Init(builder);
        }

        /// <summary>
        /// The store, its folders and the schedule, as the program's configurators register them
        /// </summary>
        internal static void RegisterStore(ContainerBuilder builder, string baseFolder)
        {
            // OnActivating hands the base folder to the instance before anyone receives it, and
            // SingleInstance makes that one instance shared by all.
            builder.RegisterType<EnvironmentSpecialFolder>().As<IEnvironmentSpecialFolder>()
                .OnActivating(z => z.Instance.OnActivated(baseFolder)).SingleInstance();
            // AutoActivate builds and configures the store when the container is built, not on
            // first resolve; the schedule loader below loads the schedule into the single
            // IScheduleManager the same way.
            builder.RegisterType<DatasourceService>().As<IVoiceDatasourceService>().SingleInstance()
                .OnActivating(z => z.Instance.Configure(DbVersion)).AutoActivate();
            builder.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance()
                .OnActivating(z => z.Instance.LoadSchedule(z.Context.Resolve<IScheduleManager>())).AutoActivate();
            // The EGE sources get no lifetime, so Autofac makes a new one for every resolve.
            builder.RegisterType<ExamSourceEge>().As<IExamSource>();
            builder.RegisterType<RegionSourceEge>().As<IRegionSource>();
            builder.RegisterType<SubjectSourceEge>().As<ISubjectSource>();
            builder.RegisterType<WaveSourceEge>().As<IWaveSource>();
            builder.RegisterType<ScheduleManager>().As<IScheduleManager>().SingleInstance();
        }

        private IVoiceDatasourceService Store => AutofacBuilder.Get<IVoiceDatasourceService>();

        private string RecordPath => AutofacBuilder.Get<IEnvironmentSpecialFolder>().RecordPath;

        /// <summary>
        /// A second store built outside the container over the same folders, so what it returns
        /// comes from the stored file and not from the container's instance.
        /// </summary>
        private DatasourceService Reopen()
        {
            var store = new DatasourceService(AutofacBuilder.Get<IEnvironmentSpecialFolder>());
            store.Configure(DbVersion);
            return store;
        }

        [Fact]
        public void ScheduleLoadedFromTheShippedFiles()
        {
            var exam = Store.Get<Exam>(x => x.ExamDate == new DateTime(2030, 12, 31));

            Assert.NotNull(exam);
            Assert.NotNull(Store.Get<Subject>(x => x.SubjectCode == exam.SubjectCode));
            Assert.NotNull(Store.Get<Wave>(x => x.WaveCode == exam.WaveCode));
            Assert.Equal("Москва", 77.GetRegionName());
        }

        [Fact]
        public void SavedEntitiesReadBackAfterReopenWithTheirReferences()
        {
            var subject = Store.Get<Subject>(x => x.SubjectCode == 29);
            var exam = new ExamInfo(2, subject, 1005) { AuditoriumInfo = new AuditoriumInfo { RegionCode = 77, StationCode = 12, AuditoriumCode = 7, PositionNumber = 3 } };
            Store.Save(exam);
            // DateTimeInputRegisterNumber is not set here; the assertion below expects saving to
            // have filled it.
            Store.Save(new EvvetiaInfo { ExamGlobalId = exam.ExamGlobalId, ExamInfo = exam, EvvetiaNumber = "1234567", Status = EvvetiaInfoStatusEnum.EvvetiaNumberGet });
            // The active exam goes to the journal first, so the ExamStart entry written next
            // carries its ExamGlobalId, 1005, as asserted below.
            Store.SaveJournalActiveExam(exam);
            Store.SaveJournal(ActionEnum.ExamStart.Set("начало"));

            var reopened = Reopen();
            var evvetia = reopened.Get<EvvetiaInfo>(x => x.ExamInfo.ExamGlobalId == 1005);
            var examInfo = reopened.Get<ExamInfo>(x => x.Key == exam.Key);

            // Same, not merely equal: the reopened store resolves the EvvetiaInfo's reference to
            // the very ExamInfo it returns for that key.
            Assert.Same(examInfo, evvetia.ExamInfo);
            Assert.Equal(new DateTime(2027, 6, 4), examInfo.ExamDateDate);
            // Region 77, subject 29, date 20270604, then station 12 and auditorium 7 padded to
            // four digits ("0012", "0007"), then position 3.
            Assert.Equal($"77-29-20270604-0012-0007-3-О", examInfo.GetPartExamFolderName());
            Assert.NotEqual(DateTime.MinValue, evvetia.DateTimeInputRegisterNumber);
            Assert.Equal(1005, reopened.Get<LoggerLournal>(x => x.Action == ActionEnum.ExamStart).ExamGlobalId);
        }

        [Fact]
        public void CorruptFileReportedInvalidAndRemoved()
        {
            var store = Reopen();
            // Junk written over the store, then Configure again, so the store opens the corrupt
            // file.
            File.WriteAllText(store.FileName, "{ not a store");
            store.Configure(DbVersion);

            Assert.False(store.IsValidDatabase());
            Assert.Throws<FailDatabaseException>(() => store.GetAll<ExamInfo>());

            store.RemoveDbFile();

            Assert.True(store.IsValidDatabase());
            Assert.False(File.Exists(store.FileName));
            Assert.Empty(store.GetAll<ExamInfo>());
        }

        [Fact]
        public void BackupCopiesTheStoreAndAFailedOneCallsBackWithNull()
        {
            var backup = Path.Combine(RecordPath, "journals", "VoiceJournal.dat");
            // Starts non-null, so Assert.Null below proves that the failing backup did call back,
            // with null.
            string copied = "not called";
            Store.Backup(backup, path => copied = path);

            Assert.Equal(backup, copied);
            Assert.True(File.Exists(backup));

            // A path beneath the backup file, which cannot be a folder, so the copy fails.
            Store.Backup(Path.Combine(backup, "inside a file"), path => copied = path);
            Assert.Null(copied);
        }

        public void Dispose()
        {
            Store.Dispose();
            Directory.Delete(Path.GetDirectoryName(RecordPath), true);
        }
    }
}
