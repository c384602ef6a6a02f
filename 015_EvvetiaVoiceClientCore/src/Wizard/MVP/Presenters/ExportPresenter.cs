/*
 * Runs the wizard step that checks a removable drive for saved station works and then exports the
 * participants' answer package to it. The constructor wires view events, export-service events and
 * volume-change notifications to this presenter. Checks and exports run through IExportService,
 * and their progress and completion events come back here and go through
 * AppManager.Instance.Invoke before any form is touched. DisplayStep has to run before a check or
 * an export, because it loads InfoExam and both pass it to the service.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.ExportEventArgs;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Events;
using CheckState = Evvetia.Voice.Client.Core.Core.Loggers.CheckState;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class ExportPresenter : WizardPresenterBase<IExportView>
    {
        private readonly ICertificatePackageService _certificatePackageService;
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly IExportService _exportService;
        /// <summary>
        /// The drive whose last check succeeded. It is null when there is no valid check result: it
        /// is set only by a successful CheckCompleted and cleared by a failed check or by any
        /// volume change on that drive.
        /// </summary>
        private DriveInfo _driverWithWorks;
        /// <summary>
        /// Created fresh for each export and closed by ExportCompleted, so it must be assigned
        /// before the service can raise that event.
        /// </summary>
        private WaitingForm _waitWindow;
        private string _description;
        /// <summary>
        /// Starts with an instance so the progress handler always has a target. ViewOnCheckWorks
        /// replaces it on every check, so progress updates go to the current check's form.
        /// </summary>
        IVerificationForm _verificationForm = new VerificationForm();

        public override string StepName => "Экспорт пакета";
        public override string Title => "Экспорт пакета с ответами участников";
        public override string Description => _description;
        public override bool FinishPrintIsVisible => false;
        public override bool WizardButtonsIsVisible => false;
        public override bool IsStepCompleted => false;


        /// <summary>
        /// Loaded in DisplayStep and null until that runs. Checks, exports and reports all receive
        /// this value.
        /// </summary>
        protected ExamInfo InfoExam;

        public ExportPresenter(
              IVoiceDatasourceService datasource
            , ILogger logger
            , IExportView form
            , ICertificatePackageService certificatePackageService
            , IApplicationText appText
            , IVersionConfiguration versionConfiguration
            , IWMIEvents wmiEvents
            , IExportService exportService)
            : base(datasource, logger, form, WizardType.Organizator)
        {
            // Changes in the certificate package update the view's package state through
            // CertificatePackageService_CertificatePackageChanged.
            CertificatePackageService.CertificatePackageChanged += CertificatePackageService_CertificatePackageChanged;
            _certificatePackageService = certificatePackageService;
            _versionConfiguration = versionConfiguration;
            _exportService = exportService;
            wmiEvents.OnVolumeChange += WmiEvents_OnVolumeChanged;
            View.OnCheckWorks += ViewOnCheckWorks;
            View.OnExport += Export;
            View.OnSaveErrors += OnSaveResult;
            View.OnBack += ToBackStep;
            _exportService.ExportCompleted += ExportCompleted;
            _description = appText.ExportViewDescription;

            // Both the maximum and the object count take TotalDirectories, and both the progress
            // value and the current-object label take CurrentDirecotory. For example, 12
            // directories with the 5th in progress gives a bar of 5 out of 12.
            _exportService.CheckProgressChanged += (s, e) => {
                AppManager.Instance.Invoke(new Action(() => {
                    _verificationForm.Max(e.TotalDirectories);
                    _verificationForm.CountObject(e.TotalDirectories);
                    _verificationForm.SetProgress(e.CurrentDirecotory);
                    _verificationForm.VerificationObject(e.CurrentDirecotory);
                }));
            };
            // On an error, the form is completed, old results are cleared and the drive is
            // forgotten on the UI thread, and only then is the exception text shown. On success,
            // the drive is remembered and the report is built together with InfoExam.
            _exportService.CheckCompleted += (s, e) => {
                if (e.CheckState == CheckState.Error)
                {

                    AppManager.Instance.Invoke(new Action(() => {
                        _verificationForm.OnCompleted();
                        View.ResetCheckResults();
                        _driverWithWorks = null;
                    }));

                    MessageBox.Show(e.Exception.Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    AppManager.Instance.Invoke(new Action(() => {
                        _verificationForm.OnCompleted();
                        _driverWithWorks = e.CheckingDisk;
                        View.Report(e.CheckingDisk, e.Result, InfoExam);
                    }));
                }
            };
        }

        /// <summary>
        /// Starts the export and shows a non-cancellable wait message; ExportCompleted later closes
        /// that window. If any of these steps throws, the error is shown and the token status,
        /// check results and skip flag are reset, as after a finished export.
        /// </summary>
        private void Export(DriveInfo drive)
        {
            _waitWindow = new WaitingForm(false);
            try
            {
                // sp runs on the UI thread and returns the handle of the parent form, or the
                // view's own handle when it has no parent. The service receives this as the owner
                // window.
                var owner = AppManager.Instance.InvokeResult<IntPtr>(sp);
                _exportService.Export(new ExportParams(InfoExam, drive, owner, ExportConfirmation));
                _waitWindow.Run(CurrentView, "Выполняется экспорт, подождите...", false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Экспорт пакета", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                View.ClearCheckTokenStatus();
                View.ResetCheckResults();
                View.ResetSkipCheckWorks();
            }
        }

        /// <summary>
        /// Passed to the export service as a callback. It shows the confirmation dialog on the UI
        /// thread and returns both the user's choice and the zip option. Result is true only when
        /// the dialog returns Yes.
        /// </summary>
        private ExportConfirmationResult ExportConfirmation(DateTime examDate, System.Collections.Generic.List<Dto.Station> works, bool hasOldPackagesOrBlanks)
        {
            var result = new ExportConfirmationResult();
            AppManager.Instance.Invoke(new Action(() =>
            {
                using (var dialog = new ExportConfirmationDlg(examDate, works, hasOldPackagesOrBlanks, _versionConfiguration.IsOmega()))
                {
                    result.Result = dialog.ShowDialog(CurrentView) == DialogResult.Yes;
                    result.ZipToArchive = dialog.ToZip;
                }
            }));
            return result;
        }

        /// <summary>
        /// Clears the previous report first, so stale results never sit beside a new check. The
        /// service call runs inside the verification form's StartProcess.
        /// </summary>
        private void ViewOnCheckWorks(DriveInfo drive)
        {
            View.ResetCheckResults();
            _verificationForm = new VerificationForm();
            _verificationForm.StartProcess(() => {
                _exportService.CheckWorks(InfoExam, drive);
            }, CurrentView);
        }

        /// <summary>
        /// In the Omega configuration the token panel is hidden and no certificate lookup is made.
        /// Otherwise the package for the auditorium's region code is looked up, and the view shows
        /// whether one exists.
        /// </summary>
        public override void DisplayStep()
        {
            base.DisplayStep();
            InfoExam = Events.GetAuditoriumInfo();
            if (_versionConfiguration.IsOmega())
            {
                View.SetTokenPanelVisible(false);
                return;
            }
            var certificatePackage = _certificatePackageService.GetCertPackage(InfoExam.AuditoriumInfo.RegionCode);

            View.SetTokenPanelVisible(true);
            View.SetCertPackageState(certificatePackage != null);
            View.ClearCheckTokenStatus();
        }

        /// <summary>
        /// Closes the wait window and ignores any failure while doing so, then reports one of three
        /// outcomes. After any outcome, the token status, check results and skip flag are reset, so
        /// the next export starts from a fresh check.
        /// </summary>
        private void ExportCompleted(object sender, ExportCompletedEventArgs e)
        {
            AppManager.Instance.Invoke(new Action(() => {
                try
                {
                    if (_waitWindow != null && !_waitWindow.IsDisposed)
                    {
                        _waitWindow?.Close();
                    }
                }
                catch
                {
                    // ignored
                }

                if (e.HasError)
                {
                    Logger.Error(e.Message, true);
                    MessageBox.Show(CurrentView, e.Message, "Экспорт ответов", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (e.Blanks?.Any() == true)
                {
                    const string question = "Экспорт пакета с ответами участников выполнен успешно.\nОткрыть сопроводительный бланк к пакету с ответами участников?";
                    var dialogResult = MessageBox.Show(CurrentView, question, "Экспорт завершен", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        OpenBlanks(e.Blanks.ToList());
                    }
                }
                else
                {
                    const string question = "Экспорт пакета с ответами участников выполнен успешно.";
                    MessageBox.Show(CurrentView, question, "Экспорт завершен", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                View.ClearCheckTokenStatus();
                View.ResetCheckResults();
                View.ResetSkipCheckWorks();
            }));
        }

        /// <summary>
        /// Each path is handed to Process.Start, which opens it with the program the shell
        /// associates with that file.
        /// </summary>
        private void OpenBlanks(System.Collections.Generic.List<string> blanks)
        {
            foreach (var blank in blanks)
            {
                System.Diagnostics.Process.Start(blank);
            }
        }

        private void WmiEvents_OnVolumeChanged(string drive, bool attached)
        {
            var dir = new DirectoryInfo(drive);
            // Compares the root names: for a drive E:, both the reported path and RootDirectory
            // give "E:\". Attaching or detaching that volume makes the check result invalid.
            if (_driverWithWorks != null && _driverWithWorks.RootDirectory.Name == dir.Name)
            {
                _driverWithWorks = null;
                AppManager.Instance.Invoke(new Action(() => {
                    View.ResetCheckResults();
                    View.ClearCheckTokenStatus();
                }));

            }

            // Every volume change is logged, whether or not it matches the checked drive.
            Logger.Info($"Диск {drive}  был {(attached ? "подключен" : "отключен")}.");
        }

        private void CertificatePackageService_CertificatePackageChanged(CertificatePackageChangedEventArgs obj)
        {
            View.SetCertPackageState(obj.IsLoaded);
        }

        /// <summary>
        /// Writes a plain-text list of stations to re-export. File.Create replaces any existing
        /// file. A denied location gets its own message; any other failure is only logged.
        /// </summary>
        private void OnSaveResult(System.Collections.Generic.IEnumerable<ExpotExamItem> item, string file)
        {
            try
            {
                using (var sw = new StreamWriter(File.Create(file)))
                {
                    sw.Write("Список станций для повторного экспорта" + Environment.NewLine);
                    sw.Write("[Аудитория]  [№ компьютера]    [    Дата    ]       [ Предмет ]" + Environment.NewLine);
                    // Null entries are skipped, and the rest are sorted by auditorium and then by
                    // place.
                    var data = from i in item where i != null orderby i.Auditorium, i.Place select i;
                    foreach (var examItem in data)
                    {
                        sw.Write("[   {0}  ]  [  {1} ]    [ {2} ]       [    {3}   ]", examItem.Auditorium, examItem.Place, examItem.Date, examItem.Subject);
                        sw.Write(Environment.NewLine);
                    }
                }

                MessageBox.Show("Отчет успешно сохранен!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Отказано в доступе к " + file, "Расположение не доступно", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }
        /// <summary>
        /// Called only through InvokeResult in Export, so Handle is read on the UI thread.
        /// </summary>
        private IntPtr sp()
        {
            var parent = CurrentView.ParentForm;
            return parent == null ? CurrentView.Handle : parent.Handle;
        }

    }
}
