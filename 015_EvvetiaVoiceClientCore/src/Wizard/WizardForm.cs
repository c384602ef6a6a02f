/*
 * Hosts a step-by-step wizard in one maximized form. Step objects come from an IWizardStepBuilder,
 * and each step is wired through PreLoad when the builder raises OnPreload. PreLoad docks the
 * step's control into the shared step panel and hooks its navigation events. LoadControl then
 * makes one step visible, styles the form, decides which side links appear for that step type and
 * saves the step, so OnLoad can resume from it after a restart. OnLoad must pass its gates
 * (authorization, certificate container, data cleanup and exam selection) before any step is
 * shown, and several side links open modal dialogs that read and write the shared auditorium info
 * through Core.Loggers.Events.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using AutoMapper;
using Clients.Common.ContainerControls;
using CommonServiceLocator;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Dialog;
using Evvetia.Common.Entitis;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Common.StationLogic;
using Evvetia.Common.Utils;
using Evvetia.Common.WMI;
using Evvetia.Compress;
using Evvetia.Creator.Package;
using Evvetia.Crypto.Interfaces;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Evvetia.FileManager;
using Evvetia.FileManager.UI;
using Evvetia.Integrations;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common.AppEnvironments;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.Maintenance;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using VoiceApi;
using Files.Core;
using Evvetia.Voice.Client.Core.Core.Extensions;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using UICommon;
using EvvetiaWizardPresenterStepEnum = Evvetia.Voice.Datasource.Data.WizardPresenterStepEnum;

namespace Evvetia.Voice.Client.Core.Wizard
{

    /// <summary>
    /// Holds the current step in _step and points the shared header, breadcrumb and button controls
    /// at whichever step is active. The constructor publishes the form as Instance, so the last
    /// constructed form is the one other code reaches through it.
    /// </summary>
    public class WizardForm : Form
    {
        /// <summary>
        /// Raised with the full path of a package copy, only after its metadata was read
        /// successfully in lnkLoadPackage_LinkClicked. It is static, so subscribers need no
        /// reference to the form.
        /// </summary>
        public static event EvvetiaPackageLoaded OnEvvetiaPackageLoaded;

        /// <summary>
        /// Текущий шаг визарда
        /// </summary>
        private IWizardStep _step;

        private readonly IApplicationMessage _applicationMessage;
        private PingService _ping;
        private readonly IApp _iaApp;
        private readonly DeleteFileManager _deleteFileManager;
        private readonly IExamRecorderImpl _examRecorderImpl;
        private readonly IVoiceDatasourceService _voiceDatasourceService;
        private readonly IPackageFileSelector _packageFileSelector;
        private readonly IFullPackageFileSelector _fullPackageFileSelector;
        private readonly TerminationExamForm _terminationExamForm;
        private readonly IFullPackageManager _fullPackageManager;
        private readonly IAppEnvironment _appEnvironment;
        private readonly IApplicationConfiguration _applicationConfiguration;
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;
        private readonly ICryptoService _cryptoService;
        private readonly IEvvetiaDataService _evvetiaDataService;
        private readonly IExportJournalService _exportJournalService;
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly ILogger _logger;
        private readonly IWmiService _wmiService;
        private readonly VersionWindow _versionWindow;
        private readonly IWizardStepBuilder _wizardStepsBuilder;
        private readonly IPassportStation _passportStation;

        /// <summary>
        /// Non-null exactly while LoadControl has put the form into full-screen mode. LoadControl
        /// creates it on entering and restores and clears it on leaving, so it also serves as the
        /// mode flag.
        /// </summary>
        private FullScreen _fullscreen;
        private readonly IComputerRequirements _requirements;

        /// <summary>
        /// WizardForm_KeyDown sets this on every key press, so it is true only if the last key down
        /// was Alt+F4. WizardForm_FormClosing reads it to decide whether to ask for the password,
        /// and both closing paths reset it.
        /// </summary>
        private bool _altF4Pressed;

        private System.ComponentModel.IContainer components;
        private Panel pnl_Container;
        private Panel pnl_MainPanel;
        private Panel pnl;
        private Panel pnl_StepContainer;
        private Panel pnl_Breadcumb;
        private Breadcrumb wizardBreadcrumb;
        private Panel panel1;
        private WizardHeader wizardHeader;
        private Panel pnl_WizardButtons;
        private ButtonsControl buttonsControl;
        private LinkLabel lbl_AudioSettings;
        private LinkLabel linkLabel1;
        private LinkLabel linkTech;
        private LinkLabel _llChangeKey;
        private LinkLabel llbl_SaveJournal;
        private AvailableSpaceCtrl availableSpaceCtrl1;
        private Panel pnlSourceType;
        private Label label2;
        private Label lblSourceType;
        private LinkLabel lnkLoadPackage;
        private Panel pnlFullPackage;
        private Label lblPackageType;
        private Label lblFullPackageName;
        private LinkLabel llCloseExam;
        private LinkLabel llLoadReservePack;
        private ExtendControlsOgeEge extendControlsOgeEge1;
        private LinkLabel lbl_PrepareForCheckEM;

        public WizardForm(
            IApplicationMessage applicationMessage,
            PingService pingService,
            IApp iaApp,
            DeleteFileManager deleteFileManager,
            IExamRecorderImpl examRecorderImpl,
            IVoiceDatasourceService voiceDatasourceService,
            IPackageFileSelector packageFileSelector,
            IFullPackageFileSelector fullPackageFileSelector,
            TerminationExamForm terminationExamForm,
            IFullPackageManager fullPackageManager,
            IAppEnvironment appEnvironment,
            IApplicationConfiguration applicationConfiguration,
            IEnvironmentSpecialFolder environmentSpecialFolder,
            ICryptoService cryptoService,
            IEvvetiaDataService evvetiaDataService,
            IExportJournalService exportJournalService,
            IVersionConfiguration versionConfiguration,
            ILogger logger,
            IWmiService wmiService,
            VersionWindow versionWindow,
            IWizardStepBuilder wizardStepsBuilder,
            IPassportStation passportStation,
            IComputerRequirements requirements)
        {
            // llLoadReservePack_LinkClicked calls OnChangePackage from inside a worker task, so
            // the label updates are marshalled through DoInvoke. Omega versions show the EVVETIA
            // package name. Other versions show the full package file name, or an empty string
            // when there is no auditorium info or no full package.
            applicationMessage.ChangePackage += () =>
            {
                this.DoInvoke(() =>
                {
                    lblPackageType.Text = _versionConfiguration.FullPackageType();
                    if (_versionConfiguration.IsOmega())
                    {
                        lblFullPackageName.Text =
                            Core.Loggers.Events.GetAuditoriumInfo()?.GetEvvetiaPackageName();
                    }
                    else
                    {
                        lblFullPackageName.Text =
                            Core.Loggers.Events.GetAuditoriumInfo()?.FullPackage == null
                                ? ""
                                : Core.Loggers.Events.GetAuditoriumInfo().FullPackage.FullPackageFileName;
                    }
                });
            };
            // The handler receives a source type and a text. The text replaces the package name
            // label, and the package panel is shown only for SourceType.Full; for example, a
            // switch to Full with name X shows the panel reading X.
            applicationMessage.ChangedSourceType += (t, s) =>
            {
                this.DoInvoke(() =>
                {
                    lblFullPackageName.Text = s;
                    pnlFullPackage.Visible = t == SourceType.Full;
                });
            };

            // InitializeComponent creates every designer control. All code below that touches
            // buttonsControl, availableSpaceCtrl1 or the panels depends on it having run first.
            InitializeComponent();
            // The views' background process (key upload) reports its start and end to the step shown
            Processor.OnStart += () => (_step?.WizardControl as WizardViewBase)?.StartProcess();
            Processor.OnComplete += a => (_step?.WizardControl as WizardViewBase)?.CompleteProcess(a);
            Processor.OnCancel += a => (_step?.WizardControl as WizardViewBase)?.CancelProcess(a);
            _applicationMessage = applicationMessage;
            _ping = pingService;
            _iaApp = iaApp;
            _deleteFileManager = deleteFileManager;
            _examRecorderImpl = examRecorderImpl;
            _voiceDatasourceService = voiceDatasourceService;
            _packageFileSelector = packageFileSelector;
            _fullPackageFileSelector = fullPackageFileSelector;
            _terminationExamForm = terminationExamForm;
            _fullPackageManager = fullPackageManager;
            _appEnvironment = appEnvironment;
            _applicationConfiguration = applicationConfiguration;
            _environmentSpecialFolder = environmentSpecialFolder;
            _cryptoService = cryptoService;
            _evvetiaDataService = evvetiaDataService;
            _exportJournalService = exportJournalService;
            _versionConfiguration = versionConfiguration;
            _logger = logger;
            _wmiService = wmiService;
            _versionWindow = versionWindow;
            _wizardStepsBuilder = wizardStepsBuilder;
            _passportStation = passportStation;
            _requirements = requirements;

            WindowState = FormWindowState.Maximized;

            // KeyPreview lets the form's KeyDown handler see keys before the focused child control
            // does, which WizardForm_KeyDown needs to detect Alt+F4 anywhere in the wizard.
            KeyPreview = true;
            Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            // Closed sets _applicationConfiguration.Cancel to true. The line further below resets
            // it to false for this new form, and OnClosing sets it to true as well.
            Closed += OnClosed;
            // The whole wizard area stays hidden until OnLoad has passed the authorization and
            // exam-selection gates.
            pnl_Container.Visible = false;

            if (Width > Screen.PrimaryScreen.WorkingArea.Width ||
                Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                WindowState = FormWindowState.Maximized;
            }

            // Clicks on the shared buttons go to the same navigation methods that steps trigger
            // through OnToNextStep and OnToBackStep, which are attached in PreLoad.
            buttonsControl.OnNext += ButtonsControlOnNext;
            buttonsControl.OnBack += ButtonsControlOnBack;
            buttonsControl.OnClose += ButtonsControlOnClose;
            // Double buffering with all painting in WM_PAINT reduces flicker when LoadControl
            // swaps step controls. OnLoad applies the same styles again.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();

            applicationConfiguration.Cancel = false;
            SetUpVersionSettings();

            long freeSpaceLimite;
            // Internet mode reads a separate limit key. The value is in megabytes and is turned
            // into bytes: 500 gives 500 × 1024 × 1024 = 524,288,000. A missing or non-numeric
            // value leaves the designer default, which is that same 524,288,000.
            var key = Core.Loggers.Events.IsInternet() ? "FreeSpaceLimitForInternet" : "FreeSpaceLimit";
            if (long.TryParse(ConfigurationManager.AppSettings[key], out freeSpaceLimite))
                availableSpaceCtrl1.RequiredSpace = freeSpaceLimite * 1024 * 1024;
            // The logger replaces the designer's null before Start. After this, ApplyStyles and
            // the closing handlers stop and restart the monitor as steps change.
            availableSpaceCtrl1.Logger = _logger;
            ((Control)availableSpaceCtrl1).Visible = true;
            availableSpaceCtrl1.Start();

            // AppManager.Instance.Owner becomes the parent for message boxes and dialogs shown
            // elsewhere in this form, such as ShowVersionWindow and the journal and package
            // results.
            AppManager.Instance.Owner = this;
            // From here on the builder's OnPreload calls PreLoad for each step it prepares.
            // Instance_OnPreload ignores a null step.
            _wizardStepsBuilder.OnPreload += Instance_OnPreload;

            // Instance is set last, so it is only visible once construction has finished. A later
            // form replaces it.
            Instance = this;
        }

        private void Instance_OnPreload(IWizardStep ctrl)
        {
            if(ctrl != null)
                PreLoad(ctrl);
        }

        public static WizardForm Instance { get; private set; }

        /// <summary>
        /// Applies the version's colours and title once at construction. ApplyStyles later
        /// overwrites Text for each step and adds the role suffix.
        /// </summary>
        private void SetUpVersionSettings()
        {
            pnl_MainPanel.BackColor = _versionConfiguration.MainPanelBackColor;
            wizardHeader.SetColor(_versionConfiguration.PageHeader);
            Text = _versionConfiguration.FullName;
        }

        private void OnClosed(object sender, EventArgs eventArgs)
        {
            _applicationConfiguration.Cancel = true;
        }

        /// <summary>
        /// Runs the startup gates in order and returns without showing any step if one fails. A
        /// failed authorization leaves the container hidden. A refused certificate dialog exits the
        /// application. A cancelled exam selection closes this form through SelectExamForm.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!_applicationConfiguration.AuthorizationForm(this))
                return;

            // With certificate encryption and no loaded key container, staff must first complete
            // the MasterAuditorium dialog, which is built with all regions. Any result other than
            // OK exits the application.
            if (ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Certificate &&
                !_cryptoService.IsContainerLoaded)
            {
                var dialogForm = DialogService.BuilderForm.BuildForm(new MasterAuditorium(
                    _voiceDatasourceService.GetAll<Evvetia.Voice.Datasource.Data.Region>(),
                    _versionConfiguration) { Dock = DockStyle.Fill }, "Информация о ППЭ", true);
                if (dialogForm.ShowDialog(this) != DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
            }

            // Obsolete-data cleanup runs before exam selection, so stale recordings and logs are
            // removed before a session starts.
            ClearAppData();
            SetStyle(
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // _iaApp.IsExit is checked after the selection as well, so an exit requested during
            // the dialog also stops startup here.
            if (!SelectExamForm(this) || _iaApp.IsExit)
            {
                return;
            }

            // Every preloaded step is hidden before the container becomes visible on the next
            // line, so none of them flashes into view before LoadControl picks one.
            HideAllSteps();
            pnl_Container.Visible = true;
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            var wsb = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
            if (examInfo != null)
            {
                // For FCT exams the EVVETIA info is cleared, and the wizard always restarts at
                // SelectType whatever step was saved.
                if (Core.Loggers.Events.IsTORNETORExam())
                {
                    Core.Loggers.Events.ClearEvvetiaInfo();
                    LoadControl(wsb.GetControl(EvvetiaWizardPresenterStepEnum.SelectType));
                    return;
                }
                // A session saved at EndExam or LoadEvvetia resumes on the EndExam screen, not at the
                // startup step.
                if (examInfo.CurrentWizardStep == EvvetiaWizardPresenterStepEnum.EndExam ||
                    examInfo.CurrentWizardStep == EvvetiaWizardPresenterStepEnum.LoadEvvetia)
                {
                    LoadControl(wsb.GetControl(EvvetiaWizardPresenterStepEnum.EndExam));
                    return;
                }
            }

            // Every other case, including having no saved auditorium info, starts at the builder's
            // startup step.
            LoadControl(wsb.GetStartupControl());
        }

        /// <summary>
        /// Does nothing unless CheckForObsolete reports obsolete data. Otherwise it registers four
        /// repositories: exam recordings, test voice files, database versions (given the current
        /// application version) and the log folder. A single Delete call then processes all of
        /// them.
        /// </summary>
        private void ClearAppData()
        {
            if (!Evvetia.FileManager.DeleteFileManager.CheckForObsolete())
                return;

            var deletableExamRepository = new DeletableExamRepository(_environmentSpecialFolder)
            {
                RootDirectory = _environmentSpecialFolder.RecordPath
            };
            var deletableTestVoiceRepository = new DeletableTestVoiceRepository(_environmentSpecialFolder)
            {
                RootDirectory = _environmentSpecialFolder.TestVoicePath
            };

            var deletableDbVerRepository = new DeletableDbVerRepository
            {
                RootDirectory = _environmentSpecialFolder.RecordPath,
                CurrentVersion = VersionHelper.ApplicationVersionForDBFull(Assembly.GetEntryAssembly())
            };

            // The log repository root is the folder that contains the current log file, not the
            // file itself.
            var deletableLogRepository = new DeletableLogRepository
            {
                RootDirectory = Path.GetDirectoryName(_logger.GetLogPath())
            };

            _deleteFileManager.AddRepository(deletableExamRepository);
            _deleteFileManager.AddRepository(deletableTestVoiceRepository);
            _deleteFileManager.AddRepository(deletableLogRepository);
            _deleteFileManager.AddRepository(deletableDbVerRepository);
            _deleteFileManager.Delete();
        }

        /// <summary>
        /// Uses the service locator so the method can be static. It hides every step the builder
        /// holds, not only the current one.
        /// </summary>
        private static void HideAllSteps()
        {
            ServiceLocator.Current.GetInstance<IWizardStepBuilder>().HideAllSteps();
        }

        /// <summary>
        /// Wires one step into the form when the builder preloads it. The step's navigation events
        /// reach the same handlers as the shared buttons, and the step configures the shared
        /// header, buttons and breadcrumb. Its control is docked into pnl_StepContainer and stays
        /// there, while LoadControl only toggles its visibility. A WizardControl that is not a
        /// UserControl raises InvalidCastException after the events are already attached.
        /// </summary>
        private void PreLoad(IWizardStep step)
        {
            _logger.Info("PreLoad " + step.StepName);
            step.OnSwitchToStep += LoadControl;
            step.OnToNextStep += ButtonsControlOnNext;
            step.OnToBackStep += ButtonsControlOnBack;
            step.SetupHeaderControl(wizardHeader);
            step.SetupButtonsControl(buttonsControl);
            step.SetupBreadcumbControl(wizardBreadcrumb);
            if (step.WizardControl is UserControl ctrl)
            {
                ctrl.Dock = DockStyle.Fill;
                pnl_StepContainer.Controls.Add(ctrl);
            }
            else
            {
                throw new InvalidCastException("Ошибка при загрузке шага визарда");
            }
            // DoEvents lets queued window messages run between preloads, so the UI keeps painting
            // while many steps are added.
            Application.DoEvents();

            _logger.Info("End PreLoad " + step.StepName);
        }

        /// <summary>
        /// Switches the visible step. It hides all steps, shows this one, updates the header, side
        /// links, full-screen mode and breadcrumb, calls DisplayStep, persists the step, and then
        /// refreshes the source and package panels. It is async void, so callers regain control at
        /// the breadcrumb await if Build does not complete at once. The remaining work, including
        /// DisplayStep and ResumeLayout, then finishes later on the UI thread.
        /// </summary>
        private async void LoadControl(IWizardStep step)
        {
            _logger.Info("LoadControl " + step.StepName);

            HideAllSteps();
            SuspendLayout();
            // _step is replaced before anything else reads it, so from here on the Processor
            // handlers and SizeChanged target the new step.
            _step = step;
            ApplyStyles(_step);
            wizardHeader.IsOvz = Core.VersionConfiguration.VersionConfiguration.IsOvz;
            wizardHeader.Title = _step.Title;
            wizardHeader.Description = _step.Description;
            wizardHeader.BindExamInfo();
            _step.WizardControl.Visible = true;
            wizardHeader.Visible = step.WizardHeaderIsVisible;
            pnl_Breadcumb.Visible = step.WizardBreadcumbIsVisible;
            pnl_WizardButtons.Visible = step.WizardButtonsIsVisible;
            lbl_AudioSettings.Visible = step.AudioSettingsIsVisible;
            // Auditorium info is read once here and reused below. It can be null before an exam is
            // chosen, and each later use checks for that.
            var ei = Evvetia.Voice.Client.Core.Core.Loggers.Events.GetAuditoriumInfo();
            var stept = _wizardStepsBuilder.GetStepType(_step);
            // Side links depend on the step type. Setup shows the technical requirements link,
            // EndExam shows journal saving only when the version uses CSP, and Pincode shows key
            // change. For example, SelectType on a non-Omega, non-OGE version with a Full source
            // shows both the close-exam and the reserve-package links.
            linkTech.Visible = stept == EvvetiaWizardPresenterStepEnum.Setup;
            llbl_SaveJournal.Visible = (stept == EvvetiaWizardPresenterStepEnum.EndExam && _versionConfiguration.IsUseCsp);
            _llChangeKey.Visible = stept == EvvetiaWizardPresenterStepEnum.Pincode;
            lbl_PrepareForCheckEM.Visible = stept == EvvetiaWizardPresenterStepEnum.SelectType && Core.Loggers.Events.IsTORNETORExam();
            llLoadReservePack.Visible = stept == EvvetiaWizardPresenterStepEnum.SelectType && ei != null &&
                                        ei.AuditoriumInfo.Source == SourceType.Full &&
                                        !_versionConfiguration.IsOmega() && !_versionConfiguration.IsOge();

            // && binds tighter than ||, so this reads as "SelectType or Pincode", each only on
            // non-Omega versions.
            llCloseExam.Visible = stept == EvvetiaWizardPresenterStepEnum.SelectType && !_versionConfiguration.IsOmega() ||
                                stept == EvvetiaWizardPresenterStepEnum.Pincode && !_versionConfiguration.IsOmega();

            // The about link is hidden only on the InfoNewScan and ExamInfo steps.
            linkLabel1.Visible = !(stept == EvvetiaWizardPresenterStepEnum.InfoNewScan ||
                                   stept == EvvetiaWizardPresenterStepEnum.ExamInfo);
            buttonsControl.HideBackButton(!step.BackButtonIsVisible);

            // Full-screen state changes only on a transition. Entering creates a FullScreen, and
            // leaving restores windowed mode and drops it. Two full-screen steps in a row reuse
            // the same instance.
            if (step.ShowInFullScreenMode && _fullscreen == null)
            {
                _fullscreen = new FullScreen(this);
                _fullscreen.ScreenMode(true, false);
            }
            else if (!step.ShowInFullScreenMode && _fullscreen != null)
            {
                _fullscreen.ScreenMode(false, false);
                _fullscreen = null;
            }

            // Control.Visible is false whenever a parent is hidden, so this follows the
            // pnl_Breadcumb visibility set above, and steps without a breadcrumb skip the await.
            if (wizardBreadcrumb.Visible)
            {
                await wizardBreadcrumb.Build(_step);
            }

            _step.DisplayStep();
            var stepBuilder = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
            // The step is persisted while it is still incomplete, or when it has no name, so a
            // restart resumes at it. A completed, named step leaves the saved step unchanged.
            if (!_step.IsStepCompleted || String.IsNullOrEmpty(_step.StepName))
            {
                Core.Loggers.Events.SaveCurrentWizardStep(stepBuilder.GetStepType(_step));
            }

            // The source-type panel needs both the step's flag and a region whose source allows
            // changing (see IsVisibleSourceType).
            pnlSourceType.Visible = step.ShowSourceType && IsVisibleSourceType();
            lblSourceType.Text = GetSourceType();
            if (ei != null && ei.AuditoriumInfo != null)
            {
                // A remembered EVVETIA package path whose file no longer exists is cleared and
                // persisted, so later steps do not use a stale path.
                if (!string.IsNullOrEmpty(ei.EvvetiaPackageFileName) && !File.Exists(ei.EvvetiaPackageFileName))
                {
                    ei.EvvetiaPackageFileName = null;
                    Core.Loggers.Events.SaveAuditoriumInfo(ei);
                }

                lblPackageType.Text = _versionConfiguration.FullPackageType();
                pnlFullPackage.Visible = ei.AuditoriumInfo.Source == SourceType.Full;
                // Same rule as the constructor's ChangePackage handler: Omega shows the EVVETIA
                // package name, other versions show the full package file name.
                lblFullPackageName.Text =
                    _versionConfiguration.IsOmega() ? ei.GetEvvetiaPackageName() : ei.FullPackage?.FullPackageFileName;

                // GetType is an exact match, so only a CheckTokenPresenter step, not a subclass,
                // shows the load-package link, and only when the source is not Full.
                lnkLoadPackage.Visible = step.GetType() == typeof(CheckTokenPresenter) &&
                                         !(ei.AuditoriumInfo.Source == SourceType.Full);
            }
            else
            {
                lnkLoadPackage.Visible = false;
                pnlFullPackage.Visible = false;
            }
            ResumeLayout();
        }

        /// <summary>
        /// True only when auditorium info exists and the region source manager finds, for its
        /// region code, a source that allows changing. Any missing piece gives false.
        /// </summary>
        private bool IsVisibleSourceType()
        {
            var exam = Core.Loggers.Events.GetAuditoriumInfo();

            if (exam != null && exam.AuditoriumInfo != null)
            {
                var regionSource =
                    VoiceApplicationContainer.Instance.RegionSourceManager.GetSourceByRegion(exam.AuditoriumInfo.RegionCode);
                return regionSource != null && regionSource.AllowChangeSource;
            }

            return false;
        }

        /// <summary>
        /// Returns the description of the auditorium's source type, or an empty string when there
        /// is no auditorium info.
        /// </summary>
        private string GetSourceType()
        {
            var exam = Core.Loggers.Events.GetAuditoriumInfo();

            if (exam != null && exam.AuditoriumInfo != null)
            {
                return exam.AuditoriumInfo.Source.GetDescription();
            }

            return String.Empty;
        }

        /// <summary>
        /// Sets the window title and colours for a step and starts or stops the disk-space monitor.
        /// The title joins the version's full name, the application version when ShowAppVersion
        /// parses as true, and a role suffix: organizer for WizardType.Organizator, technical
        /// specialist otherwise.
        /// </summary>
        private void ApplyStyles(IWizardStep step)
        {
            bool isShowAppVersion;
            try
            {
                // A missing or non-boolean ShowAppVersion makes Boolean.Parse throw, and the catch
                // turns that into false. For example, "True" shows the version and "yes" does not.
                isShowAppVersion = Boolean.Parse(ConfigurationManager.AppSettings["ShowAppVersion"]);
            }
            catch
            {
                isShowAppVersion = false;
            }

            // The " {0}" format puts a space before the version, so it joins the full name
            // directly.
            var additionalVersionText =
                VersionHelper.ApplicationVersion(Assembly.GetEntryAssembly(), " {0}");

            if (step.WizardType == WizardType.Organizator)
            {
                Text = _versionConfiguration.FullName +
                       (isShowAppVersion ? additionalVersionText : String.Empty) +
                       ". АРМ Организатора";
                // Organizer steps start with a WhiteSmoke header. The colour block below replaces
                // it for every step except EvvetiaPresenter.
                wizardHeader.BackColor = Color.WhiteSmoke;
            }
            else
            {
                Text = _versionConfiguration.FullName +
                       (isShowAppVersion ? additionalVersionText : String.Empty) +
                       ". АРМ Технического специалиста";
            }

            // GetType is an exact match. Version colours go to every step except one whose type is
            // exactly EvvetiaPresenter.
            if (step.GetType() != typeof(EvvetiaPresenter)
                || step.GetType() == typeof(EvvetiaNextPresenterOvz)
            )
            {
                // A chained assignment gives the step and the form the same main panel colour.
                step.BackColor = BackColor = _versionConfiguration.MainPanelBackColor;
                wizardHeader.BackColor = _versionConfiguration.PageHeader;
                wizardHeader.LabelColor = _versionConfiguration.HeaderLabelColor;

                // Only LinkLabels inside the breadcrumb panel are recoloured, and only when the
                // version defines a LabelColor.
                pnl_Breadcumb
                    .AllChildControls()
                    .Do(x =>
                    {
                        if (x is LinkLabel labelLabel && _versionConfiguration.LabelColor.HasValue)
                            labelLabel.LinkColor = _versionConfiguration.LabelColor.Value;
                    });
            }

            // The disk-space monitor stops only on a step whose exact type is
            // WizardPresenterBase<IRegistrationNumberView>. Any other step starts it again if it
            // is not running.
            if (step.GetType() == typeof(WizardPresenterBase<IRegistrationNumberView>))
            {
                if (availableSpaceCtrl1.IsStarted)
                    availableSpaceCtrl1.Stop();
            }
            else
            {
                if (!availableSpaceCtrl1.IsStarted)
                    availableSpaceCtrl1.Start();
            }
        }

        /// <summary>
        /// A step can veto closing through TryToClose. Clearing the flag then means the FormClosing
        /// handler, which WinForms runs after OnClosing, does not prompt for the password on that
        /// attempt. Cancel is set and the monitor is stopped even when the close is vetoed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_step != null && !_step.TryToClose())
            {
                e.Cancel = true;
                _altF4Pressed = false;
            }

            _applicationConfiguration.Cancel = true;

            if (availableSpaceCtrl1.IsStarted)
                availableSpaceCtrl1.Stop();
        }

        /// <summary>
        /// Passes form resizes on to the current step's control. Before the first LoadControl there
        /// is no step, and resizes are ignored.
        /// </summary>
        private void WizardForm_SizeChanged(object sender, EventArgs e)
        {
            if (_step != null)
            {
                _step.WizardControl.SizeChanged();
            }
        }

        private void ButtonsControlOnClose()
        {
            Close();
        }

        /// <summary>
        /// Moves back only if the current step allows it. The builder decides which step counts as
        /// previous.
        /// </summary>
        private void ButtonsControlOnBack()
        {
            if (_step.TryToBack())
            {
                LoadControl(ServiceLocator.Current.GetInstance<IWizardStepBuilder>().GetPreviousStepControl());
            }
        }
    
        /// <summary>
        /// Moves forward only if the current step's TryToNext agrees. Two kinds of next step are
        /// passed over: a background-music step when the auditorium mutes the melody, and a
        /// volume-level step when the selected variant has no EVVETIA wav files. In both cases
        /// GetNextStepControl is called a second time and its result is loaded instead of nextStep.
        /// </summary>
        private void ButtonsControlOnNext()
        {
            if (_step.TryToNext())
            {
                var wsb = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
                var nextStep = wsb.GetNextStepControl();
                if (nextStep.WizardControl is IBackGroundMusicView)
                {
                    if (Core.Loggers.Events.GetAuditoriumInfo().MuteMelody)
                    {
                        LoadControl(wsb.GetNextStepControl());
                        return;
                    }
                }
                else if (nextStep.WizardControl is IVolumeLeveMusicView)
                {
                    // A null variant, a null wav list and an empty list all count as "no wavs"
                    // through the ?? false fallback.
                    if (!(_evvetiaDataService.Container.SelectedVariant?.EvvetiaWav?.Any() ?? false))
                    {
                        var ei = Core.Loggers.Events.GetAuditoriumInfo();
                        // NoWavs is written only on its first change, so nothing is saved when it
                        // is already set.
                        if (!ei.NoWavs)
                        {
                            ei.NoWavs = true;
                            Core.Loggers.Events.SaveAuditoriumInfo(ei);
                        }

                        LoadControl(wsb.GetNextStepControl());
                        return;
                    }
                }

                LoadControl(nextStep);
            }
        }

        /// <summary>
        /// After Alt+F4 with a user close, the application password is required. Cancel in the
        /// prompt keeps the form open, and Success lets it close. A close with another reason after
        /// Alt+F4 passes without a prompt, and the flag is cleared either way. Any close not
        /// started by Alt+F4 stops the disk-space monitor here.
        /// </summary>
        private void WizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            if (_altF4Pressed)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    // InputForm receives a delegate that returns the configured password, not the
                    // value itself.
                    var authorization = new AuthorizationPresenter(
                        new InputForm(() => _applicationConfiguration.Password));
                    authorization.Cancel += () =>
                    {
                        authorization.Close();
                        e.Cancel = true;
                    };
                    authorization.Success += () =>
                    {
                        e.Cancel = false;
                        _logger.Info("Завершение приложения");
                        authorization.Close();
                    };
                    authorization.Dialog();
                }

                _altF4Pressed = false;
            }
            else
            {
                availableSpaceCtrl1.Stop();
            }
        }

        /// <summary>
        /// Runs for every key, and with KeyPreview on it also sees keys aimed at child controls.
        /// Any key other than Alt+F4 clears the flag.
        /// </summary>
        private void WizardForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt + F4 key.
            _altF4Pressed = e.Alt && e.KeyCode == Keys.F4;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowVersionWindow();
        }

        /// <summary>
        /// Collects WMI data asynchronously, then shows it in a modal TechComputerInfo next to the
        /// minimums from IComputerRequirements. The processor text adds the core count on a second
        /// line, and the memory text shows total and free megabytes.
        /// </summary>
        private async void linkTech_Click(object sender, EventArgs e)
        {
            var info = await _wmiService.GetComputerInfo();
            ITechComputerInfo form = new TechComputerInfo();
            form.SetMinValue(_requirements.OS,
                _requirements.Processor,
                _requirements.Memory,
                _requirements.Screen,
                _requirements.HdFreeSpace);

            var processorInfo = $"{info.Processor}\n Количество ядер: {info.Cores}";
            var memoryInfo = $"Всего: {info.Memory} MB\n Доступно: {info.PhysicalMemoryFree} MB";
            var systemDiscInfo = SystemDiscManager.Calculate(1024);
            form.SetValue(info.Os, processorInfo, memoryInfo,
                $"Разрешение: {info.ScreenWidth} x {info.ScreenHeight}",
                systemDiscInfo.FreeSpace);
            form.Dialog();
        }

        /// <summary>
        /// In internet mode, temporary package files are cleared before the question dialog,
        /// whether or not it is then confirmed. On OK the wizard returns to SelectType.
        /// </summary>
        private void _llChangeKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Core.Loggers.Events.IsInternet())
            {
                _fullPackageManager.ClearTemp();
            }

            var control = new SettingsQuestionControl {Dock = DockStyle.Fill};
            var dialogResult = DialogService.BuilderForm.BuildForm(
                control, "Изменение ключа", true, control.AcceptButton)
                .ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                var wsb = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
                LoadControl(wsb.GetControl(EvvetiaWizardPresenterStepEnum.SelectType));
            }
        }

        /// <summary>
        /// The presenter is resolved from Autofac on each click. Its view is shown modally at
        /// 600×400 with the application icon.
        /// </summary>
        private void lbl_PrepareForCheckEM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var presenter = AutofacBuilder.Get<PrepareForCheckEMPresenter>();
            var ic = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            FormViewer.ShowModal(this, presenter.ViewControl, "Подготовка к проверке ЭМ",
                ic.ToBitmap(), FormBorderStyle.FixedDialog, new Size(600, 400));
        }

        /// <summary>
        /// Exports the exam journal to a drive chosen by staff. The exam is loaded from the
        /// recording folder only if header.xd exists, and the export also needs a selected drive.
        /// The export itself runs only when auditorium info exists, but the ExportJournal action
        /// and the success message follow either way. Any exception is logged and reported, and
        /// Events.Flush runs after both outcomes.
        /// </summary>
        private async void llbl_SaveJournal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dlg = new SelectDriveDialog();
            var ei = Core.Loggers.Events.GetAuditoriumInfo();
            var examFolder = ei.GetExamFolderName(_environmentSpecialFolder.RecordPath);
            IExam exam = null;
            if (File.Exists(Path.Combine(examFolder, "header.xd")))
            {
                exam = _examRecorderImpl.LoadExam(examFolder, false);
            }
            // With no header file or no recorded answers, staff must give a reason for the unused
            // EVVETIA. Cancelling or choosing None aborts the save.
            if (exam == null || exam.Count == 0)
            {
                var pnukForm = new PrepareNotUsedEvvetia();
                if (pnukForm.ShowDialog(this) != DialogResult.OK ||
                    pnukForm.Reason == EndExamReason.None)
                {
                    return;
                }

                ei.Reason = pnukForm.Reason;
                Core.Loggers.Events.SaveAuditoriumInfo(ei);
            }

            if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
            {
                if (String.IsNullOrEmpty(dlg.SelectedDrive)
                    || !File.Exists(Path.Combine(examFolder, "header.xd")))
                    return;

                try
                {
                    var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                    if (examInfo != null)
                    {
                        // Only EVVETIA entries whose exam global id matches the current exam are
                        // passed to the export.
                        var kims =
                            Core.Loggers.Events.GetEvvetiaInfo(evvetia => evvetia.ExamInfo.ExamGlobalId == examInfo.ExamGlobalId);

                        await _exportJournalService.Export(exam, examInfo, kims, dlg.SelectedDrive);
                    }
                    _voiceDatasourceService.SaveJournal(ActionEnum.ExportJournal.Set(dlg.SelectedDrive));
                    MessageBox.Show(AppManager.Instance.Owner, "Журнал для передачи на федеральный портал успешно сохранен",
                        "Сохранение журнала", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch(Exception ex)
                {
                    _logger.LoggerState(ex);
                    MessageBox.Show(AppManager.Instance.Owner, "При сохранении журнала произошла ошибка!",
                        "Сохранение журнала", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Core.Loggers.Events.Flush();
            }
        }

        /// <summary>
        /// Returns a folder under the user's roaming application data named after the version.
        /// Package copies go into its Packs subfolder.
        /// </summary>
        private string GetAppFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                _versionConfiguration.BaseFolderName());
        }

        /// <summary>
        /// After confirmation, takes the first selected file, writes it into Packs under
        /// GetAppFolder with its original name, and reads its package metadata. Null metadata
        /// removes the package record and asks staff to save the file again. Valid metadata adds
        /// the package to the auditorium info and raises OnEvvetiaPackageLoaded, and exceptions
        /// during saving or reading show their message.
        /// </summary>
        private void lnkLoadPackage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var control = new SettingsQuestionControl { Dock = DockStyle.Fill };
            var dialogResult = DialogService.BuilderForm.BuildForm(
                control, "Загрузка пакета с копией электронного носителя", true, control.AcceptButton)
                .ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                _packageFileSelector.Control.Dock = DockStyle.Fill;
                _packageFileSelector.Clear();
                if (FormViewer.ShowModal(this, _packageFileSelector.Control, "Загрузка пакета с копией электронного носителя",
                    null, null, new Size(600, 400)) == DialogResult.OK)
                {
                    var file = _packageFileSelector.Files.First();
                    try
                    {
                        var fileName = Path.Combine(GetAppFolder(), "Packs", Path.GetFileName(file.Key));
                        global::Files.Core.FileManager.SaveFile(fileName, file.Value.Item1, true, false, false);
                        PackageMetadata pm = null;
                        // The stream is closed before the file is used further, including by
                        // RemovePackage on failure.
                        using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                        {
                            pm = (new PackageCreator()).ReadMetadataPackage(fileStream);
                        }

                        if (pm == null)
                        {
                            Core.Loggers.Events.RemovePackage(fileName);
                            MessageBox.Show(AppManager.Instance.Owner, "Выбранный файл поврежден. " +
                                "Сохраните пакет на флеш-накопитель еще раз и загрузите его на станцию повторно.",
                                "Ошибка загрузки резервного пакета",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            Core.Loggers.Events.GetAuditoriumInfo().AddPackageInfo(fileName, file.Value.Item2);
                            OnEvvetiaPackageLoaded?.Invoke(fileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(AppManager.Instance.Owner, ex.Message,
                            "Ошибка загрузки электронного пакета",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current auditorium info first and, in internet mode, clears temporary
        /// packages. It then asks for confirmation through the termination form, and only OK moves
        /// the wizard to EndExam.
        /// </summary>
        private void llCloseExam_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
            if (Core.Loggers.Events.IsInternet())
            {
                _fullPackageManager.ClearTemp();
            }

            if (ShowTerminateForm(ParentForm) == DialogResult.OK)
            {
                // Сохраняем текущий шаг, чтобы после занова запуска приложения сразу перейти на финишный экран
                examInfo.CurrentWizardStep = EvvetiaWizardPresenterStepEnum.EndExam;
                Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
                var wsb = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
                LoadControl(wsb.GetControl(EvvetiaWizardPresenterStepEnum.EndExam));
            }
        }

        /// <summary>
        /// After confirmation and file selection, copies the first selected reserve package into
        /// ReservePackageFolder on a worker task while a waiting form is shown. The package is
        /// recorded only when CheckFullPackage passes and an MD5 of the copy is produced. A
        /// FullPackage built from the selection metadata then becomes ReservePackage with the load
        /// time, and it is saved and announced. A failed check saves nothing and shows no message,
        /// while exceptions are logged and shown.
        /// </summary>
        private void llLoadReservePack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var control = new SettingsQuestionControl { Dock = DockStyle.Fill };
            var dialogResult = DialogService.BuilderForm.BuildForm(
                control, "Загрузка резервных ЭМ", true, control.AcceptButton)
                .ShowDialog(this);

            if (dialogResult == DialogResult.OK)
            {
                var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                _fullPackageFileSelector.UseReservePack = true;
                _fullPackageFileSelector.Control.Dock = DockStyle.Fill;
                _fullPackageFileSelector.Clear();
                if (FormViewer.ShowModal(this, _fullPackageFileSelector.Control, "Загрузка резервных ЭМ",
                        null, null, new Size(600, 400)) == DialogResult.OK)
                {
                    var waiting = new WaitingForm(false);
                    var isComlete = false;
                    // The work runs off the UI thread, so every message box goes through DoInvoke.
                    // The continuation is scheduled on the UI synchronization context captured
                    // here and closes the waiting form however the task ended.
                    Task.Factory.StartNew(() =>
                    {
                        _logger.Info("Начало загрузки резервных ЭМ");
                        var file = _fullPackageFileSelector.Files.First();
                        try
                        {
                            var pathReservePackage =
                                Path.Combine(_fullPackageManager.ReservePackageFolder, Path.GetFileName(file.Key));
                            global::Files.Core.FileManager.SaveFile(pathReservePackage, file.Key, true, false, true);
                            var md5 = _fullPackageManager.GetFullPackageFileMd5(pathReservePackage);
                            if (_fullPackageManager.CheckFullPackage(pathReservePackage) && md5 != null)
                            {
                                // DataMd5Hash comes from the selection's metadata, while
                                // FileMd5Hash is the hash just computed on the copied file, so
                                // both values are stored.
                                var fullPackage = new FullPackage
                                {
                                    FullPackageFileName = Path.GetFileName(file.Key),
                                    SubjectCode = file.Value.SubjectCode,
                                    ExamDate = file.Value.ExamDate,
                                    RegionCode = file.Value.RegionCode,
                                    DataMd5Hash = file.Value.Md5Hash,
                                    FileMd5Hash = md5,
                                    PackageCount = file.Value.PackageCount
                                };
                                examInfo.ReservePackage = fullPackage;
                                examInfo.ReservePackageLoadDate = DateTime.Now;
                                Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
                                _applicationMessage.OnChangePackage();
                                _logger.Info(
                                    $"Загружен резервного ЭМ: полный путь пакета - {file.Key}; метаданные пакета: {fullPackage}");

                                this.DoInvoke(() =>
                                {
                                    MessageBox.Show(this,
                                    "ЭМ успешно загружены на станцию.", "Использование резервных ЭМ",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.LoggerState(ex);
                            this.DoInvoke(() =>
                            {
                                MessageBox.Show(this, ex.Message,
                                    "Ошибка загрузки резервного пакета",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                    }).ContinueWith(task =>
                    {
                        isComlete = true;
                        waiting.DoInvoke(() => 
                        {
                            waiting.Close();
                        });
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    if (!isComlete)
                        waiting.Run(null, "Идет загрузка резервных ЭМ...", true);
                }
            }
        }

        /// <summary>
        /// Shows the injected termination form modally over the given parent and returns its
        /// result. llCloseExam treats only OK as confirmation.
        /// </summary>
        public DialogResult ShowTerminateForm(IWin32Window parent)
        {
            return _terminationExamForm.ShowDialog(parent);
        }

        public void ShowVersionWindow()
        {
            _versionWindow.ShowDialog(AppManager.Instance.Owner);
        }

        /// <summary>
        /// Returns the injected station instance itself, with the dialog result in the out
        /// parameter, so callers read the entered data from that instance.
        /// </summary>
        public IPassportStation ShowStationForm(out DialogResult dialogResult)
        {
            dialogResult = _passportStation.ShowDialog(AppManager.Instance.Owner);
            return _passportStation;
        }

        /// <summary>
        /// Asks for confirmation with a new CloseForm and returns true only on OK.
        /// </summary>
        public bool DialogClose()
        {
            return new CloseForm().ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Shows a modal exam-selection window titled like the main form. While its Tag holds true,
        /// every close attempt first asks DialogClose and is cancelled unless confirmed, so code
        /// that closes it without a prompt must clear Tag. A Cancel result closes the passed window
        /// and returns false, and any other result returns true.
        /// </summary>
        public bool SelectExamForm(Form window)
        {
            var selectExamControl = new SelectExamControl();
            var frm = new Form
            {
                ShowIcon = true,
                AutoSize = true,
                StartPosition = FormStartPosition.CenterScreen,
                BackColor = Color.WhiteSmoke,
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MaximizeBox = false,
                MinimizeBox = false,
                Tag = true
            };
            frm.Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            frm.Closing += (s, e) =>
            {
                if (frm.Tag != null && (bool) frm.Tag)
                {
                    e.Cancel = !DialogClose();
                }
            };
            bool isShowAppVersion;
            try
            {
                isShowAppVersion = Boolean.Parse(ConfigurationManager.AppSettings["ShowAppVersion"]);
            }
            catch
            {
                isShowAppVersion = false;
            }

            var additionalVersionText =
                VersionHelper.ApplicationVersion(Assembly.GetEntryAssembly(), " {0}");

            frm.Text = _versionConfiguration.FullName + (isShowAppVersion ? additionalVersionText : String.Empty);
            frm.Controls.Add(selectExamControl);

            frm.Focus();

            if (frm.ShowDialog(window) == DialogResult.Cancel)
            {
                window.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disposes only the designer components container, then the form itself through the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the header is docked at the top (136 px), the buttons at the bottom (60
        /// px), and the 230 px side panel with its bottom-docked links on the left. The step
        /// container fills the rest. All link handlers and the FormClosing, SizeChanged and KeyDown
        /// handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.pnl_Container = new System.Windows.Forms.Panel();
            this.pnl_MainPanel = new System.Windows.Forms.Panel();
            this.pnl = new System.Windows.Forms.Panel();
            this.pnl_StepContainer = new System.Windows.Forms.Panel();
            this.pnl_Breadcumb = new System.Windows.Forms.Panel();
            this.lbl_PrepareForCheckEM = new System.Windows.Forms.LinkLabel();
            this.llLoadReservePack = new System.Windows.Forms.LinkLabel();
            this.lnkLoadPackage = new System.Windows.Forms.LinkLabel();
            this.llCloseExam = new System.Windows.Forms.LinkLabel();
            this.pnlFullPackage = new System.Windows.Forms.Panel();
            this.lblPackageType = new System.Windows.Forms.Label();
            this.lblFullPackageName = new System.Windows.Forms.Label();
            this.pnlSourceType = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSourceType = new System.Windows.Forms.Label();
            this.availableSpaceCtrl1 = new Evvetia.FileManager.UI.AvailableSpaceCtrl();
            this._llChangeKey = new System.Windows.Forms.LinkLabel();
            this.linkTech = new System.Windows.Forms.LinkLabel();
            this.lbl_AudioSettings = new System.Windows.Forms.LinkLabel();
            this.wizardBreadcrumb = new Evvetia.Voice.Client.Core.Wizard.Controls.Breadcrumb();
            this.llbl_SaveJournal = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wizardHeader = new Evvetia.Voice.Client.Core.Wizard.Controls.WizardHeader();
            this.pnl_WizardButtons = new System.Windows.Forms.Panel();
            this.buttonsControl = new Evvetia.Voice.Client.Core.Wizard.Controls.ButtonsControl();
            this.extendControlsOgeEge1 = new Clients.Common.ContainerControls.ExtendControlsOgeEge();
            this.pnl_Container.SuspendLayout();
            this.pnl_MainPanel.SuspendLayout();
            this.pnl.SuspendLayout();
            this.pnl_Breadcumb.SuspendLayout();
            this.pnlFullPackage.SuspendLayout();
            this.pnlSourceType.SuspendLayout();
            this.pnl_WizardButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Container
            // 
            this.pnl_Container.Controls.Add(this.pnl_MainPanel);
            this.pnl_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Container.Location = new System.Drawing.Point(0, 0);
            this.pnl_Container.Name = "pnl_Container";
            this.pnl_Container.Size = new System.Drawing.Size(1059, 822);
            this.pnl_Container.TabIndex = 0;
            // 
            // pnl_MainPanel
            // 
            this.pnl_MainPanel.Controls.Add(this.pnl);
            this.pnl_MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_MainPanel.Location = new System.Drawing.Point(0, 0);
            this.pnl_MainPanel.Name = "pnl_MainPanel";
            this.pnl_MainPanel.Size = new System.Drawing.Size(1059, 822);
            this.pnl_MainPanel.TabIndex = 13;
            // 
            // pnl
            // 
            this.pnl.AutoSize = true;
            this.pnl.Controls.Add(this.pnl_StepContainer);
            this.pnl.Controls.Add(this.pnl_Breadcumb);
            this.pnl.Controls.Add(this.panel1);
            this.pnl.Controls.Add(this.wizardHeader);
            this.pnl.Controls.Add(this.pnl_WizardButtons);
            this.pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl.Location = new System.Drawing.Point(0, 0);
            this.pnl.Name = "pnl";
            this.pnl.Size = new System.Drawing.Size(1059, 822);
            this.pnl.TabIndex = 1;
            // 
            // pnl_StepContainer
            // 
            this.pnl_StepContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnl_StepContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_StepContainer.Location = new System.Drawing.Point(230, 136);
            this.pnl_StepContainer.Name = "pnl_StepContainer";
            this.pnl_StepContainer.Size = new System.Drawing.Size(829, 626);
            this.pnl_StepContainer.TabIndex = 23;
            // 
            // pnl_Breadcumb
            // 
            this.pnl_Breadcumb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnl_Breadcumb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Breadcumb.Controls.Add(this.lbl_PrepareForCheckEM);
            this.pnl_Breadcumb.Controls.Add(this.llLoadReservePack);
            this.pnl_Breadcumb.Controls.Add(this.lnkLoadPackage);
            this.pnl_Breadcumb.Controls.Add(this.llCloseExam);
            this.pnl_Breadcumb.Controls.Add(this.pnlFullPackage);
            this.pnl_Breadcumb.Controls.Add(this.pnlSourceType);
            this.pnl_Breadcumb.Controls.Add(this.availableSpaceCtrl1);
            this.pnl_Breadcumb.Controls.Add(this._llChangeKey);
            this.pnl_Breadcumb.Controls.Add(this.linkTech);
            this.pnl_Breadcumb.Controls.Add(this.lbl_AudioSettings);
            this.pnl_Breadcumb.Controls.Add(this.wizardBreadcrumb);
            this.pnl_Breadcumb.Controls.Add(this.llbl_SaveJournal);
            this.pnl_Breadcumb.Controls.Add(this.linkLabel1);
            this.pnl_Breadcumb.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_Breadcumb.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnl_Breadcumb.Location = new System.Drawing.Point(0, 136);
            this.pnl_Breadcumb.Name = "pnl_Breadcumb";
            this.pnl_Breadcumb.Size = new System.Drawing.Size(230, 626);
            this.pnl_Breadcumb.TabIndex = 22;
            // 
            // lbl_PrepareForCheckEM
            // 
            this.lbl_PrepareForCheckEM.AutoSize = true;
            this.lbl_PrepareForCheckEM.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_PrepareForCheckEM.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lbl_PrepareForCheckEM.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lbl_PrepareForCheckEM.Location = new System.Drawing.Point(0, 362);
            this.lbl_PrepareForCheckEM.Name = "lbl_PrepareForCheckEM";
            this.lbl_PrepareForCheckEM.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.lbl_PrepareForCheckEM.Size = new System.Drawing.Size(203, 28);
            this.lbl_PrepareForCheckEM.TabIndex = 38;
            this.lbl_PrepareForCheckEM.TabStop = true;
            this.lbl_PrepareForCheckEM.Text = "Подготовка к проверке ЭМ";
            this.lbl_PrepareForCheckEM.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_PrepareForCheckEM_LinkClicked);
            // 
            // llLoadReservePack
            // 
            this.llLoadReservePack.AutoSize = true;
            this.llLoadReservePack.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.llLoadReservePack.Font = new System.Drawing.Font("Tahoma", 9F);
            this.llLoadReservePack.LinkColor = System.Drawing.Color.DodgerBlue;
            this.llLoadReservePack.Location = new System.Drawing.Point(0, 390);
            this.llLoadReservePack.Name = "llLoadReservePack";
            this.llLoadReservePack.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.llLoadReservePack.Size = new System.Drawing.Size(218, 28);
            this.llLoadReservePack.TabIndex = 37;
            this.llLoadReservePack.TabStop = true;
            this.llLoadReservePack.Text = "Использовать резервные ЭМ";
            this.llLoadReservePack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLoadReservePack_LinkClicked);
            // 
            // lnkLoadPackage
            // 
            this.lnkLoadPackage.AutoSize = true;
            this.lnkLoadPackage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lnkLoadPackage.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lnkLoadPackage.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lnkLoadPackage.Location = new System.Drawing.Point(0, 418);
            this.lnkLoadPackage.Name = "lnkLoadPackage";
            this.lnkLoadPackage.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.lnkLoadPackage.Size = new System.Drawing.Size(131, 28);
            this.lnkLoadPackage.TabIndex = 33;
            this.lnkLoadPackage.TabStop = true;
            this.lnkLoadPackage.Text = "Загрузить пакет";
            this.lnkLoadPackage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLoadPackage_LinkClicked);
            // 
            // llCloseExam
            // 
            this.llCloseExam.AutoSize = true;
            this.llCloseExam.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.llCloseExam.Font = new System.Drawing.Font("Tahoma", 9F);
            this.llCloseExam.LinkColor = System.Drawing.Color.DodgerBlue;
            this.llCloseExam.Location = new System.Drawing.Point(0, 446);
            this.llCloseExam.Name = "llCloseExam";
            this.llCloseExam.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.llCloseExam.Size = new System.Drawing.Size(154, 28);
            this.llCloseExam.TabIndex = 36;
            this.llCloseExam.TabStop = true;
            this.llCloseExam.Text = "Завершить экзамен";
            this.llCloseExam.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCloseExam_LinkClicked);
            // 
            // pnlFullPackage
            // 
            this.pnlFullPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFullPackage.Controls.Add(this.lblPackageType);
            this.pnlFullPackage.Controls.Add(this.lblFullPackageName);
            this.pnlFullPackage.Location = new System.Drawing.Point(8, 335);
            this.pnlFullPackage.Name = "pnlFullPackage";
            this.pnlFullPackage.Size = new System.Drawing.Size(213, 60);
            this.pnlFullPackage.TabIndex = 35;
            // 
            // lblPackageType
            // 
            this.lblPackageType.AutoSize = true;
            this.lblPackageType.Location = new System.Drawing.Point(3, 2);
            this.lblPackageType.Name = "lblPackageType";
            this.lblPackageType.Size = new System.Drawing.Size(118, 17);
            this.lblPackageType.TabIndex = 0;
            this.lblPackageType.Text = "Интернет-пакет:";
            // 
            // lblFullPackageName
            // 
            this.lblFullPackageName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFullPackageName.Location = new System.Drawing.Point(3, 17);
            this.lblFullPackageName.Name = "lblFullPackageName";
            this.lblFullPackageName.Size = new System.Drawing.Size(207, 40);
            this.lblFullPackageName.TabIndex = 28;
            // 
            // pnlSourceType
            // 
            this.pnlSourceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSourceType.Controls.Add(this.label2);
            this.pnlSourceType.Controls.Add(this.lblSourceType);
            this.pnlSourceType.Location = new System.Drawing.Point(8, 295);
            this.pnlSourceType.Name = "pnlSourceType";
            this.pnlSourceType.Size = new System.Drawing.Size(213, 34);
            this.pnlSourceType.TabIndex = 32;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Тип носителя ЭМ:";
            // 
            // lblSourceType
            // 
            this.lblSourceType.AutoSize = true;
            this.lblSourceType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSourceType.Location = new System.Drawing.Point(3, 17);
            this.lblSourceType.Name = "lblSourceType";
            this.lblSourceType.Size = new System.Drawing.Size(107, 17);
            this.lblSourceType.TabIndex = 28;
            this.lblSourceType.Text = "Тип носителя";
            // 
            // availableSpaceCtrl1
            // 
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).AutoSize = true;
            this.availableSpaceCtrl1.Drive = null;
            this.availableSpaceCtrl1.ErrorComment = "недостаточно для записи ответов";
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).Location = new System.Drawing.Point(11, 238);
            this.availableSpaceCtrl1.Logger = null;
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).Margin = new System.Windows.Forms.Padding(4);
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).Name = "availableSpaceCtrl1";
            this.availableSpaceCtrl1.RequiredSpace = ((long)(524288000L));
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).Size = new System.Drawing.Size(153, 51);
            this.availableSpaceCtrl1.SuccessComment = "достаточно для записи ответов";
            ((System.Windows.Forms.Control)this.availableSpaceCtrl1).TabIndex = 31;
            // 
            // _llChangeKey
            // 
            this._llChangeKey.AutoSize = true;
            this._llChangeKey.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._llChangeKey.Font = new System.Drawing.Font("Tahoma", 9F);
            this._llChangeKey.LinkColor = System.Drawing.Color.DodgerBlue;
            this._llChangeKey.Location = new System.Drawing.Point(0, 474);
            this._llChangeKey.Name = "_llChangeKey";
            this._llChangeKey.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this._llChangeKey.Size = new System.Drawing.Size(124, 28);
            this._llChangeKey.TabIndex = 29;
            this._llChangeKey.TabStop = true;
            this._llChangeKey.Text = "Изменить ключ";
            this._llChangeKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._llChangeKey_LinkClicked);
            // 
            // linkTech
            // 
            this.linkTech.AutoSize = true;
            this.linkTech.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkTech.Font = new System.Drawing.Font("Tahoma", 9F);
            this.linkTech.LinkColor = System.Drawing.Color.DodgerBlue;
            this.linkTech.Location = new System.Drawing.Point(0, 502);
            this.linkTech.Name = "linkTech";
            this.linkTech.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.linkTech.Size = new System.Drawing.Size(191, 28);
            this.linkTech.TabIndex = 25;
            this.linkTech.TabStop = true;
            this.linkTech.Text = "Технические требования";
            this.linkTech.Click += new System.EventHandler(this.linkTech_Click);
            // 
            // lbl_AudioSettings
            // 
            this.lbl_AudioSettings.AutoSize = true;
            this.lbl_AudioSettings.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_AudioSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_AudioSettings.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lbl_AudioSettings.Location = new System.Drawing.Point(0, 530);
            this.lbl_AudioSettings.Name = "lbl_AudioSettings";
            this.lbl_AudioSettings.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.lbl_AudioSettings.Size = new System.Drawing.Size(205, 28);
            this.lbl_AudioSettings.TabIndex = 26;
            this.lbl_AudioSettings.TabStop = true;
            this.lbl_AudioSettings.Text = "Изменить аудио настройки";
            this.lbl_AudioSettings.Visible = false;
            // 
            // wizardBreadcrumb
            // 
            this.wizardBreadcrumb.AutoSize = true;
            this.wizardBreadcrumb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.wizardBreadcrumb.BackColor = System.Drawing.Color.Transparent;
            this.wizardBreadcrumb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardBreadcrumb.Location = new System.Drawing.Point(0, 0);
            this.wizardBreadcrumb.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.wizardBreadcrumb.Name = "wizardBreadcrumb";
            this.wizardBreadcrumb.Padding = new System.Windows.Forms.Padding(20);
            this.wizardBreadcrumb.Size = new System.Drawing.Size(228, 558);
            this.wizardBreadcrumb.TabIndex = 20;
            // 
            // llbl_SaveJournal
            // 
            this.llbl_SaveJournal.AutoSize = true;
            this.llbl_SaveJournal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.llbl_SaveJournal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.llbl_SaveJournal.LinkColor = System.Drawing.Color.DodgerBlue;
            this.llbl_SaveJournal.Location = new System.Drawing.Point(0, 558);
            this.llbl_SaveJournal.Name = "llbl_SaveJournal";
            this.llbl_SaveJournal.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.llbl_SaveJournal.Size = new System.Drawing.Size(148, 28);
            this.llbl_SaveJournal.TabIndex = 30;
            this.llbl_SaveJournal.TabStop = true;
            this.llbl_SaveJournal.Text = "Сохранить журнал";
            this.llbl_SaveJournal.Visible = false;
            this.llbl_SaveJournal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbl_SaveJournal_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabel1.LinkColor = System.Drawing.Color.DodgerBlue;
            this.linkLabel1.Location = new System.Drawing.Point(0, 586);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 20);
            this.linkLabel1.Size = new System.Drawing.Size(108, 38);
            this.linkLabel1.TabIndex = 28;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "О программе";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 136);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0, 626);
            this.panel1.TabIndex = 0;
            // 
            // wizardHeader
            // 
            this.wizardHeader.BackColor = System.Drawing.Color.Transparent;
            this.wizardHeader.Description = "";
            this.wizardHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.wizardHeader.Location = new System.Drawing.Point(0, 0);
            this.wizardHeader.Name = "wizardHeader";
            this.wizardHeader.Size = new System.Drawing.Size(1059, 136);
            this.wizardHeader.TabIndex = 15;
            this.wizardHeader.Title = "";
            // 
            // pnl_WizardButtons
            // 
            this.pnl_WizardButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnl_WizardButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_WizardButtons.Controls.Add(this.buttonsControl);
            this.pnl_WizardButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_WizardButtons.Location = new System.Drawing.Point(0, 762);
            this.pnl_WizardButtons.Name = "pnl_WizardButtons";
            this.pnl_WizardButtons.Padding = new System.Windows.Forms.Padding(10);
            this.pnl_WizardButtons.Size = new System.Drawing.Size(1059, 60);
            this.pnl_WizardButtons.TabIndex = 6;
            // 
            // buttonsControl
            // 
            this.buttonsControl.BackColor = System.Drawing.Color.Transparent;
            this.buttonsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsControl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonsControl.Location = new System.Drawing.Point(10, 10);
            this.buttonsControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonsControl.Name = "buttonsControl";
            this.buttonsControl.Size = new System.Drawing.Size(1037, 38);
            this.buttonsControl.TabIndex = 0;
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.ClientSize = new System.Drawing.Size(1059, 822);
            this.Controls.Add(this.pnl_Container);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 860);
            this.Name = "WizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Станция записи ответов";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardForm_FormClosing);
            this.SizeChanged += new System.EventHandler(this.WizardForm_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizardForm_KeyDown);
            this.pnl_Container.ResumeLayout(false);
            this.pnl_MainPanel.ResumeLayout(false);
            this.pnl_MainPanel.PerformLayout();
            this.pnl.ResumeLayout(false);
            this.pnl.PerformLayout();
            this.pnl_Breadcumb.ResumeLayout(false);
            this.pnl_Breadcumb.PerformLayout();
            this.pnlFullPackage.ResumeLayout(false);
            this.pnlFullPackage.PerformLayout();
            this.pnlSourceType.ResumeLayout(false);
            this.pnlSourceType.PerformLayout();
            this.pnl_WizardButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
