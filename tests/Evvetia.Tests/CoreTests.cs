/*
 * Tests for the wizard's core rules, each run against a service container built the way the
 * program builds it. The constructor and Register set up a store in a folder unique to each test
 * instance, and Dispose closes that store and deletes its folder. Most tests build their own
 * objects, such as small step containers, timers, forms and parsers, and check one rule each. The
 * UI tests show real forms and find controls by walking the control tree with AllControls. Several
 * tests share state through the static Events: they save an ExamInfo there and then change that
 * same instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Data.Transfer.Enities;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Creator;
using Evvetia.Integrations.Enums;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.ToFuture;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Utils;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.ScheduleInit;
using Evvetia.Voice.Datasource.Services;
using Scheduler;
using Scheduler.Core;
using Scheduler.Ege;
using Xunit;

namespace Evvetia.Tests
{
    /// <summary>
    /// The rules the wizard shell rests on: the order of the steps, the activation code and the
    /// names of exported answer folders.
    /// </summary>
    [Collection("Station container")]
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// The random suffix keeps the store of each test instance apart from those of other tests
        /// and runs.
        /// </summary>
        private readonly string _baseFolder = "EvvetiaCoreTests-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// The handler is removed right after Init because OnInit keeps its handlers, so a later
        /// Init would register this instance's folder again.
        /// </summary>
        public CoreTests()
        {
            // The program's way: registrations on OnInit, and Init sets the service locator too
            AutofacBuilder.OnInit += Register;
            AutofacBuilder.Init();
            AutofacBuilder.OnInit -= Register;
        }

        /// <summary>
        /// Registers the datasource store in this instance's folder, both serializers as single
        /// instances, and a quiet logger.
        /// </summary>
        private void Register(ContainerBuilder builder)
        {
            DatasourceTests.RegisterStore(builder, _baseFolder);
            builder.RegisterType<CryptoSerializerEge>().As<IBSerializer>().SingleInstance();
            builder.RegisterType<DataPackageSerialiser>().As<IDataPackageSerialiser>().SingleInstance();
            builder.RegisterType<QuietLogger>().As<ILogger>();
        }

        /// <summary>
        /// The first container has a completed first step and an unfinished CheckRequirements step,
        /// so startup gives requirements. Starting from there, the next step returned is the
        /// CheckToken step and not the step registered under RecordWrite.
        /// </summary>
        [Fact]
        public void StartupPassesCompletedStepsAndNextSkipsStepsOverTypeOneHundred()
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new Step(WizardType.TechSpec, true)).Keyed<IWizardStep>(WizardPresenterStepEnum.CheckAuditorium);
            var requirements = new Step(WizardType.TechSpec, false);
            builder.RegisterInstance(requirements).Keyed<IWizardStep>(WizardPresenterStepEnum.CheckRequirements);
            builder.RegisterInstance(new Step(WizardType.RecordState, false)).Keyed<IWizardStep>(WizardPresenterStepEnum.RecordWrite);
            var token = new Step(WizardType.Organizator, false);
            builder.RegisterInstance(token).Keyed<IWizardStep>(WizardPresenterStepEnum.CheckToken);
            builder.RegisterType<QuietLogger>().As<ILogger>();
            builder.RegisterType<WizardStepsBuilder>().As<IWizardStepBuilder>();
            var steps = builder.Build().Resolve<IWizardStepBuilder>();

            Assert.Same(requirements, steps.GetStartupControl());
            Assert.Same(token, steps.GetNextStepControl());

            // every step completed: the startup stops at the last one
            builder = new ContainerBuilder();
            builder.RegisterInstance(new Step(WizardType.TechSpec, true)).Keyed<IWizardStep>(WizardPresenterStepEnum.CheckAuditorium);
            var last = new Step(WizardType.RecordState, true);
            // The completed step is keyed by the largest enum value, so every registered step is
            // completed and startup must return the last one.
            builder.RegisterInstance(last).Keyed<IWizardStep>(System.Enum.GetValues(typeof(WizardPresenterStepEnum)).Cast<WizardPresenterStepEnum>().Max());
            builder.RegisterType<QuietLogger>().As<ILogger>();
            builder.RegisterType<WizardStepsBuilder>().As<IWizardStepBuilder>();
            Assert.Same(last, builder.Build().Resolve<IWizardStepBuilder>().GetStartupControl());
        }

        /// <summary>
        /// The OVZ exam's choice of a variant: the variant chosen before the last one is the one whose
        /// question follows
        /// </summary>
        [Fact]
        public void OvzVariantChosenBeforeTheLastIsTheOneAnswered()
        {
            // Two variants, with their pages at 1 and 2 and their answers at 10 + number. Page 11
            // can therefore only be the answer of variant 1, the one at index 0.
            var task = new MetaDataTask { Number = 1, Type = TaskType.Chooser };
            for (var number = 1; number <= 2; number++)
            {
                var variant = new MetaDataPreparation { Number = number, PageNumber = number };
                variant.Answers.Add(new MetaDataAnswer { Number = 1, PageNumber = 10 + number });
                task.Preparations.Add(variant);
            }
            var command = new EvvetiaViewCommand(new[] { task }, new QuietLogger());
            command.NextStep();
            command.NextStep();
            // Variant index 0 is chosen after two steps. Two more steps must pass the title
            // question and land on that variant's answer page.
            command.ChooseVariant(0);
            command.NextStep();
            Assert.Equal(EvvetiaStep.TitleQuestion, command.EvvetiaStep);
            command.NextStep();
            Assert.Equal(11, command.CurrentPageNumber);
        }

        /// <summary>
        /// The preparation's countdown aborted by "Далее" and started at once for the next
        /// preparation ends once; so does the OVZ exam's timer started again while it runs
        /// </summary>
        [Fact]
        public void PreparationCountdownAbortedAndStartedAnewEndsOnce()
        {
            // PreparePart is disposed at the end so its timer cannot keep running into other
            // tests.
            using (var part = new PreparePart())
            {
                var ends = 0;
                part.AfterTimer += () => Interlocked.Increment(ref ends);
                var timer = new VoiceTimer();
                var stops = 0;
                timer.OnTimeStop += () => Interlocked.Increment(ref stops);
                // The VoiceTimer starts at 2 s and is restarted at 1 s while still running.
                // PreparePart starts at 3 s, is aborted after 300 ms and restarted at 1 s.
                timer.Start(TimeSpan.FromSeconds(2));
                part.StartTimer(3);
                Thread.Sleep(300);
                part.Abort();
                part.StartTimer(1);
                timer.Start(TimeSpan.FromSeconds(1));
                // 4.5 s is longer than the first 3 s countdown would have run, so an end left over
                // from the aborted start would also be counted.
                Thread.Sleep(4500);
                Assert.Equal(1, ends);
                Assert.Equal(1, stops);
            }
        }

        /// <summary>
        /// The media types the workplace step offers are the ones the KIM reading and key upload ask for
        /// </summary>
        [Fact]
        public void OfferedMediaTypesSelectTheInternetPackageAndFlashPaths()
        {
            // ExamGlobalId -1 points at no exam. Only the auditorium source decides IsInternet and
            // IsUsb.
            var info = new ExamInfo { ExamGlobalId = -1, AuditoriumInfo = new AuditoriumInfo { Source = Evvetia.Common.StationLogic.SourceType.FullPackage } };
            Events.SaveAuditoriumInfo(info);
            Assert.True(Events.IsInternet());
            Assert.False(Events.IsUsb());
            // The source is changed on the saved instance without saving it again. The asserts
            // rely on Events reading that same object.
            info.AuditoriumInfo.Source = Evvetia.Common.StationLogic.SourceType.Flash;
            Assert.True(Events.IsUsb());
            Assert.False(Events.IsInternet());
        }

        [Fact]
        public void ActivationCodeFollowsTheDateAndTheAuditorium()
        {
            // The exam dated 31 December gives the 3112 of the worked sum below, with the day
            // before the month. First throws if the store has no such exam.
            var exam = AutofacBuilder.Get<IVoiceDatasourceService>().GetAll<Exam>().First(x => x.ExamDate.Day == 31 && x.ExamDate.Month == 12);
            var info = new ExamInfo { ExamGlobalId = exam.ExamGlobalId, AuditoriumInfo = new AuditoriumInfo { AuditoriumCode = 1 } };
            Events.SaveAuditoriumInfo(info);
            var codes = new ActivationCodeImpl(AutofacBuilder.Get<IVoiceDatasourceService>());

            // 3112 xor 5551 = 6535; 6535 * 29 + 1258 = 190773
            Assert.Equal("0773", codes.GenerateActivationCode());
            // Auditorium code 2 must change the code. The instance is changed in place, with no
            // new save.
            info.AuditoriumInfo.AuditoriumCode = 2;
            Assert.NotEqual("0773", codes.GenerateActivationCode());
            info.AuditoriumInfo.IsReserve = true;
            // For a reserve auditorium the xor constant is 5555 instead of 5551. The result is
            // taken modulo 10000 and padded to four digits.
            Assert.Equal($"{((3112 ^ 5555) * 29 + 1258) % 10000:0000}", codes.GenerateActivationCode());
        }

        [Fact]
        public void StartPasswordRefusedWhenWrongAndAcceptedWhenRight()
        {
            // The form checks the typed password against the value this delegate returns.
            using (var form = new Evvetia.Voice.Client.Core.Wizard.Dialogs.InputForm(() => "secret"))
            {
                form.Show();
                // The OK button is found by its text anywhere in the form's control tree.
                var ok = AllControls(form).OfType<System.Windows.Forms.Button>().First(x => x.Text == "ОК");
                var accepted = 0;
                // The handler is added only now, so the counter can only count the click with the
                // right password.
                form.Success += () => accepted++;

                form.Password = "wrong";
                ok.PerformClick();
                Assert.False(form.IsSuccess);

                form.Password = "secret";
                ok.PerformClick();
                Assert.True(form.IsSuccess);
                Assert.Equal(1, accepted);
            }
        }

        [Fact]
        public void DemoKimReadToItsLastPageOffersDone()
        {
            // Events keeps the exam in the store the program's application container holds
            var application = (VoiceApplicationContainer)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(VoiceApplicationContainer));
            // GetUninitializedObject skips the constructor. Only the Datasource field and the
            // static Instance that Events reads are set.
            typeof(VoiceApplicationContainer).GetField("Datasource").SetValue(application, AutofacBuilder.Get<IVoiceDatasourceService>());
            typeof(VoiceApplicationContainer).GetProperty("Instance").SetValue(null, application);
            Events.SaveAuditoriumInfo(new ExamInfo { AuditoriumInfo = new AuditoriumInfo() });
            // The shipped test KIM, from beside the tests (the service reads it beside the program)
            var demo = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(CoreTests).Assembly.Location), "Instructions", "29_demo.pdf"));
            using (var form = new System.Windows.Forms.Form())
            {
                var view = new Evvetia.Voice.Client.Core.Wizard.View.DemoEvvetiaShowView { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                view.ShowPage(demo);
                var viewer = AllControls(view).OfType<Evvetia.PdfViewer.PdfViewer>().Single();
                Assert.Equal(2, viewer.PageCount);
                // Before the page turn the flag that all pages were shown must still be false.
                Assert.False(Events.GetAuditoriumInfo().TestEvvetiaShowAllPages);

                // The reader turns to the last page
                AllControls(viewer).OfType<Foxit.PDF.Viewer.PdfViewer>().Single().GoTo(2);
                // Waits at most 50 × 100 ms = 5 s. DoEvents lets the viewer's page-change handling
                // run on this thread.
                for (var i = 0; i < 50 && !Events.GetAuditoriumInfo().TestEvvetiaShowAllPages; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Assert.True(Events.GetAuditoriumInfo().TestEvvetiaShowAllPages);
            }
        }

        /// <summary>
        /// Depth-first: each child comes before its own descendants, which are collected
        /// recursively.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control parent) =>
            parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        /// <summary>
        /// The wait shown while the KIM is read is hidden by its caller at the end: the station takes
        /// input again
        /// </summary>
        [Fact]
        public void ModalWaitHiddenAtItsEndLeavesTheStationEnabled()
        {
            // After 300 ms the timer stops itself and hides the wait form. Run is expected to
            // return only after that.
            using (var window = new System.Windows.Forms.Form())
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                window.Show();
                var waiting = new Evvetia.Voice.Client.Core.Wizard.Dialogs.WaitingForm(false);
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    waiting.Hide();
                };
                timer.Start();
                waiting.Run(window, "Подождите, идет чтение ЭМ ...", true);
                // The window's enabled state is read from the non-public field is_enabled by
                // reflection. It must be back on once Run has returned.
                Assert.True((bool)typeof(System.Windows.Forms.Control).GetField("is_enabled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window));
            }
        }

        /// <summary>
        /// A step handed to the background worker as a typed action runs before its completion
        /// </summary>
        [Fact]
        public void TypedStepRunByTheWorkerRunsBeforeItsCompletion()
        {
            var ran = false;
            using (var done = new ManualResetEventSlim())
            {
                // OnComplete sets the event. The main thread waits on it for at most 5 s before it
                // checks that the action ran.
                var worker = new WorkerProcessor();
                worker.OnComplete += a => done.Set();
                // From a pool thread, whose completion comes back on the pool
                System.Threading.Tasks.Task.Run(() => worker.RunProcess<string>(s => ran = true)).Wait();
                Assert.True(done.Wait(5000));
                Assert.True(ran);
            }
        }

        [Fact]
        public void ExportedAnswerFolderIsRecognisedByItsName()
        {
            // The parts of the name are region, subject, date (yyyyMMdd), PPE, auditorium and
            // place. The folder path before the name is ignored, and the date comes back as
            // dd.MM.yyyy.
            var item = FileParser.Parse(Path.Combine("exam", "77-09-20181031-0003-0012-005"));

            Assert.Equal("77", item.Region);
            Assert.Equal("09", item.Subject);
            Assert.Equal("31.10.2018", item.Date);
            Assert.Equal("0003", item.Ppe);
            Assert.Equal("0012", item.Auditorium);
            Assert.Equal("005", item.Place);
            // A name with a one-digit place and an extra suffix is refused with null, and so is an
            // empty string.
            Assert.Null(FileParser.Parse("77-09-20181031-0003-0012-5-О"));
            Assert.Null(FileParser.Parse(string.Empty));
        }

        /// <summary>
        /// The store is disposed first and then the parent folder of RecordPath is deleted with all
        /// its contents.
        /// </summary>
        public void Dispose()
        {
            AutofacBuilder.Get<IVoiceDatasourceService>().Dispose();
            Directory.Delete(Path.GetDirectoryName(AutofacBuilder.Get<IEnvironmentSpecialFolder>().RecordPath), true);
        }

        /// <summary>
        /// An empty view that gives each Step a WizardControl.
        /// </summary>
        private class StepView : WizardViewBase
        {
        }

        /// <summary>
        /// A wizard step of the given type, completed or not
        /// </summary>
        private class Step : IWizardStep
        {
            /// <summary>
            /// The type and the completion flag are the only inputs that vary; all other members
            /// return fixed values.
            /// </summary>
            public Step(WizardType type, bool completed)
            {
                WizardType = type;
                IsStepCompleted = completed;
            }

            public event Action<IWizardStep> OnSwitchToStep;
            public event Action OnToNextStep;
            public event Action OnToBackStep;
            public bool TryToNext() => true;
            public bool TryToBack() => true;
            public bool TryToClose() => true;
            public WizardType WizardType { get; set; }
            public string Title => string.Empty;
            public string Description => string.Empty;
            public string StepName => WizardType.ToString();
            public bool IsStepCompleted { get; }
            public void DisplayStep() { }
            public void ValidateStep(bool showMessage) { }
            /// <summary>
            /// Each Step makes its own StepView.
            /// </summary>
            public IWizardView WizardControl { get; } = new StepView();
            public void SetupHeaderControl(WizardHeader ctrl) { }
            public void SetupButtonsControl(ButtonsControl ctrl) { }
            public void SetupBreadcumbControl(Breadcrumb ctrl) { }
            public bool WizardHeaderIsVisible => true;
            public bool WizardBreadcumbIsVisible => true;
            public bool WizardButtonsIsVisible => true;
            public bool ShowInFullScreenMode => false;
            public bool ShowSourceType => false;
            public bool BackButtonIsVisible => true;
            public bool AudioSettingsIsVisible => false;
            public Color BackColor { get; set; }
            public Color? LabelColor { get; set; }
            public void OnKeyDown(object sender, KeyPressedEventArgs keyEventArgs) { }
        }
    }
}
