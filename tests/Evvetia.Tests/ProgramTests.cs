using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Indexed;
using Evvetia.Common.AutofacImpl;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Interfaces;
using Evvetia.Voice.Client.Core;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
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
            // A store of its own: Mono's application data folder follows XDG_CONFIG_HOME
            var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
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
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                // As at the start, no exam is current
                typeof(Events).GetField("_currentExam", flags).SetValue(null, null);
            }
        }

        /// <summary>
        /// A station of region 1, PPE 12, on the first exam of the schedule
        /// </summary>
        private static ExamInfo SaveStation(out Exam exam)
        {
            var store = AutofacBuilder.Get<IVoiceDatasourceService>();
            exam = store.GetAll<Exam>().First(x => x.WaveCode < 90 && x.SubjectCode == 29);
            var info = new ExamInfo(exam.WaveCode, store.Get<Subject>(x => x.SubjectCode == 29), exam.ExamGlobalId)
            {
                AuditoriumInfo = new AuditoriumInfo { RegionCode = 1, StationCode = 12, AuditoriumCode = 5, PositionNumber = 3 }
            };
            Events.SaveAuditoriumInfo(info);
            return info;
        }

        /// <summary>
        /// Exam materials for the station, written by the README's script on a stand-in token
        /// </summary>
        private static string MakeKimPackage(DateTime examDate)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var token = Directory.CreateDirectory(Path.Combine(folder, "token")).FullName;
            GostCryptoTests.MakeContainer(token, "station", "12345678", 365);
            GostCryptoTests.MakeContainer(token, "rcoi", "87654321", 365);
            Environment.SetEnvironmentVariable("CSP_STANDIN_TOKEN_DIR", token);
            var bin = Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location);
            var script = Path.GetFullPath(Path.Combine(bin, "../../../../../scripts/make-kim-package.cs"));
            var references = string.Join(" ", new[] { "Crypto.Gost", "Creator", "Entities", "Serializer", "Crypto.Infrastructure", "Crypto.Interfaces" }.Select(x => $"-r:Evvetia.{x}.dll"));
            var start = new ProcessStartInfo("csharp", $"{references} {script} -- {folder} 1 29 {examDate:yyyy-MM-dd} 12 Instructions/29_demo.pdf 0000000000001")
            {
                WorkingDirectory = bin,
                UseShellExecute = false
            };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.True(File.Exists(Path.Combine(folder, "key.dat")));
            }
            return folder;
        }

        /// <summary>
        /// J8: the key file as the key upload view loads it
        /// </summary>
        [Fact]
        public void KeyOfTheStationLoadedAndOneOfAnotherRegionRefused()
        {
            WithProgramContainer(() =>
            {
                var info = SaveStation(out var exam);
                var key = Path.Combine(MakeKimPackage(exam.ExamDate), "key.dat");

                info.AuditoriumInfo.RegionCode = 2;
                Assert.False(AppConfigContainer.SetKey(File.ReadAllBytes(key), key));
                Assert.Equal(new[] { 104 }, AppConfigContainer.GetErrors().Select(x => x.Code));
                Assert.Null(Events.GetAuditoriumInfo().SymmetricKey);

                info.AuditoriumInfo.RegionCode = 1;
                Assert.True(AppConfigContainer.SetKey(File.ReadAllBytes(key), key));
                Assert.Equal(29, AppConfigContainer.GetKey().Single().SubjectCode);
            });
        }

        /// <summary>
        /// J9 behind the token check: the GEK member's container loaded as the check loads it
        /// </summary>
        [Fact]
        public void KimPackageDecryptedWithTheTokensKeyAndATamperedOneRefused()
        {
            WithProgramContainer(() =>
            {
                SaveStation(out var exam);
                var folder = MakeKimPackage(exam.ExamDate);
                var key = Path.Combine(folder, "key.dat");
                Assert.True(AppConfigContainer.SetKey(File.ReadAllBytes(key), key));
                Assert.True(AutofacBuilder.Get<ICryptoService>().LoadContainer(GostCryptoTests.Container("station"), "12345678"));
                var validator = AutofacBuilder.Get<IEvvetiaValidatorService>();
                var data = AutofacBuilder.Get<IEvvetiaDataService>();
                var kim = File.ReadAllBytes(Path.Combine(folder, "kim", "29_1.kim"));

                Assert.True(validator.ValidateEvvetiaPackage(new[] { Tuple.Create("29_1.kim", kim) }, out var items));
                Assert.True(data.DecryptPackage(items, IntPtr.Zero));
                Assert.NotNull(data.Container.FindVariant("0000000000001", 1, 29, exam.ExamDate, exam.WaveCode));
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location), "Instructions", "29_demo.pdf")),
                    data.Container.SelectedVariant.GetDocument());

                var creator = AutofacBuilder.Get<ICryptoEvvetiaCreator>();
                var crypto = creator.ReadCryptoEvvetia(kim);
                crypto.EncryptedEvvetia[crypto.EncryptedEvvetia.Length / 2] ^= 1;
                var tampered = creator.CreateCryptoEvvetia(crypto.EvvetiaHeader, crypto.EncryptedEvvetia);
                Assert.False(data.DecryptPackage(new[] { Tuple.Create("29_1.kim", tampered) }, IntPtr.Zero));
                Assert.True(data.Container.IsEmpty);
            });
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
                var info = SaveStation(out var exam);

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
