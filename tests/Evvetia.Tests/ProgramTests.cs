using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autofac;
using Autofac.Features.Indexed;
using Data.Transfer.Enities;
using Evvetia.Common.AutofacImpl;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Interfaces;
using Evvetia.Voice.Client.Core;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.RegistrationNumberPresenters;
using Evvetia.Voice.Client.Core.Wizard.View;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.ProtocolEntities.Protocols;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.ExportEventArgs;
using Evvetia.Voice.Client.Core.Core.Protokol;
using Evvetia.Voice.Client.Core.Core.Verification;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using VoiceApi;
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
                // The station's devices, views and store end with their container, as they end with the program
                AutofacBuilder.Container?.Dispose();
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
            var start = new ProcessStartInfo("csharp", $"{references} {script} -- {folder} 1 29 {examDate:yyyy-MM-dd} 12 5 Instructions/29_demo.pdf 1234567890128 2000000000008")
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
        /// Key upload ("Загрузка ключа доступа к ЭМ"): the key file as the key upload view loads it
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

                // Online, with no file of the internet package or none loaded: refused as not matching it
                info.AuditoriumInfo.Source = Evvetia.Common.StationLogic.SourceType.FullPackage;
                foreach (var package in new[] { new FullPackage { FullPackageFileName = "absent.ipem", SubjectCode = 29, ExamDate = exam.ExamDate, RegionCode = 1 }, null })
                {
                    info.FullPackage = package;
                    Assert.False(AppConfigContainer.SetKey(File.ReadAllBytes(key), key));
                    Assert.Equal(new[] { 107 }, AppConfigContainer.GetErrors().Select(x => x.Code));
                }
            });
        }

        /// <summary>
        /// Behind the token check: the station's key loaded and the GEK member's container loaded as
        /// the check loads it; the folder of the exam materials
        /// </summary>
        private static string LoadKeyBehindTheTokenCheck(Exam exam) => LoadKeyBehindTheTokenCheck(MakeKimPackage(exam.ExamDate));

        private static string LoadKeyBehindTheTokenCheck(string folder)
        {
            var key = Path.Combine(folder, "key.dat");
            Assert.True(AppConfigContainer.SetKey(File.ReadAllBytes(key), key));
            Assert.True(AutofacBuilder.Get<ICryptoService>().LoadContainer(GostCryptoTests.Container("station"), "12345678"));
            return folder;
        }

        /// <summary>
        /// Reading the KIM ("Прочитать КИМ") behind the token check
        /// </summary>
        [Fact]
        public void KimPackageDecryptedWithTheTokensKeyAndATamperedOneRefused()
        {
            WithProgramContainer(() =>
            {
                SaveStation(out var exam);
                var folder = LoadKeyBehindTheTokenCheck(exam);
                var validator = AutofacBuilder.Get<IEvvetiaValidatorService>();
                var data = AutofacBuilder.Get<IEvvetiaDataService>();
                var kim = File.ReadAllBytes(Path.Combine(folder, "kim", "29_1.kim"));

                Assert.True(validator.ValidateEvvetiaPackage(new[] { Tuple.Create("29_1.kim", kim) }, out var items));
                Assert.True(data.DecryptPackage(items, IntPtr.Zero));
                Assert.NotNull(data.Container.FindVariant("1234567890128", 1, 29, exam.ExamDate, exam.WaveCode));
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

        /// <summary>
        /// The internet package of technical preparation and the KIM read from it behind the token
        /// check: the package loaded as technical preparation loads it, the KIM unpacked from it,
        /// checked and decrypted as the station preparation reads KIMs from their source
        /// </summary>
        [Fact]
        public void KimReadFromTheLoadedInternetPackageAndDecrypted()
        {
            WithProgramContainer(() =>
            {
                var info = SaveStation(out var exam);
                info.AuditoriumInfo.Source = Evvetia.Common.StationLogic.SourceType.FullPackage;
                var folder = MakeKimPackage(exam.ExamDate);
                var packages = AutofacBuilder.Get<IFullPackageManager>();
                var package = Directory.GetFiles(folder, "*.ipem").Single();
                global::Files.Core.FileManager.SaveFile(Path.Combine(packages.FullPackageFolder, Path.GetFileName(package)), package, true, false, true);
                var metadata = packages.ReadFullPackageMetadata(package, false);
                info.FullPackage = new FullPackage { FullPackageFileName = Path.GetFileName(package), SubjectCode = metadata.SubjectCode, ExamDate = metadata.ExamDate, RegionCode = metadata.RegionCode };
                Events.SaveAuditoriumInfo(info);
                LoadKeyBehindTheTokenCheck(folder);

                var kims = AutofacBuilder.Get<ICdRomUtils>().ReadEvvetia(out var invalid, out var noKims)
                    .Select(i => new Evvetia.Voice.Client.Core.Dto.EvvetiaValidationItem { FileName = i.Item1, Header = i.Item2, Key = i.Item3 }).ToList();
                Assert.Empty(invalid);
                Assert.True(AutofacBuilder.Get<IEvvetiaValidatorService>().Validate(kims, noKims));
                Assert.True(AutofacBuilder.Get<IEvvetiaDataService>().DecryptFiles(kims, IntPtr.Zero).Result);
                Assert.Equal(1, AutofacBuilder.Get<IEvvetiaDataService>().Container.Count);
            });
        }

        /// <summary>
        /// Runs the action and closes the message boxes it shows; their captions
        /// </summary>
        private static List<string> CloseMessageBoxes(Action action)
        {
            var captions = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        /// <summary>
        /// The number typed in the registration step's three boxes
        /// </summary>
        private static void TypeRegistrationNumber(IWizardStep registration, string number)
        {
            foreach (var (box, part) in new[] { ("tb_Number1", number.Substring(0, 1)), ("tb_Number2", number.Substring(1, 6)), ("tb_Number3", number.Substring(7)) })
                ((Control)typeof(RegistrationNumberView).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(registration.WizardControl)).Text = part;
        }

        /// <summary>
        /// The registration number, the exam's activation and the participant's way through the exam
        /// behind the token check: the registration number typed in the step's boxes routes the
        /// participant by the status the steps set to the steps Program.cs registers; a malformed
        /// number, a started and a finished exam are refused; the exam's start shows the KIM number;
        /// the end of the exam offers the next participant
        /// </summary>
        [Fact]
        public void RegistrationNumberRoutesTheParticipantAndTheEndOffersTheNext()
        {
            WithProgramContainer(() =>
            {
                SaveStation(out var exam);
                var folder = LoadKeyBehindTheTokenCheck(exam);
                ReadKim(folder);
                var steps = AutofacBuilder.Get<IIndex<WizardPresenterStepEnum, IWizardStep>>();
                var registration = (RegistrationNumberPresenterEge)steps[WizardPresenterStepEnum.RegnumberCheck];
                IWizardStep target = null;
                registration.OnSwitchToStep += step => target = step;
                TypeRegistrationNumber(registration, "1234567890120");
                Assert.Single(CloseMessageBoxes(() => registration.TryNext()));
                Assert.Null(target);

                TypeRegistrationNumber(registration, "1234567890128");
                registration.TryNext();
                Assert.Same(steps[WizardPresenterStepEnum.EvvetiaInstructions], target);
                var participant = Events.GetEvvetiaInfoItem(x => x.RegistrationNumber == "1234567890128");
                Assert.Equal(EvvetiaInfoStatusEnum.EvvetiaNumberGet, participant.Status);

                // The exam's activation: its start shows the participant's KIM number and starts the exam
                var activation = steps[WizardPresenterStepEnum.ActivatExam];
                var started = false;
                activation.GetType().GetEvent("OnToNextStep").AddEventHandler(activation, (Action)(() => started = true));
                activation.DisplayStep();
                Assert.Contains(AllControls((Control)activation.WizardControl).OfType<Label>(), label => label.Text.Contains(participant.EvvetiaNumber));
                AllControls((Control)activation.WizardControl).OfType<Button>().First(b => b.Text == "Начать экзамен").PerformClick();
                Assert.True(started);

                // Entered again with the status a step set: after the instructions to the KIM number
                // check, after the check to its recording; once the KIM number is recorded (the exam
                // begun) and after the answers were listened to, refused
                foreach (var (status, step) in new[] { (EvvetiaInfoStatusEnum.Exam, WizardPresenterStepEnum.VerifideSelectedEvvetia), (EvvetiaInfoStatusEnum.IsTruancy, WizardPresenterStepEnum.EvvetiaNumberRecorder) })
                {
                    participant.Status = status;
                    Events.SaveEvvetiaInfo(participant);
                    registration.TryNext();
                    Assert.Same(steps[step], target);
                }
                foreach (var status in new[] { EvvetiaInfoStatusEnum.TrainingPassed, EvvetiaInfoStatusEnum.TrainingFinished })
                {
                    participant.Status = status;
                    Events.SaveEvvetiaInfo(participant);
                    target = null;
                    Assert.Single(CloseMessageBoxes(() => registration.TryNext()));
                    Assert.Null(target);
                }

                var finish = steps[WizardPresenterStepEnum.Finish];
                finish.OnSwitchToStep += step => target = step;
                AllControls((Control)finish.WizardControl).OfType<Button>().First(b => b.Text == "Следующий участник").PerformClick();
                Assert.Same(registration, target);
            });
        }

        /// <summary>
        /// The exam and listening to the answers behind the token check: the exam step as the program
        /// shows it (its title, preparation and answer timers) records the answer through VoiceApi
        /// from the stand-in microphone into the exam folder, and goes on to listening to the
        /// answers, which lists the answer with its length
        /// </summary>
        [Fact]
        public void ExamRecordsTheAnswerAndTheAnswersAreListedWithTheirLength()
        {
            WithProgramContainer(() =>
            {
                var info = SaveStation(out var exam);
                var folder = LoadKeyBehindTheTokenCheck(exam);
                ReadKim(folder);
                var recorder = OpenRecordings(info, out var window);
                var steps = AutofacBuilder.Get<IIndex<WizardPresenterStepEnum, IWizardStep>>();
                var registration = (RegistrationNumberPresenterEge)steps[WizardPresenterStepEnum.RegnumberCheck];
                TypeRegistrationNumber(registration, "2000000000008");
                registration.TryNext();
                // as the KIM number recording step does before the exam
                recorder.ReadyRecording();

                IWizardStep target = null;
                var evvetia = steps[WizardPresenterStepEnum.Evvetia];
                evvetia.OnSwitchToStep += step => target = step;
                window.Controls.Add((Control)evvetia.WizardControl);
                evvetia.DisplayStep();
                PumpUntil(() => target != null, 90);

                Assert.Same(steps[WizardPresenterStepEnum.EvvetiaResultPlayer], target);
                target.DisplayStep();
                var answer = recorder.CurrentExam[Events.GetCurrentEvvetiaInfo().EvvetiaNumber].Values.Single();
                Assert.InRange(answer.Duration.TotalSeconds, 9, 12);
                Assert.NotEmpty(Directory.GetFiles(recorder.CurrentExam.Path, "*.audio"));
                window.Close();
            });
        }

        /// <summary>
        /// The script's KIM decrypted into the station's KIM container, as the station preparation reads it
        /// </summary>
        private static void ReadKim(string folder) =>
            AutofacBuilder.Get<IEvvetiaDataService>().DecryptPackage(new[] { Tuple.Create("29_1.kim", File.ReadAllBytes(Path.Combine(folder, "kim", "29_1.kim"))) }, IntPtr.Zero);

        /// <summary>
        /// The exam's recordings opened as the workplace step opens them, in a shown window that is the
        /// program's main window, as WizardForm is
        /// </summary>
        private static IExamRecorderImpl OpenRecordings(ExamInfo info, out Form window)
        {
            window = new Form();
            window.Show();
            AppManager.Instance.Owner = window;
            var recorder = AutofacBuilder.Get<IExamRecorderImpl>();
            recorder.Initialize(info);
            return recorder;
        }

        /// <summary>
        /// Lets the window's messages run until the condition holds or the time is up
        /// </summary>
        private static bool PumpUntil(Func<bool> condition, int seconds)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>
        /// A flash drive: a folder that Mono's DriveInfo takes as the drive's root
        /// </summary>
        private static DriveInfo FlashDrive(string folder)
        {
            var drive = new DriveInfo(Directory.CreateDirectory(folder).FullName);
            typeof(DriveInfo).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(drive, folder);
            return drive;
        }

        /// <summary>
        /// The station behind the token check with one participant's answer recorded through VoiceApi,
        /// as the exam step records it; the folder of the exam materials and token
        /// </summary>
        private static string RecordOneAnswer(out ExamInfo info, out Form window)
        {
            info = SaveStation(out var exam);
            var folder = LoadKeyBehindTheTokenCheck(exam);
            var recorder = OpenRecordings(info, out window);
            recorder.ReadyRecording();
            var done = false;
            recorder.SoundRecorderOnRecordComplete += length => done = true;
            recorder.Record("1000001", 1, "1", TimeSpan.FromSeconds(1));
            Assert.True(PumpUntil(() => done, 20));
            return folder;
        }

        /// <summary>
        /// Saving the answers and exporting the package behind the token check: the answers saved to
        /// a flash drive once (VoiceApi's export, as saving the answers runs it), then the export
        /// service packs them for the region's certificates into the .abnk, which the regional
        /// centre's key opens back to the zipped answers; a region whose certificate has expired is
        /// refused
        /// </summary>
        [Fact]
        public void AnswersSavedOnceAndTheirPackageOpensWithTheRegionalKey()
        {
            WithProgramContainer(() =>
            {
                var folder = RecordOneAnswer(out var info, out var window);
                var drive = FlashDrive(Path.Combine(folder, "flash"));
                var audio = AutofacBuilder.Get<IExamRecorderImpl>().CurrentExam;
                audio.Export(drive);
                Assert.Single(Directory.GetFiles(Path.Combine(folder, "flash", "exam"), "*.audio", SearchOption.AllDirectories));
                Assert.Throws<DuplicateExportException>(() => audio.Export(drive));

                var certificates = Path.Combine(folder, "rcoi.pkg");
                var script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location), "../../../../../scripts/make-cert-package.py"));
                using (var process = Process.Start(new ProcessStartInfo("python3", $"{script} {certificates} 1 {Path.Combine(folder, "token", "rcoi", "certificate.cer")}") { UseShellExecute = false }))
                    process.WaitForExit();
                AutofacBuilder.Get<ICertificatePackageService>().Load(certificates, 1);
                var export = AutofacBuilder.Get<IExportService>();
                ExportCompletedEventArgs result = null;
                export.ExportCompleted += (s, e) => result = e;
                ExportCompletedEventArgs Export()
                {
                    result = null;
                    // The export step reports the end in its own message box, which is closed
                    CloseMessageBoxes(() =>
                    {
                        export.Export(new ExportParams(info, drive, IntPtr.Zero, (date, works, old) => new ExportConfirmationResult { Result = true }));
                        PumpUntil(() => result != null, 60);
                        PumpUntil(() => false, 2);
                    });
                    return result;
                }

                Assert.False(Export().HasError, result.Message);
                DataPackage package;
                using (var stream = File.OpenRead(Directory.GetFiles(Path.Combine(folder, "flash"), "*.abnk", SearchOption.AllDirectories).Single()))
                    package = AutofacBuilder.Get<IDataPackageSerialiser>().Deserialize(stream);
                byte[] zip;
                using (var rcoi = new Evvetia.Crypto.Gost.GostCryptoService())
                {
                    Assert.True(rcoi.LoadContainer(GostCryptoTests.Container("rcoi"), "87654321"));
                    zip = rcoi.DecryptMessage(package.DataPackageItem.Single().Data);
                }
                using (var archive = Ionic.Zip.ZipFile.Read(new MemoryStream(zip)))
                    Assert.Contains(archive.EntryFileNames, name => name.EndsWith("1000001_1.audio"));

                GostCryptoTests.MakeContainer(Path.Combine(folder, "token"), "expired", "11111111", -1);
                var store = AutofacBuilder.Get<IVoiceDatasourceService>();
                store.Remove<CertPackage>(x => x.RegionCode == 1);
                store.Save(new CertPackage { RegionCode = 1, Certificates = { new CertificateItem { Data = File.ReadAllBytes(Path.Combine(folder, "token", "expired", "certificate.cer")) } } });
                Assert.True(Export().HasError);
                window.Close();
            });
        }

        /// <summary>
        /// Saving the journal: the station's journal written to the drive's export folder and read back
        /// </summary>
        [Fact]
        public void JournalWrittenToTheDriveAndReadBack()
        {
            WithProgramContainer(() =>
            {
                var folder = RecordOneAnswer(out var info, out var window);
                var drive = Path.Combine(folder, "flash");
                var written = AutofacBuilder.Get<IExportJournalService>()
                    .Export(AutofacBuilder.Get<IExamRecorderImpl>().CurrentExam, info, Events.GetEvvetiaInfo(x => true), drive);
                Assert.True(PumpUntil(() => written.IsCompleted, 30));

                var journal = AutofacBuilder.Get<IBSerializer>().Deserialize<ProtocolVoiceReport>(File.ReadAllBytes(Directory.GetFiles(drive, "*", SearchOption.AllDirectories).Single()));
                Assert.Equal("1000001", journal.Participants.Single().Records.Single().Number);
                window.Close();
            });
        }

        private static IEnumerable<Control> AllControls(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>
        /// "Новый экзамен" on a station that has an exam: a new exam, none chosen yet, is current in the
        /// station's auditorium, and the workplace step offers wave, subject and exam anew
        /// </summary>
        [Fact]
        public void NewExamOnAStationWithAnExamOffersTheExamAnew()
        {
            WithProgramContainer(() =>
            {
                var info = SaveStation(out _);
                AllControls(new Evvetia.Voice.Client.Core.Wizard.Controls.SelectExamControl()).OfType<Button>().First(b => b.Text == "Новый экзамен").PerformClick();

                var current = Events.GetAuditoriumInfo();
                Assert.NotSame(info, current);
                Assert.Equal(-1, current.ExamGlobalId);
                Assert.Equal(5, current.AuditoriumInfo.AuditoriumCode);
                var workplace = AutofacBuilder.Get<IIndex<WizardPresenterStepEnum, IWizardStep>>()[WizardPresenterStepEnum.CheckAuditorium];
                workplace.DisplayStep();
                Assert.All(AllControls((Control)workplace.WizardControl).OfType<ComboBox>(), box => Assert.True(box.Enabled));
            });
        }

        /// <summary>
        /// The hashes stored beside exported answers, compared by a later check of the folder
        /// </summary>
        [Fact]
        public void ExportedFilesComparedWithTheHashesStoredBesideThem()
        {
            WithProgramContainer(() =>
            {
                SaveStation(out _);
                var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                File.WriteAllText(Path.Combine(folder, "header.xd"), "header");
                File.WriteAllText(Path.Combine(folder, "1_1.audio"), "answer");
                var versions = AutofacBuilder.Get<IVersionConfiguration>();
                var export = new ProtocolVerification(versions, folder);
                export.Execute(new Md5Verification(folder));
                export.Save();

                Assert.Equal(ProtokolState.Success, new ProtocolVerification(versions, folder).Compare());
                File.WriteAllText(Path.Combine(folder, "1_1.audio"), "changed");
                Assert.Equal(ProtokolState.Error, new ProtocolVerification(versions, folder).Compare());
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
                    WizardPresenterStepEnum.CheckToken, WizardPresenterStepEnum.RegnumberCheck, WizardPresenterStepEnum.EvvetiaInstructions,
                    WizardPresenterStepEnum.VolumeLeveMusicStep, WizardPresenterStepEnum.BackGroundMusicShow, WizardPresenterStepEnum.VerifideSelectedEvvetia,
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
                // The fonts that the start wrote are registered again on a later start
                Assert.True(new FontService(AutofacBuilder.Get<IEnvironmentSpecialFolder>(), AutofacBuilder.Get<Evvetia.Common.Infrastructure.ILogger>()).CheckFont());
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
