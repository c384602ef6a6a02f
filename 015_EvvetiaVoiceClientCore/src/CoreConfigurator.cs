/*
 * Wires up startup and shutdown for a Windows Forms answer-recording station. Configure comes
 * first: it sets process-wide WinForms modes, starts watching network availability, refuses a
 * second running instance and queues all container registrations on AutofacBuilder.OnInit without
 * building anything. InitIoc then initialises the builder and resolves the wizard, exit and WMI
 * services, and CheckEnviroment and AttachHook rely on services obtained through
 * AutofacBuilder.Get. The static keyboard hook is the only shared state. Exit paths, whether a
 * normal exit, an IApp exit request or an unhandled exception, restore the taskbar and screen
 * saver and release the single-instance marker, the recorder and the datasource.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using Autofac.Core;
using Clients.Common.ContainerControls;
using CommonServiceLocator;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.MVP.Wizard;
using Evvetia.Common.Services;
using Evvetia.Common.StationLogic;
using Evvetia.Common.WMI;
using Evvetia.Compress;
using Evvetia.Creator.FullPackages;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Infrastructure.KeyPassword;
using Evvetia.FileManager;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common.AppEnvironments;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Voice.Datasource.ScheduleInit;
using Evvetia.Voice.Datasource.Services;
using Logger.Logger;
using Scheduler.Core;
using VoiceApi;
using Data.Transfer.Enities;
using log4net;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace Evvetia.Voice.Client.Core
{
    /// <summary>
    /// Static entry points that the program calls in sequence; no instance state is kept.
    /// </summary>
    public class CoreConfigurator
    {
        /// <summary>
        /// Stays null until AttachHook constructs it, and stays null if that constructor throws.
        /// </summary>
        static KeyboardHook _keyboardHook = null;

        /// <summary>
        /// Returns null before AttachHook has run.
        /// </summary>
        public static KeyboardHook KeyboardHook
        {
            get { return _keyboardHook; }
        }

        /// <summary>
        /// A false result means another instance is already running; in that case RegistryIoc is
        /// skipped and the caller should stop.
        /// </summary>
        public static bool Configure()
        {
            //Глобальное событие для подключения логирования ошибок
            CompressFiles.OnError += ex => ServiceLocator.Current.GetInstance<ILogger>().Error(ex, true);

            DesignTimeHelper.IsInDesignMode = false;
            // CatchException sends UI-thread exceptions to Application.ThreadException, which
            // AttachEvents subscribes, instead of the AppDomain handler. This call and
            // SetCompatibleTextRenderingDefault must come before any window is created, or
            // WinForms throws InvalidOperationException.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The handler stays attached for the life of the process, so a network that appears at
            // any later stage still reaches it.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;

            // The single-instance check is keyed by the entry assembly's name.
            if (SingleRun.IsRun(Assembly.GetEntryAssembly().GetName().Name))
            {
                MessageBox.Show(@"Приложение уже запущено.", @"Станция записи ответов", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

			// Only queues the registrations; the container is not built until InitIoc calls
			// AutofacBuilder.Init.
			RegistryIoc();                                           //Regestry Constructors
            return true;
        }

        /// <summary>
        /// Needs the container from InitIoc, because both ServiceLocator and AutofacBuilder.Get are
        /// used here.
        /// </summary>
        public static void AttachHook()
        {
            try
            {
                // 0 turns the screen saver off; Application_ApplicationExit turns it back on with
                // 1.
                ScreenSaver.SetScreenSaverActive(0);

                _keyboardHook = new KeyboardHook();

                try
                {
                    _keyboardHook.RegisterHotKey(ModifierKeys.Alt, Keys.Z);
                    _keyboardHook.RegisterHotKey(ModifierKeys.Win, Keys.LWin);
                    _keyboardHook.RegisterHotKey(ModifierKeys.Win, Keys.RWin);
                }
                catch (Exception e)
                {
                    // A hotkey that fails to register is only logged, so the database check below
                    // still runs.
                    ServiceLocator.Current.GetInstance<ILogger>().Error(e, true); 
                }

                //Проверка, существует ли файл базы данных и, может ли быть загружен
                if (AutofacBuilder.Get<IVoiceDatasourceService>().IsValidDatabase() == false)
                {
                    // OK deletes the database file and restarts the application; Cancel exits it.
                    if (MessageBox.Show(@"Файл базы данных поврежден. Перезапустить приложения?",
                            @"Ошибка файла базы данных", MessageBoxButtons.OKCancel, MessageBoxIcon.Error)
                        == DialogResult.OK)
                    {
                        try
                        {
                            AutofacBuilder.Get<IVoiceDatasourceService>().RemoveDbFile();
                        }
                        catch (Exception e)
                        {
                            AutofacBuilder.Get<ILogger>().Error(e, true);
                            MessageBox.Show("Произошла ошибка. ", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // The restart happens even when deleting the file failed, after the error
                        // has been logged and shown.
                        AutofacBuilder.Get<IAppEnvironment>().Restart();
                    }
                    else
                    {

                        // Application.Exit only asks the forms to close, so this method still
                        // returns normally to its caller.
                        Application.Exit();
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                // Only FileNotFoundException is caught here; any other exception propagates to the
                // caller.
                AutofacBuilder.Get<ILogger>().LoggerState(e);
            }
        }

        /// <summary>
        /// The station is configured to allow internet
        /// </summary>
        static bool InternetAllowed => ConfigurationManager.AppSettings["AllowInternet"] == "BF499633-789C-42F7-8421-9B933650A780";

        static void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // The check runs only when a network becomes available, not when one is lost.
            // InternetAllowed needs an exact string match on the AllowInternet app setting, and a
            // missing key gives null, which counts as not allowed.
            if (e.IsAvailable && !InternetAllowed)
            {
                try
                {
                    // Any network becoming available ends the application, whatever stage it is
                    // in, unless the station is configured to allow internet.
                    MessageBox.Show(
                       @"Внимание!

На рабочей станции обнаружены действующие сетевые подключения!

Работа в системе запрещена при наличии сетевых подключений.
Отключите все имеющиеся подключения, включая Wi-Fi соединения.", @"Завершение работы",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    Application.Exit();
                }
                catch (Exception)
                {
                    // If the first dialog or Exit throws, the same message and exit are repeated,
                    // so the outcome is the same either way.
                    MessageBox.Show(
                        @"Внимание!

На рабочей станции обнаружены действующие сетевые подключения!

Работа в системе запрещена при наличии сетевых подключений.
Отключите все имеющиеся подключения, включая Wi-Fi соединения.", @"Завершение работы",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// The taskbar, special folders and culture are set up before the network probe, so they
        /// are in place even when this returns false. A false result means a network was found and
        /// the caller should stop.
        /// </summary>
        public static bool CheckEnviroment()
        {
            FullScreen.TaskBarShow();
            //Инициализация специальных папок
            AutofacBuilder.Get<IAppEnvironment>().Build();
            AutofacBuilder.Get<IAppEnvironment>().SetCulture();

            //Проверка запуска в сети
            if (!InternetAllowed && AutofacBuilder.Get<PingService>().DetectInternet())
            {
                MessageBox.Show(
                    @"Внимание!

На рабочей станции обнаружены действующие сетевые подключения!

Работа в системе запрещена при наличии сетевых подключений.
Отключите все имеющиеся подключения, включая WiFi соединения.", @"Завершение работы",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        public static void AttachEvents()
        {
            // Receives UI-thread exceptions because Configure set CatchException mode.
            Application.ThreadException += Application_ThreadException;
            Application.ApplicationExit += Application_ApplicationExit;

            Process.GetCurrentProcess().Exited += (sender, args) => FullScreen.TaskBarShow();

            // Restores the taskbar, logs the exception object and releases the single-instance
            // marker, so a new instance can start after a crash.
            AppDomain.CurrentDomain.UnhandledException += (sender, ex) =>
            {
                FullScreen.TaskBarShow();

                // For a terminating exception, these LoggerState calls run in addition to the
                // logging further down.
                if (ex.IsTerminating)
                {
                    var exception = ex.ExceptionObject as Exception;
                    if (exception != null)
                    {
                        AutofacBuilder.Get<ILogger>().LoggerState(exception);
                    }
                    var comException = ex.ExceptionObject as COMException;
                    if (comException != null)
                    {
                        AutofacBuilder.Get<ILogger>().LoggerState(comException);
                    }
                }

                var exceptionLogger = ex.ExceptionObject as Exception;
                // When the thrown object is not an Exception, its ToString text is logged under
                // the label AppDomain.CurrentDomain.
                if (exceptionLogger == null && ex.ExceptionObject != null)
                {
                    AutofacBuilder.Get<ILogger>().LoggerState($"AppDomain.CurrentDomain",
                        ex.ExceptionObject.ToString(), false);
                }
                else
                {
                    AutofacBuilder.Get<ILogger>().LoggerState(exceptionLogger);
                }

                SingleRun.Dispose();
            };
        }

        /// <summary>
        /// Wrapping each step in WrapCall keeps one failing step from skipping the rest. Where a
        /// method group is passed, the service is resolved while the delegate is built, outside
        /// WrapCall, so a resolve failure lands in the outer catch and the steps after it do not
        /// run; the lambdas defer the resolve into WrapCall. Program_OnExit also calls this
        /// directly when no message loop is running.
        /// </summary>
        static void Application_ApplicationExit(object sender, EventArgs e)
        {
            try
            {
                WrapCall(() => ScreenSaver.SetScreenSaverActive(1));
                WrapCall(FullScreen.TaskBarShow);
                WrapCall(SingleRun.Dispose);
                WrapCall(AutofacBuilder.Get<IBackGroundMelodyConfiguration>().Dispose);
                WrapCall(AutofacBuilder.Get<IBackGroundMelodyConfiguration>().StopBackgroundMelody);
                WrapCall(AutofacBuilder.Get<IExamRecorderImpl>().StopRecord);
                WrapCall(AutofacBuilder.Get<IExamRecorderImpl>().StopPlay);
                WrapCall(AutofacBuilder.Get<IExamRecorderImpl>().Dispose);
                // The exit journal entry is written before the datasource is disposed on the next
                // line.
                WrapCall(() => AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(ActionEnum.ExamExitApp.Set()));
                // The cast runs when the delegate is built, so an implementation that is not
                // IDisposable throws into the outer catch.
                WrapCall(((IDisposable)AutofacBuilder.Get<IVoiceDatasourceService>()).Dispose);
            }
            catch (Exception ex)
            {
                AutofacBuilder.Get<ILogger>().Error(ex, true);
            }
        }

        /// <summary>
        /// Registrations without SingleInstance follow Autofac's default, which makes a new
        /// instance on each resolve. AutoActivate makes a component get created when the container
        /// is built, not on first use.
        /// </summary>
        static void RegistryIoc()
        {
            AutofacBuilder.OnInit += x =>
            {
                x.RegisterType<SymmetricKeyContainerService>().As<ISymmetricKeyContainerService>().SingleInstance();
                x.RegisterType<DataPackageSerialiser>().As<IDataPackageSerialiser>().SingleInstance();
                x.RegisterType<FullPackageSerialiser>().SingleInstance();
                x.RegisterType<FullPackageCreator>().As<IFullPackageCreator>();

                //Мастер-процесса
                x.RegisterType<WizardForm>().AsSelf().AutoActivate();
                // With no SingleInstance, each resolve yields a new form.
                x.RegisterType<TerminationExamForm>();
                //Entities
                x.RegisterType<App>().As<IApp>().SingleInstance();
                x.RegisterType<RecordAnswer>().As<IRecordAnswer>().SingleInstance();
                x.RegisterType<ActivationCodeImpl>().As<IActivationCodeImpl>().SingleInstance();
                x.RegisterType<KeyValidatorService>().As<IKeyValidatorService>();
                // OnPreparing sets the log4net logName property before the logger is constructed,
                // so it is in place by the time the logger first writes. This resolves
                // IVersionConfiguration, which therefore has to be resolvable by then.
                x.RegisterType<Logger.Logger.Logger>().As<ILogger>().SingleInstance().OnPreparing(
                    z => { GlobalContext.Properties["logName"] = z.Context.Resolve<IVersionConfiguration>().BaseFolderName(); });
                x.RegisterType<CertificatePackageService>().As<ICertificatePackageService>().SingleInstance();
                x.RegisterType<WMIEvents>().As<IWMIEvents>().SingleInstance();
                x.RegisterType<WmiService>().As<IWmiService>().SingleInstance();
                x.RegisterType<BackGroundMelodyConfiguration>().As<IBackGroundMelodyConfiguration>().SingleInstance();
                x.RegisterType<Configurator>().As<IConfigurator>().SingleInstance();
                // Because of AutoActivate, the datasource is created and configured with the
                // application's database version while the container is being built.
                x.RegisterType<DatasourceService>().As<IVoiceDatasourceService>().SingleInstance().OnActivating(z =>
                {
                    z.Instance.Configure(VersionHelper.ApplicationVersionForDBFull(Assembly.GetEntryAssembly()));
                }).AutoActivate();
                // The schedule is loaded into IScheduleManager during the container build, not on
                // first use.
                x.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance().OnActivating(
                    z => { z.Instance.LoadSchedule(z.Context.Resolve<IScheduleManager>()); }).AutoActivate();
                // The NamedParameter supplies the string to the constructor parameter named
                // voiceConfig.
                x.RegisterType<ExamRecorderConfiguration>().As<IExamRecorderImpl>().WithParameters(new[]
                    {new NamedParameter("voiceConfig", "voiceapi.config")}).SingleInstance();
                // OnActivated calls CheckFont after activation has finished; the service is
                // registered only as its own type.
                x.RegisterType<FontService>().AutoActivate().SingleInstance().OnActivated(g => { g.Instance.CheckFont(); });

                x.RegisterType<PingService>().SingleInstance();
                x.RegisterType<CdRomUtilEvvetiaArchived>().AsSelf().SingleInstance();
                x.RegisterType<AppDataEvvetiaArchived>().SingleInstance();
                x.RegisterType<CdRomUtils>().As<ICdRomUtils>().SingleInstance();
                x.RegisterType<ExportRecords>().As<IExportRecords>();

                x.RegisterType<DeleteFileManager>();
                x.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
                //Presenters

                x.RegisterType<PrepareForCheckEMPresenter>();
                x.RegisterType<PrepareForCheckEMView>().As<IPrepareForCheckEMView>();
                //EnvironmentSpecialFolder
                x.RegisterType<EnvironmentSpecialFolder>().As<IEnvironmentSpecialFolder>().OnActivating(z =>
                {
                    z.Instance.OnActivated(z.Context.Resolve<IVersionConfiguration>().BaseFolderName());
                }).SingleInstance();

                x.RegisterType<ApplicationConfiguration>().As<IApplicationConfiguration>().AutoActivate().SingleInstance();

                x.RegisterType<VersionWindow>().AsSelf();
                x.RegisterType<CryptoEvvetiaCreator>().As<ICryptoEvvetiaCreator>();

                // Scans the assembly that holds Configurator and adds its registrations after the
                // explicit ones above.
                AutoRegystryExtension.AutoRegistry(x, typeof(Configurator).Assembly);
            };
        }

        /// <summary>
        /// Any failure while building the container or resolving the services below shows two
        /// dialogs, the second with the inner exception's message, which may be null, and then asks
        /// the application to exit. Being void, this gives the caller no failure signal.
        /// </summary>
        public static void InitIoc()
        {
            try
            {
                AutofacBuilder.Init();
                AutofacBuilder.Get<IWizardStepBuilder>().Activate();
                // The IApp exit event is routed to Program_OnExit.
                AutofacBuilder.Get<IApp>().OnExit += Program_OnExit;
                // StartLog is handed to the WMI service as its callback and receives a
                // ComputerInfo.
                AutofacBuilder.Get<IWmiService>().Start(StartLog);
            }
            catch (Exception e)
            {
                MessageBox.Show(@"Приложение неправильно сконфигурировано", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(e.InnerException?.Message, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        /// <summary>
        /// With a message loop running, Application.Exit closes the forms and raises
        /// ApplicationExit, which does the cleanup. Without one, that event would not run, so the
        /// cleanup is called directly and the process ends with exit code 1.
        /// </summary>
        static void Program_OnExit()
        {
            if (Application.MessageLoop)
            {
                Application.Exit();
                Application.DoEvents();
            }
            else
            {
                Application_ApplicationExit(null, null);
                Environment.Exit(1);
            }
        }

        static void StartLog(ComputerInfo computerInfo)
        {
            // Runs as a TaskPool work item, so the journal and log writes do not block the caller.
            // The ComputerInfo journal entry comes first and the ExamStart entry comes last.
            TaskPool.WorkItem(() =>
            {
                AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(ActionEnum.ComputerInfo.Set(computerInfo));

                Assembly apiAssembly = Assembly.GetAssembly(typeof(VoiceApi.IExam));
                // The API version is the file version of the assembly that defines VoiceApi.IExam.
                AutofacBuilder.Get<ILogger>().Info($"Версия API {FileVersionInfo.GetVersionInfo(apiAssembly.Location).FileVersion}", false);
                AutofacBuilder.Get<ILogger>().Info($"IsOvz - {VersionConfiguration.IsOvz}", false);
                AutofacBuilder.Get<ILogger>().Info(computerInfo.ToString(), false);
                AutofacBuilder.Get<IVoiceDatasourceService>()
                   .SaveJournal(ActionEnum.ExamStart.Set(
                       VersionHelper.ApplicationVersion(Assembly.GetEntryAssembly(), "Версия приложения: {0}")));
            });
        }

        /// <summary>
        /// Logs and swallows any exception from the action, so shutdown sequences keep going.
        /// </summary>
        static void WrapCall(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                AutofacBuilder.Get<ILogger>().Error(ex, true);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            AutofacBuilder.Get<ILogger>().LoggerState(e.Exception);
            // The exception is logged first and then passed to EnvironmentService.FilterException.
            EnvironmentService.FilterException(e.Exception);
        }
    }
}
