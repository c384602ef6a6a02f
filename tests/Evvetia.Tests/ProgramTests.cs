using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Indexed;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Xunit;

namespace Evvetia.Tests
{
    /// <summary>
    /// The container built the way the program's start builds it
    /// </summary>
    [Collection("Station container")]
    public class ProgramTests
    {
        private static void WithProgramContainer(Action test)
        {
            var program = Type.GetType("Evvetia.Voice.Client.Ege.Program, Evvetia.Voice.Client.Ege", true);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            try
            {
                typeof(CoreConfigurator).GetMethod("RegistryIoc", flags).Invoke(null, null);
                program.GetMethod("RegistryIoc", flags).Invoke(null, null);
                AutofacBuilder.Init();
                test();
            }
            finally
            {
                // The registrations stay queued on the static event; later containers must not get them
                typeof(AutofacBuilder).GetField("OnInit", flags).SetValue(null, null);
            }
        }

        [Fact]
        public void EveryRegisteredStepResolves()
        {
            WithProgramContainer(() =>
            {
                var steps = AutofacBuilder.Get<IIndex<WizardPresenterStepEnum, IWizardStep>>();
                var registered = Enum.GetValues(typeof(WizardPresenterStepEnum)).Cast<WizardPresenterStepEnum>().Distinct()
                    .Where(x => steps.TryGetValue(x, out _)).ToArray();
                Assert.Equal(new[]
                {
                    WizardPresenterStepEnum.CheckAuditorium, WizardPresenterStepEnum.CheckRequirements, WizardPresenterStepEnum.KEYS,
                    WizardPresenterStepEnum.RecordWrite, WizardPresenterStepEnum.DemoEvvetiaPrepare, WizardPresenterStepEnum.DemoEvvetiaShow,
                    WizardPresenterStepEnum.CheckToken, WizardPresenterStepEnum.RegnumberCheck, WizardPresenterStepEnum.VerifideSelectedEvvetia,
                    WizardPresenterStepEnum.EvvetiaInstructions, WizardPresenterStepEnum.VolumeLeveMusicStep, WizardPresenterStepEnum.BackGroundMusicShow,
                    WizardPresenterStepEnum.EvvetiaNumberRecorder, WizardPresenterStepEnum.ActivatExam, WizardPresenterStepEnum.Evvetia,
                    WizardPresenterStepEnum.EvvetiaResultPlayer, WizardPresenterStepEnum.Finish, WizardPresenterStepEnum.SaveResult,
                    WizardPresenterStepEnum.Export
                }, registered);
                var builder = AutofacBuilder.Get<IWizardStepBuilder>();
                Assert.Same(steps[WizardPresenterStepEnum.CheckAuditorium], builder.GetStartupControl());
                // The names the technical preparation navigates by reach the registered steps
                Assert.Same(steps[WizardPresenterStepEnum.RecordWrite], builder.GetControl(WizardPresenterStepEnum.RecordState));
                Assert.Same(steps[WizardPresenterStepEnum.DemoEvvetiaPrepare], builder.GetControl(WizardPresenterStepEnum.EvvetiaDisc));
                Assert.Same(steps[WizardPresenterStepEnum.CheckRequirements], builder.GetControl(WizardPresenterStepEnum.StartupTestFont32Presenter));
            });
        }

        /// <summary>
        /// The passport row opens only behind the token check, which the licence refusal keeps shut
        /// on these machines; the export it starts runs here from the program's own service.
        /// </summary>
        [Fact]
        public void StationPassportWrittenAsPdfAndActToTheChosenDrive()
        {
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            WithProgramContainer(() =>
            {
                var store = AutofacBuilder.Get<IVoiceDatasourceService>();
                var exam = store.GetAll<Exam>().First(x => x.WaveCode < 90);
                var info = new ExamInfo(exam.WaveCode, store.Get<Subject>(x => x.SubjectCode == exam.SubjectCode), exam.ExamGlobalId)
                {
                    AuditoriumInfo = new AuditoriumInfo { RegionCode = 1, StationCode = 12, AuditoriumCode = 5, PositionNumber = 3 }
                };
                Events.SaveAuditoriumInfo(info);

                // On a pool thread, as the passport dialog runs it
                var passport = new PassportData { Number = "77", Region = 1, RegionName = "Республика Адыгея", StationCode = 12 };
                System.Threading.Tasks.Task.Run(() => AutofacBuilder.Get<IExportPassportStation>().Export(passport, info, drive)).Wait();

                var folder = Path.Combine(drive, "PPE_Export_EGE", $"01_0012_{exam.ExamDate:yyyyMMdd}");
                var files = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
                Assert.Contains($"PASSPORT_VOICE_EGE_01_0012_{exam.ExamDate:yyyyMMdd}_{exam.SubjectCode:00}-{info.SubjectCode.SubjectName.Substring(0, 3).ToUpper()}_0005_003.pdf", files);
                Assert.Equal(2, files.Length);
            });
        }
    }
}
