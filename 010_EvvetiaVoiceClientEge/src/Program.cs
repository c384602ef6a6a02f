/*
 * Starts the EGE build of the voice client. It sets the process configuration (GOST 2012
 * encryption, WPF UI, EGE exam type), runs the CoreConfigurator startup steps in a fixed order and
 * then shows the wizard form. Nothing is put into the container directly. RegistryIoc attaches a
 * handler to AutofacBuilder.OnInit, and when that event supplies a ContainerBuilder, the handler
 * binds each service interface to its EGE implementation, builds the AutoMapper configuration and
 * calls RegistrySchedulerEge and RegistryPresenters. Wizard steps are registered as auto-activated
 * singletons keyed by WizardPresenterStepEnum. If Configure or CheckEnviroment fails, Main returns
 * before the message loop starts.
 */
using Autofac;
using AutoMapper;
using Clients.Common.ContainerControls.Core;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.MVP.Wizard;
using Evvetia.Compress.ZipPasswordService;
using Evvetia.Creator;
using Evvetia.Creator.Package;
using Evvetia.Crypto.Gost.Module.Module;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.PasswordKeyServices;
using Evvetia.Crypto.WinForm.UI.MessageWinForms;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.ToFuture;
using Evvetia.Voice.Client.Core;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Crypto;
using Evvetia.Voice.Client.Core.Crypto.Rsa;
using Evvetia.Voice.Client.Core.Modules;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Client.Core.Services.RegionSourceManagers;
using Evvetia.Voice.Client.Core.Services.Reports;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.MVP.Models;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.RegistrationNumberPresenters;
using Evvetia.Voice.Client.Core.Wizard.View;
using Evvetia.Voice.Client.Core.Wizard.View.Containers.Ege;
using Evvetia.Voice.Client.Core.Wizard.View.Moscow;
using Evvetia.Voice.Client.Ege.Mapper;
using Evvetia.Voice.Client.Ege.Properties;
using Evvetia.Voice.Client.Ege.Services;
using Evvetia.Voice.Client.Ege.UiCore;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.ScheduleInit;
using Scheduler;
using Scheduler.Core;
using Scheduler.Ege;
using System;
using System.Windows.Forms;
using EgeConstants = Evvetia.Common.CommonConstants.EgeConstants;
using IWizardStep = Evvetia.Voice.Client.Core.Wizard.Base.IWizardStep;
using ICommonConstants = Evvetia.Common.CommonConstants.ICommonConstants;

namespace Evvetia.Voice.Client.Ege
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            DesignTimeHelper.IsInDesignMode = false;
            // Assigned before CoreConfigurator.Configure, so this configuration is already in
            // place for that call and every later startup step.
            ConfigurationService.ConfigurationItem = new ConfigurationItem
            {
                EncryptionType = EncryptionType.Gost2012,
                UiType = UiTechnology.Wpf,
                ExamType = Scheduler.Core.Enums.ExamType.Ege
            };

            // Both calls must come before any window is created. SetCompatibleTextRenderingDefault
            // throws if a window already exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A false result ends Main quietly: no container is set up and no form is shown.
            if (!CoreConfigurator.Configure())
            {
                return;
            }
            // Attaches the OnInit handler before CoreConfigurator.InitIoc runs. The handler itself
            // registers nothing until AutofacBuilder raises OnInit with a ContainerBuilder.
            RegistryIoc();
            
            CoreConfigurator.InitIoc();
            CoreConfigurator.AttachEvents();
            // The environment check runs after the container and events are set up, so it can use
            // them. On failure, Main returns before the hook is attached and before the wizard
            // runs.
            if (!CoreConfigurator.CheckEnviroment())
            {
                return;
            }
            CoreConfigurator.AttachHook();

            // Blocks on the WinForms message loop until WizardForm.Instance closes, which ends the
            // process.
            Application.Run(WizardForm.Instance);
        }

        private static void RegistryIoc()
        {
            AutofacBuilder.OnInit += builder =>
            {
                // Built once per handler run. The IMapper registration below closes over this
                // single configuration object.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.AllowNullCollections = true;
                    // Maps properties whose getter is public, protected or internal. Properties
                    // with a private getter are skipped.
                    cfg.ShouldMapProperty = p => p.GetMethod.IsPublic || p.GetMethod.IsFamily || p.GetMethod.IsAssembly;
                    cfg.AddProfile<MappingProfile>();
                    // Also picks up the profiles defined in the Evvetia.Voice.Client.Core assembly.
                    cfg.AddMaps("Evvetia.Voice.Client.Core");
                });
                // No lifetime is given, so each resolve of IMapper calls CreateMapper again and
                // returns a new mapper over the shared configuration.
                builder.Register(c => config.CreateMapper())
                    .As<IMapper>();
                builder.RegisterType<Evvetia.Voice.Client.Core.Services.Evvetia.EvvetiaDemoService>().As<IDemoEvvetiaService>().SingleInstance();
                builder.RegisterType<ComputerRequirements>().As<IComputerRequirements>();
                builder.RegisterType<EvvetiaCreator>().As<IEvvetiaCreator>();
                builder.RegisterType<EvvetiaValidatorService>().As<IEvvetiaValidatorService>();
                // PackageCreator and the two file selectors below are single instances, so every
                // consumer shares the same object and its state.
                builder.RegisterType<PackageCreator>().SingleInstance().As<IPackageCreator>();
                builder.RegisterType<Evvetia.Voice.Client.Core.Wizard.View.FullPackageFileSelector>()
                    .SingleInstance()
                    .As<IFullPackageFileSelector>();

                builder.RegisterType<Evvetia.Voice.Client.Core.Wizard.View.PackageFileSelector>()
                    .SingleInstance().As<Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces.IPackageFileSelector>();
                builder.RegisterType<WizardStepsBuilder>().As<IWizardStepBuilder>().SingleInstance();

                builder.RegisterType<UiManagerEge>().As<IUIManager>().SingleInstance();
                builder.RegisterType<KeyPasswordService>().SingleInstance().As<IKeyPasswordService>();
                // When the single instance is first created, OnActivating resolves
                // IVersionConfiguration (a singleton registered further down) and passes
                // BaseFolderName() to InitializeFolder. Registration order does not matter here
                // because resolving happens only after the container is built.
                builder.RegisterType<FullPackageManagerEge>()
                    .OnActivating(x => { x.Instance.InitializeFolder(x.Context.Resolve<IVersionConfiguration>().BaseFolderName()); })
                    .SingleInstance()
                    .As<IFullPackageManager>();
                builder.RegisterType<CryptoSerializerEge>().As<IBSerializer>().SingleInstance();
                builder.RegisterType<EgeConfigurationService>().As<IZipPasswordService>();
                builder.RegisterType<TechRequirementsView>().As<ICheckRequirementsView>();
                builder.RegisterType<RegistrationNumberView>().As<IRegistrationNumberView>();
                // The registration-number step is registered here rather than in
                // RegistryPresenters. Because of AutoActivate, Autofac creates it when the
                // container is built, not when the wizard reaches the RegnumberCheck step.
                builder.RegisterType<RegistrationNumberPresenterEge>().Keyed<IWizardStep>(WizardPresenterStepEnum.RegnumberCheck).SingleInstance().AutoActivate();
                builder.RegisterType<VolumeLevelMusicView>().As<IVolumeLeveMusicView>();
                builder.RegisterType<BackGroundMusicView>().As<IBackGroundMusicView>();
                builder.RegisterType<VerifideSelectedEvvetiaMoscowView>().As<IVerifideSelectedEvvetiaView>();
                builder.RegisterType<ActivationExam>().As<IActivationExam>();

                // Assigns the same settings again at the moment the handler runs, after Main's
                // first assignment.
                ConfigurationService.ConfigurationItem = new ConfigurationItem
                {
                    EncryptionType = EncryptionType.Gost2012,
                    UiType = UiTechnology.Wpf,
                    ExamType = Scheduler.Core.Enums.ExamType.Ege
                };
                RegistrySchedulerEge(builder);
                // Must stay registered because the OnActivating callback of FullPackageManagerEge
                // resolves it.
                builder.RegisterType<VersionConfigurationEge>().As<IVersionConfiguration>().SingleInstance();
                builder.RegisterType<ApplicationTextEge>().As<IApplicationText>().SingleInstance();
                builder.RegisterType<SourceTypeControl>().As<ISourceTypeView>();
                // Keyed by the string "SourceType" instead of a step enum, and without a lifetime,
                // so each keyed resolve yields a new presenter.
                builder.RegisterType<TransparentPresenter<ISourceTypeView, SourceTypeModel>>()
                    .Keyed<IPresenter<UserControl>>("SourceType");
                builder.RegisterType<FullPackageValidatorEge>().As<IKeyFullPackageValidator>();

                // EgeConstants is the aliased Evvetia.Common.CommonConstants type, and it is the
                // single shared ICommonConstants.
                builder.RegisterType<EgeConstants>().As<ICommonConstants>().SingleInstance();
                builder.RegisterType<RegionSourceManager>().As<IRegionSourceManager>().SingleInstance();
                builder.RegisterType<CryptoKeySelector>().As<ICryptoKeySelector>().SingleInstance();

                builder.RegisterType<EvvetiaDataService>().SingleInstance().As<IEvvetiaDataService>();

                builder.RegisterType<EgeExportService>().As<IExportService>().SingleInstance();

                builder.RegisterType<ReportService>().As<IReportService>();
                builder.RegisterType<ExportPassportStationService>().As<IExportPassportStation>();
                builder.RegisterModule(new GostModules(true));
                builder.RegisterType<CspMessageWinForms>().As<ICspMessage>();
                // Runs last in the handler. Autofac uses the last registration of a service as its
                // default, so anything registered after this call would override earlier entries
                // for the same service.
                RegistryPresenters(builder);
            };
        }

        /// <summary>
        /// Each step presenter is keyed by its WizardPresenterStepEnum value, is a single instance
        /// and uses AutoActivate. All of them are therefore created when the container is built, in
        /// addition to the registration-number step.
        /// </summary>
        private static void RegistryPresenters(ContainerBuilder builder)
        {
            builder.RegisterType<AuditoriumInfoPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.CheckAuditorium).SingleInstance().AutoActivate();
            builder.RegisterType<CheckRequirementsPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.CheckRequirements).SingleInstance().AutoActivate();
            builder.RegisterModule<UseCspModule>();
            builder.RegisterType<RecordWritePresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.RecordWrite).SingleInstance().AutoActivate();
            builder.RegisterType<DemoEvvetiaPreparePresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.DemoEvvetiaPrepare).SingleInstance().AutoActivate();
            builder.RegisterType<DemoEvvetiaShowPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.DemoEvvetiaShow).SingleInstance().AutoActivate();
            #region Ege pages
            // Both branches register CheckTokenLiteView, so ICheckTokenView resolves to that view
            // whatever IsInstructionLite holds. The flag is read when the handler runs.
            if (VersionConfiguration.IsInstructionLite)
            {
                builder.RegisterType<CheckTokenLiteView>().As<ICheckTokenView>();

            }
            else
            {
                builder.RegisterType<CheckTokenLiteView>().As<ICheckTokenView>();
            }
            builder.RegisterType<CheckTokenPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.CheckToken).SingleInstance().AutoActivate();
            builder.RegisterType<EvvetiaInstructionsPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.EvvetiaInstructions).SingleInstance().AutoActivate();
            builder.RegisterType<VolumeLevelMusicPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.VolumeLeveMusicStep).SingleInstance().AutoActivate();
            builder.RegisterType<BackgroundMusicPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.BackGroundMusicShow).SingleInstance().AutoActivate();

            builder.RegisterType<VerifideSelectedEvvetiaPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.VerifideSelectedEvvetia).SingleInstance().AutoActivate();
            builder.RegisterType<EvvetiaNumberRecorderPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.EvvetiaNumberRecorder).SingleInstance().AutoActivate();

            builder.RegisterType<ActivationExamPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.ActivatExam).SingleInstance().AutoActivate();
            // Both branches register under the Evvetia key, so exactly one Evvetia step presenter exists.
            if (VersionConfiguration.IsOvz)
            {
                // IsOvz is read when the handler runs, so the choice between the two presenters is
                // fixed for the whole life of the container.
                builder.RegisterType<EvvetiaNextPresenterOvz>().Keyed<IWizardStep>(WizardPresenterStepEnum.Evvetia).SingleInstance().AutoActivate();
            }
            else
            {
                builder.RegisterType<EvvetiaPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.Evvetia).SingleInstance().AutoActivate();
            }

            builder.RegisterType<EvvetiaResultPlayerPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.EvvetiaResultPlayer).SingleInstance().AutoActivate();
            builder.RegisterType<FinishPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.Finish).SingleInstance().AutoActivate();
            builder.RegisterType<SaveResultPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.SaveResult).SingleInstance().AutoActivate();
            builder.RegisterType<ExportPresenter>().Keyed<IWizardStep>(WizardPresenterStepEnum.Export).SingleInstance().AutoActivate();
            #endregion

        }

        /// <summary>
        /// Binds the scheduler sources to their EGE versions. Only ScheduleManager is a single
        /// instance; each source gets a new instance per resolve.
        /// </summary>
        private static void RegistrySchedulerEge(ContainerBuilder builder)
        {
            builder.RegisterType<SubjectInfoEge>().As<ISubjectInfo>();

            builder.RegisterType<ExamSourceEge>().As<IExamSource>();
            builder.RegisterType<RegionSourceEge>().As<IRegionSource>();
            builder.RegisterType<SubjectSourceEge>().As<ISubjectSource>();
            builder.RegisterType<WaveSourceEge>().As<IWaveSource>();
            builder.RegisterType<ScheduleManager>().As<IScheduleManager>().SingleInstance();
        }
    }
}
