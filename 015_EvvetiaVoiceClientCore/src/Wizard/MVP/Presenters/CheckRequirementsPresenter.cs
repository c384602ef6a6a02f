/*
 * Runs the technical-preparation step of a wizard. The constructor subscribes to the view's
 * events, and each handler updates the shared auditorium record taken from Events, saves it with
 * SaveAuditoriumInfo, refreshes the view and re-runs ValidateForm so the step's completion mark
 * follows. The checks cover the microphone, test recording, CD drive, system date, crypto token,
 * certificate package, activation code, task archives and internet package. Slow work such as the
 * package copy, archive copy, drive scan and package check runs on background tasks and reports
 * back through the view. A background loop calls View.RunTicker about once a second until a stop
 * flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using Files.Core;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Common.StationLogic;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.UI;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Common.AppEnvironments;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Entities.Certs;
using Evvetia.Voice.Datasource.Events;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Voice.Datasource.Service;


namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class CheckRequirementsPresenter : WizardPresenterBase<ICheckRequirementsView>
    {
        /// <summary>
        /// Stop flag for the ticker loop. It is written by the step-navigation and app-exit
        /// handlers and read by the background loop in RunTicker.
        /// </summary>
        private bool _stopTimer;
        private readonly ICryptoService _cryptoService;
        private readonly Evvetia.Common.Infrastructure.ILogger _logger;
        private readonly IAppEnvironment _appEnvironment;
        private readonly IFullPackageManager _fullPackageManager;
        private readonly IMapper _mapper;
        private readonly LogInFormService _logInFormService;
        private readonly ICertificatePackageService _certificatePackageService;

        public override string StepName
        {
            get { return "Техническая подготовка"; }
        }

        public override string Description
        {
            get
            {
                return "Не менее чем за день до экзамена необходимо выполнить все действия по технической подготовке аудитории.";
            }
        }

        public void SetAudio(string value)
        {
            View.SetAudioDevice(false, value);
        }

        /// <summary>
        /// Once the organizer has started and both the test recording and the display check are
        /// recorded, the step counts as done without consulting the form. Otherwise the token flag
        /// is first synced from the stored container, so validation sees the current selection.
        /// </summary>
        public override bool IsStepCompleted
        {
            get
            {
                if (Events.IsOrganizatorStarted &&
                    Events.GetAuditoriumInfo().HasTestRecord &&
                    Events.GetAuditoriumInfo().TestEvvetiaShow)
                    return true;

                View.CspChecked = Events.CspContainerSelected != null;
                return View.ValidateForm(false);
            }
        }

        /// <summary>
        /// Lets RunTicker sleep up to one second between ticks, while the exit handler can wake it
        /// at once by calling Set.
        /// </summary>
        private EventHandleLock _waitHandler = new EventHandleLock();

        public CheckRequirementsPresenter(IVoiceDatasourceService datasource, ICryptoService cryptoService, IApp app, Evvetia.Common.Infrastructure.ILogger logger,
            Core.VersionConfiguration.IVersionConfiguration versionConfiguration,
            IAppEnvironment appEnvironment,
            ICertificatePackageService certificatePackageService, IFullPackageManager fullPackageManager, IMapper mapper, LogInFormService logInFormService, ICheckRequirementsView form)
            : base(datasource, logger, form, Wizard.Enum.WizardType.TechSpec)
        {
#pragma warning disable CA2000
            // With this subscription the certificate panel is redrawn whenever the package
            // changes, not only when DisplayStep runs.
            CertificatePackageService.CertificatePackageChanged += CertificatePackageService_CertificatePackageChanged;
#pragma warning restore CA2000
            View.UseCsp = versionConfiguration.IsUseCsp;
            View.OnCheckCdRom += ViewOnOnCheckCdRom;
            View.OnTestCrypto += ViewOnOnTestCrypto;
            View.OnShowDemo += View_OnShowDemo;
            View.OnRefreshCdRomState += RefreshCdRomState;
            View.OnCopyEvvetiaArchive += CopyEvvetiaArchive;
            View.OnRefreshRecordCheck += RefreshRecordCheck;
            View.OnRefreshEvvetiaShowCheck += RefreshEvvetiaShowCheck;
            View.OnRefreshSystemDateState += RefreshSystemDateState;
            View.OnSelectCdRom += View_OnSelectCdRom;
            View.OnCheckRecord += View_CheckRecord;
            View.OnGenerateActivationCode += ViewOnGenerateActivationCode;
            View.OnStoreActivationCode += ViewOnStoreActivationCode;
            View.OnAudioDeviceSetup += ViewOnAudioDeviceSetup;
            View.OnSavePassort += View_OnSavePassort;
            View.OnAnswerState += View_OnAnswerState;
            View.OnLoadFullPackage += ViewOnOnLoadFullPackage;
            View.OnSystemDateStateChange += ViewOnOnSystemDateStateChange;

            _cryptoService = cryptoService;
            _logger = logger;
            _appEnvironment = appEnvironment;
            _certificatePackageService = certificatePackageService;
            _fullPackageManager = fullPackageManager;
            _mapper = mapper;
            _logInFormService = logInFormService;
            // On exit the flag ends the loop, and Set cuts the current one-second wait short, so
            // the loop stops without waiting out its interval.
            app.OnExit += () =>
            {
                _stopTimer = true;
                _waitHandler.Set();
            };

            // The ticker is started only here, on a pooled task rather than the UI thread.
            TaskPool.RunTask(() => { RunTicker(); });
        }

        private void CertificatePackageService_CertificatePackageChanged(CertificatePackageChangedEventArgs e)
        {
            RefreshCertPackageState();
        }

        private void View_OnAnswerState(AnswerState obj)
        {
            var exam = Events.GetAuditoriumInfo();
            exam.StatePassport = obj;
            exam.IsPassport = true;
            // The loaded container is copied into Events before the save, so the saved record
            // carries the token that was active when the answer state was stored.
            if (_cryptoService.IsContainerLoaded)
            {
                Events.CspContainerSelected = _mapper.Map<SelectedCspContainer>(_cryptoService.GetContainer);
            }
            Events.SaveAuditoriumInfo(exam);
            View.SetStepCompleted(View.ValidateForm(false));
            // Exists and Copied pass silently; every other answer state shows the message that the
            // act was saved.
            switch (obj)
            {
                case AnswerState.Exists:
                case AnswerState.Copied:
                    break;
                default:
                    MessageBox.Show("Акт для передачи на федеральный портал успешно сохранен.", "Операция выполнена успешно", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
            }
        }

        private void RefreshSystemDateState()
        {
            View.RefreshSystemDateState(Events.GetAuditoriumInfo());
        }

        private void ViewOnOnSystemDateStateChange(bool isSuccess)
        {
            ExamInfo exam = Events.GetAuditoriumInfo();
            // A null record skips the save, but the view is still refreshed from whatever Events
            // returns.
            if (exam != null)
            {
                exam.SystemDateSuccess = isSuccess;
                Events.SaveAuditoriumInfo(exam);
            }
            View.RefreshSystemDateState(Events.GetAuditoriumInfo());
        }

        private void View_OnSelectCdRom(string cdRom)
        {
            var form = new CdForm(cdRom);
            form.ShowDialog();
            // The dialog is modal, and only SuccessState.Success marks the drive as working; any
            // other outcome marks the chosen drive as failed.
            View.SetCdRom(form.Success == SuccessState.Success, cdRom);
            View.SetStepCompleted(View.ValidateForm(false));
        }

        private void View_OnSavePassort()
        {
            // Marks the passport as saved and clears the auditorium change flag, then persists
            // both the record and the selected container.
            Events.GetAuditoriumInfo().IsPassport = true;
            Events.GetAuditoriumInfo().AuditoriumInfo.IsChange = false;
            Events.SaveAuditoriumInfo(Events.GetAuditoriumInfo());
            Events.SaveCspContainer();
        }

        /// <summary>
        /// Turns the login dialog's outcome into the stored token state. A failed container check
        /// clears the selection and returns early, success stores the container with its
        /// certificate data, and any other state journals a failure and clears the selection.
        /// </summary>
        private void _cryptoService_TryInitializeTokenContext(CheckTokenState checkState)
        {
            // A failed container check drops the selection, clears the token flag and revalidates
            // the step.
            if (checkState == CheckTokenState.CheckContainerFail)
            {
                Events.CspContainerSelected = null;
                View.CspChecked = false;
                View.SetStepCompleted(View.ValidateForm(false));
                return;
            }
            else if (checkState == CheckTokenState.CheckTokenSuccessfully)
            {
                View.CspChecked = true;
                
                // The mapped container is created first and then overwritten with the
                // certificate's CN, serial number and thumbprint. SaveCspContainer must come after
                // these assignments so the persisted selection includes them.
                Events.CspContainerSelected = _mapper.Map<SelectedCspContainer>(_cryptoService.GetContainer);
                var certificate = _cryptoService.GetCertificate();
                Events.CspContainerSelected.RegNumber = certificate.CN();
                Events.CspContainerSelected.SerialNumber = certificate.SerialNumber;
                Events.CspContainerSelected.Thumbprint = certificate.Thumbprint;
                Events.SaveCspContainer();

                // Journal writes go to the pool, so the handler does not wait on the datasource.
                TaskPool.WorkItem(() => Datasource.SaveJournal(ActionEnum.UsetokenCheck.Set("Выполнена успешно")));
            }
            else
            {
                TaskPool.WorkItem(() => Datasource.SaveJournal(ActionEnum.UsetokenCheck.Set("Не выполнена")));
                View.CspChecked = false;
                if (Events.CspContainerSelected != null)
                {
                    Events.CspContainerSelected = null;
                }
            }

            View.SetStepCompleted(View.ValidateForm(false));
        }

        private async void ViewOnOnLoadFullPackage()
        {
            var ei = Events.GetAuditoriumInfo();
            var path = _fullPackageManager.GetFullPackage(ei);
            // When a package file already exists on disk, the user must confirm. Yes removes the
            // old package first; No returns before the selector opens and leaves the old package
            // in place.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                var message =
                    MessageBox.Show((IWin32Window) CurrentView, "Ранее загруженный интернет-пакет будет заменен. Продолжить?",
                        "Загрузка интернет-пакета", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (message == DialogResult.Yes)
                {
                    _fullPackageManager.RemovePackage(ei);
                }
                else
                {
                    return;
                }
            }
            // The selector is resolved from the container, cleared and set to exclude reserve
            // packages before it is shown modally.
            var fileSelector = AutofacBuilder.Get<IFullPackageFileSelector>();
            fileSelector.Control.Dock = DockStyle.Fill;
            fileSelector.Clear();
            fileSelector.UseReservePack = false;
            if (FormViewer.ShowModal(CurrentView, fileSelector.Control, "Загрузка интернет-пакета") == DialogResult.OK)
            {
                var waiting = new WaitingForm(false);
                bool isComlete = false;
                // The copy runs off the UI thread, and only the first selected file is used.
                Task.Run(() =>
                {
                    _logger.Info("Начало загрузки полного пакета");
                    var pack = fileSelector.Files.First();
                    try
                    {
                        // SaveFile copies the chosen file into FullPackageFolder under its own
                        // name. The Md5Hash it returns becomes FileMd5Hash, stored next to the
                        // data hash taken from the package metadata.
                        var result = global::Files.Core.FileManager.SaveFile(Path.Combine(_fullPackageManager.FullPackageFolder, Path.GetFileName(pack.Key)), pack.Key, true, false, true);
                        var fullPack = new FullPackage()
                        {
                            FullPackageFileName = Path.GetFileName(pack.Key),
                            SubjectCode = pack.Value.SubjectCode,
                            ExamDate = pack.Value.ExamDate,
                            RegionCode = pack.Value.RegionCode,
                            DataMd5Hash = pack.Value.Md5Hash,
                            FileMd5Hash = result.Md5Hash,
                            PackageCount = pack.Value.PackageCount
                        };
                        ei.FullPackage = fullPack;
                        // Clearing IsPassport means the act must be saved again after a package
                        // change; RefreshStatePassport then shows that state.
                        ei.IsPassport = false;
                        Events.SaveAuditoriumInfo(ei);
                        AutofacBuilder.Get<IApplicationMessage>().OnChangePackage();
                        AutofacBuilder.Get<Evvetia.Common.Infrastructure.ILogger>().Info($"Загружен полный пакет: полный путь пакета - {pack.Key}; метаданные пакета: {fullPack}");
                        View.SwitchFullPackageToState(Enum.ImageType.Good, $"Интернет-пакет загружен: {Path.GetFileName(pack.Key)}");
                        View.RefreshStatePassport();
                    }
                    catch (SaveFileException e)
                    {
                        // For a SaveFileException the view shows the file name followed by the
                        // message; any other exception shows only its message.
                        View.SwitchFullPackageToState(Enum.ImageType.Bad, $"Интернет-пакет не загружен: {Path.GetFileName(pack.Key)}. {e.Message}");
                    }
                    catch (Exception e)
                    {
                        View.SwitchFullPackageToState(Enum.ImageType.Bad, e.Message);
                    }
                }).ContinueWith(task =>
                {
                    isComlete = true;
                    waiting.DoInvoke(() => { waiting.Close(); });
                }, TaskScheduler.FromCurrentSynchronizationContext());
                // The flag guards against opening the waiting form after the worker already
                // finished; the continuation runs on this thread, so it cannot come in between.
                if(!isComlete)
                    waiting.Run(CurrentView, "Идет загрузка интернет-пакета...");
            }
            else
            {
                // When the selector is cancelled, the package state is redrawn from what is on
                // disk.
                RefreshFullPackageState();
            }
        }

        /// <summary>
        /// Yields one of three states: Warning when there is no package record or its file is
        /// missing, Bad when the file fails CheckFullPackage, and Good with the recorded file name.
        /// DisplayStep calls it on a background task.
        /// </summary>
        private void RefreshFullPackageState()
        {
            var exam = Events.GetAuditoriumInfo();

            //Проверка на наличие файла
            var path = _fullPackageManager.GetFullPackage(exam);
            if (exam.FullPackage != null && File.Exists(path))
            {
                if (!_fullPackageManager.CheckFullPackage(path))
                {
                    View.SwitchFullPackageToState(Enum.ImageType.Bad, $"Интернет-пакет не загружен: {Path.GetFileName(path)}. Файл интернет-пакета поврежден.");
                    return;
                }
                View.SwitchFullPackageToState(Enum.ImageType.Good, $"Интернет-пакет загружен: {exam.FullPackage.FullPackageFileName}");
            }
            else
            {
                View.SwitchFullPackageToState(Enum.ImageType.Warning, "Необходимо загрузить полученный интернет-пакет");
            }
        }

        private void ViewOnAudioDeviceSetup()
        {
            var all = AutofacBuilder.Get<IExamRecorderImpl>().GetDevices();
            var result = DialogDevice(AutofacBuilder.Get<IExamRecorderImpl>().GetDevices());
            var examInfo = Events.GetAuditoriumInfo();
            // Continues when the dialog returned a device name or the saved device is still
            // connected. Otherwise it clears the saved device and setup flag and disables
            // recording.
            if (!string.IsNullOrEmpty(result) || all.Any(d => d == examInfo.AudioDeviceRecorder))
            {
                // A null result while devices are present keeps the saved device. For example, if
                // "Mic A" is saved, still listed, and the dialog yields null, the result becomes
                // "Mic A" and no reset happens.
                if (result == null && all.Count > 0)
                {
                    result = examInfo.AudioDeviceRecorder;
                }
                View.SetCmdRecord(true);
                // Switching devices invalidates the earlier test. The stored test recording is
                // removed, marked incomplete and reset in the view, so a new test is needed with
                // the new microphone.
                if (result != examInfo.AudioDeviceRecorder)
                {
                    AutofacBuilder.Get<IExamRecorderImpl>().RemoveTestExam();
                    Events.TestRecordComplete(false);
                    View.ResetRecord();
                }
                examInfo.AudioDeviceRecorder = string.IsNullOrEmpty(result) ? examInfo.AudioDeviceRecorder : result;
                examInfo.AudioDeviceSetup = true;
                Logger.Info($"Микрофон - {examInfo.AudioDeviceRecorder}");
                Events.SaveAuditoriumInfo(examInfo);
                View.SetAudioDevice(examInfo.AudioDeviceSetup, examInfo.AudioDeviceRecorder);
                TaskPool.WorkItem(() => Datasource.SaveJournal(ActionEnum.AuditoriaEnvSetDevice.Set("Изменен используемый аудио-драйвер " + examInfo.AudioDeviceDriver + " и аудио-устройство " + examInfo.AudioDeviceRecorder)));
            }
            else
            {
                examInfo.AudioDeviceRecorder = string.Empty;
                examInfo.AudioDeviceSetup = false;
                Events.SaveAuditoriumInfo(examInfo);
                View.SetAudioDevice(examInfo.AudioDeviceSetup, examInfo.AudioDeviceRecorder);
                View.SetCmdRecord(false);
                if (string.IsNullOrEmpty(Events.GetAuditoriumInfo().AudioDeviceRecorder))
                {
                    Logger.Info($"Микрофон - {"Не выбрано"}");
                }
            }
            View.SetStepCompleted(View.ValidateForm(false));
        }

        private void View_OnShowDemo()
        {
            ToStep(WizardPresenterStepEnum.EvvetiaDisc);
        }

        private void View_CheckRecord()
        {
            ToStep(WizardPresenterStepEnum.RecordState);
        }

        private string DialogDevice(IEnumerable<string> iterator)
        {
            // The device dialog is owned by AppManager.Instance.Owner, and its selection is read
            // with GetDevice after it closes.
            var form = new DeviceForm(iterator);
            form.ShowDialog(AppManager.Instance.Owner);
            return form.GetDevice();
        }

        public override void DisplayStep()
        {
            // The base display runs first; the ticker flag is then cleared and every indicator is
            // refreshed from the stored record.
            base.DisplayStep();
            _stopTimer = false;
            View.SetCdRomEnable(Events.IsCd());
            View.SetStepCompleted(View.ValidateForm(false));
            View.RefreshAllStates();
            View.SetActivationCode(Events.GetAuditoriumInfo().ActivationCode);
            
            // Обновление статуса выбора микрофона
            var all = AutofacBuilder.Get<IExamRecorderImpl>().GetDevices();
            var exam = Events.GetAuditoriumInfo();
            // All is also true when no devices are attached or no device was saved. A microphone
            // unplugged since the last visit therefore clears the choice, the setup flag and
            // HasTestRecord, so both a new choice and a new test are required.
            var s = all.All(r => r != exam.AudioDeviceRecorder);
            // Если ранее выбранный микрофон не найден, следует сбросить признак его выбора
            if (s)
            {
                exam.AudioDeviceRecorder = string.Empty;
                exam.AudioDeviceSetup = false;
                exam.HasTestRecord = false;
                View.SetCmdRecord(false);
                Events.SaveAuditoriumInfo(exam);
            }
            View.SetAudioDevice(exam.AudioDeviceSetup, exam.AudioDeviceRecorder);
            
            RefreshRecordCheck();
            RefreshEvvetiaShowCheck();
            RefreshSystemDateState();
            // A reading placeholder is shown first; the package check reads the file on a task and
            // replaces the placeholder when it finishes.
            View.SwitchFullPackageToState(Wizard.Enum.ImageType.Find, "Чтение интернет-пакета...");
            Task.Run(() => { RefreshFullPackageState(); });
            View.CspChecked = Events.CspContainerSelected != null;
            View.RefreshTokenState();
            RefreshCertPackageState();
            // Package loading is enabled only when Events.IsInternet() is true.
            View.SetFullPackageEnable(Events.IsInternet());
        }

        /// <summary>
        /// Stops the ticker. Going back is allowed only when a record exists and
        /// ExistStartEvvetiaInfo is false, meaning the answer-recording station has not started;
        /// otherwise a warning is shown and false is returned.
        /// </summary>
        public override bool TryToBack()
        {
            _stopTimer = true;
            var exam = Events.GetAuditoriumInfo();
            var result = exam != null && !exam.ExistStartEvvetiaInfo;
            if (!result)
            {
                MessageBox.Show(CurrentView, "Невозможно перейти на данную страницу, так как экзамен на станции записи ответов уже начался.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return result;
        }

        public override bool TryToNext()
        {
            // Forward navigation validates with true. Only when that passes does it stop the
            // ticker and copy the loaded container into Events.
            var result = View.ValidateForm(true);
            if (result)
            {
                _stopTimer = true;
                if (_cryptoService.IsContainerLoaded)
                {
                    Events.CspContainerSelected = _mapper.Map<SelectedCspContainer>(_cryptoService.GetContainer);
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Loops until _stopTimer is set, calling View.RunTicker and then waiting on _waitHandler
        /// for at most one second, so a Set from the exit handler ends the wait early.
        /// </summary>
        public void RunTicker()
        {
            while (!_stopTimer)
            {
                try
                {
                    View.RunTicker();
                    _waitHandler.WaitEvent(TimeSpan.FromSeconds(1));
                }
                catch (InvalidAsynchronousStateException ex)
                {
                    _logger.Info(ex.Message);
                    break;
                }
            }
        }

        private void RefreshRecordCheck()
        {
            View.RefreshRecordCheck(Events.GetAuditoriumInfo().HasTestRecord);
        }

        private void RefreshEvvetiaShowCheck()
        {
            View.RefreshEvvetiaShowCheck(Events.GetAuditoriumInfo().TestEvvetiaShow);
        }

        private void RefreshCdRomState()
        {
            // Drive enumeration runs on the pool; the drive list and the revalidation are both
            // pushed to the view from that worker.
            TaskPool.WorkItem(() =>
            {
                var cds = CdRomService.GetCdRomes();
                View.RefreshCdRomState(cds);
                View.SetStepCompleted(View.ValidateForm(false));
            });
        }

        private void CopyEvvetiaArchive(DateTime examDate, Datasource.Data.Subject exam, int? regionCode)
        {
            var path = string.Empty;

            var foldeDialog = new FolderBrowserDialog
            {
                Description = "Выберите папку с архивами КИМ",
                ShowNewFolderButton = false,
                RootFolder = Environment.SpecialFolder.MyComputer
            };
            if (foldeDialog.ShowDialog() == DialogResult.OK)
            {
                path = foldeDialog.SelectedPath;

                // The folder dialog runs on the calling thread; the search and copy then run on a
                // task that reports back through OnEvvetiaCopyCompleted.
                Task.Factory.StartNew(() =>
                {
                    // Builds the file mask. Region 7 with subject code 2 gives "07_2_" followed by
                    // the eight-digit exam date and ".zip"; with no region the prefix is "*",
                    // which matches archives for any region.
                    var fileMask = $"{(regionCode.HasValue ? $"{regionCode:00}" : "*")}_{exam.SubjectCode}_{examDate:yyyyMMdd}.zip";
                    var allFiles = Directory.GetFiles(path, fileMask, SearchOption.TopDirectoryOnly);

                    if (allFiles.Any())
                    {

                        // The target folder under the roaming application data directory is
                        // created on demand. Files with the same name are overwritten.
                        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvvetiaSource");

                        if (!Directory.Exists(folder))
                            Directory.CreateDirectory(folder);

                        var loadedEvvetia = new List<string>();
                        foreach (var file in allFiles)
                        {
                            var evvetiaFile = Path.GetFileName(file);
                            File.Copy(file, Path.Combine(folder, evvetiaFile), true);
                            loadedEvvetia.Add(evvetiaFile);
                        }

                        // LoadedEvvetia is replaced by the names copied in this run, not merged
                        // with earlier ones. When nothing matches, it is set to null, which also
                        // clears any earlier list.
                        var exam1 = Events.GetAuditoriumInfo();
                        exam1.LoadedEvvetia = loadedEvvetia;
                        Events.SaveAuditoriumInfo(exam1);

                        View.OnEvvetiaCopyCompleted($"Загрузка КИМ {string.Join(", ", loadedEvvetia)} завершена", true);
                    }
                    else
                    {
                        var exam1 = Events.GetAuditoriumInfo();
                        exam1.LoadedEvvetia = null;
                        Events.SaveAuditoriumInfo(exam1);
                        var msg = $"Не удалось найти КИМ для: регион - {(regionCode.HasValue ? regionCode.ToString() : "Все")}, предмет - {exam.SubjectName}, дата - {examDate:dd.MM.yyyy} в директории {path}.";
                        View.OnEvvetiaCopyCompleted(msg, false);
                    }
                    View.SetStepCompleted(View.ValidateForm(false));
                });
            }
            else
            {
                // Cancelling the folder dialog reports a null message with a false result.
                View.OnEvvetiaCopyCompleted(null, false);
            }
        }

        private void ViewOnOnCheckCdRom()
        {
        }

        private async void ViewOnOnTestCrypto()
        {
            try
            {
                CheckTokenState result;
                if (Events.CspContainerSelected != null)
                {
                    // The stored selection is loaded into the crypto service before the login
                    // dialog opens, so the dialog starts from that container.
                    _cryptoService.LoadContainer(_mapper.Map<ICspProvider>(Events.CspContainerSelected));                    
                }
                // If the dialog never assigns a state, InitilizationError takes the generic
                // failure branch, which journals a failure and clears the selection.
                result = CheckTokenState.InitilizationError;
                AppManager.Instance.Invoke(
                    () => { result = _logInFormService.ShowDialog(false, CurrentView.Handle).State; });

                _cryptoService_TryInitializeTokenContext(result);
            }
            catch (Exception exc)
            {
                // An exception is only logged and leaves the stored selection unchanged;
                // RefreshTokenState still runs afterwards.
                Logger.LoggerState(exc);
            }

            View.RefreshTokenState();
        }

        private void ViewOnStoreActivationCode(string path)
        {
            // Writes the current activation code to the chosen path through the activation-code
            // service.
            AutofacBuilder.Get<IActivationCodeImpl>().StoreActivationCode(path);
        }

        private void ViewOnGenerateActivationCode()
        {
            // The new code is shown, persisted in the record and journaled on the pool, in that
            // order.
            var code = AutofacBuilder.Get<IActivationCodeImpl>().GenerateActivationCode();
            var exam = Events.GetAuditoriumInfo();
            exam.ActivationCode = code;
            View.SetActivationCode(code);
            Events.SaveAuditoriumInfo(exam);
            TaskPool.WorkItem(() => Datasource.SaveJournal(ActionEnum.AuditoriaEnvSetDevice.Set("Изменен код активации экзамена " + code)));
        }

        public string GenerateCodeExam()
        {
            var exam = Events.GetAuditoriumInfo();
            // A null record yields an empty string.
            if (exam.Null()) return string.Empty;
            byte[] audNumber = BitConverter.GetBytes(exam.AuditoriumInfo.AuditoriumCode);
            var sb = new StringBuilder();
            foreach (var a in audNumber)
            {
                var temp = Convert.ToInt64(a);
                // Each byte of the auditorium code becomes (byte + byte count) raised to the byte
                // count, times the major application version. For example, if the code is a
                // four-byte int, a byte of 1 gives (1+4)^4 = 625, so 625 times the major version
                // is appended.
                temp = Convert.ToInt64(Math.Pow(temp + audNumber.Length, audNumber.Length)) * _appEnvironment.ApplicationVersion.Major;
                sb.Append(temp);
            }
            // Only the first four characters of the joined digits are returned.
            return sb.ToString().Substring(0, 4);
        }

        private void RefreshCertPackageState()
        {
            // Looks up the certificate package for the auditorium's region and passes it to the
            // view. This runs from DisplayStep and on every package-changed event.
            var region = Events.GetAuditoriumInfo().AuditoriumInfo.RegionCode;
            var certPackage = _certificatePackageService.GetCertPackage(region);
            View.RefreshCertPackageState(certPackage);
        }
    }
}
