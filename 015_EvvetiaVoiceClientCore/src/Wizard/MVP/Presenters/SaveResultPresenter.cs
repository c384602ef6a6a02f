/*
 * Runs the wizard step that copies a finished exam's answer recordings to a removable drive. When
 * the step is shown, InitData removes any reserve package, loads the exam if the record folder
 * holds its header file, and builds one export row per person, joined with the stored registration
 * number and exported flag. The view's save event runs ViewOnSaveToDrive. It checks free space and
 * offers to delete earlier exports. Then, inside a progress form, it calls ExportRecords, marks
 * rows exported, exports and backs up the journal outside Omega, removes the used package and
 * ejects the drive. The Exam property set by InitData is the shared state: while it is null,
 * saving only reports that there is no data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Core.Extensions;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.Voice.Client.Core.Resources;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Services.ExportJournals;
using Evvetia.Voice.Client.Core.Utils;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using VoiceApi;
using Events = Evvetia.Voice.Client.Core.Core.Loggers.Events;
using IRecord = VoiceApi.IRecord;
using Resources = Evvetia.Voice.Client.Core.Properties.Resources;
using Evvetia.Common.WMI;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    /// <summary>
    /// Презентер формы "Сохранение ответов"
    /// </summary>
    public class SaveResultPresenter : WizardPresenterBase<ISaveResultView>
    {
        private readonly IExportService _exportService;
        private readonly IExamRecorderImpl _examRecorderImpl;
        private readonly ILogger _logger;
        private readonly IWmiService _wmiService;
        /// <summary>
        /// Used only after a successful save, to remove the exam's package once records, flags and
        /// journal are handled.
        /// </summary>
        private readonly Common.IFullPackageManager _fullPackageManager;
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly IExportJournalService _exportJournalService;
        /// <summary>
        /// Supplies the confirmation text shown before leaving the step through View_OnExport.
        /// </summary>
        private readonly IApplicationText _appText;

        public SaveResultPresenter(
            IExportService exportService,
            IVoiceDatasourceService datasource,
            IExamRecorderImpl examRecorderImpl,
            ILogger logger,
            IWmiService wmiService,
            Common.IFullPackageManager fullPackageManager,
            IEnvironmentSpecialFolder environmentSpecialFolder,
            IVersionConfiguration versionConfiguration,
            IExportJournalService exportJournalService,
            IApplicationText appText,
            ISaveResultView form)
            : base(datasource, logger, form, WizardType.Organizator)
        {
            _exportService = exportService;
            _examRecorderImpl = examRecorderImpl;
            _logger = logger;
            _wmiService = wmiService;
            _fullPackageManager = fullPackageManager;
            _environmentSpecialFolder = environmentSpecialFolder;
            _versionConfiguration = versionConfiguration;
            _exportJournalService = exportJournalService;
            _appText = appText;

            // The same CSP flag later decides whether the journal is also exported to the drive
            // root.
            View.SetUseCsp(_versionConfiguration.IsUseCsp);
            // Both handlers are attached once, here. The save event delivers the chosen drive, the
            // rows shown in the view and the decode choice.
            View.OnSaveToDrive += ViewOnSaveToDrive;
            View.OnExport += View_OnExport;
        }

        public override string StepName { get { return "Сохранение ответов"; } }
        public override string Title { get { return "Сохранение ответов"; } }

        public override string Description
        {
            get { return "Подключите флеш-накопитель и выполните сохранение ответов участников экзамена"; }
        }

        public override bool FinishPrintIsVisible { get { return false; } }

        public override bool WizardButtonsIsVisible { get { return false; } }

        /// <summary>
        /// The step never reports itself complete. Leaving it goes through View_OnExport, which
        /// calls ToNextStep after confirmation.
        /// </summary>
        public override bool IsStepCompleted { get { return false; } }

        protected IExam Exam { get; set; }

        /// <summary>
        /// Отображение информации по проведенному экзамену
        /// </summary>
        public override void DisplayStep()
        {
            // InitData loads the exam through _examRecorderImpl before the recorder is disposed on
            // the next line.
            InitData();

            _examRecorderImpl.Dispose();
            base.DisplayStep();
            // Omega configurations get their own info text, in line with the Omega branches in the
            // save handler that skip the journal.
            string infoStr = _versionConfiguration.IsOmega() 
                ? Properties.Resources.SaveResultView_InfoOmega
                : Properties.Resources.SaveResultView_Info;

            View.SetInfoText(infoStr);
        }

        #region Private

        /// <summary>
        /// Инициализация данных на представлении
        /// </summary>
        private void InitData()
        {
            // If the header file is missing this list stays empty, and the view is still
            // initialised with no rows.
            List<EvvetiaExportItem> data = new List<EvvetiaExportItem>();

            ExamInfo audInfo = Events.GetAuditoriumInfo();
            ReservePackage reservePackage = audInfo.GetReservePackage();
            // The reserve package is removed from local storage at once. The journal entry is
            // written asynchronously, so InitData does not wait for it.
            if (reservePackage != null)
            {
                Events.RemovePackage(reservePackage);
                EnvironmentService.AsyncRun(() =>
                    Datasource.SaveJournal(ActionEnum.RemovePackage.Set(reservePackage)));

                _logger.Info("Пакет {0} был удалён.", reservePackage);
            }

            // A WaveCode of 90 or more puts the view in decode mode, e.g. 90 gives true and 89
            // gives false. The view's choice comes back as isDecode in the save handler.
            View.DecodeRecords(audInfo.WaveCode >= 90);

            string folder = audInfo.GetExamFolderName(_environmentSpecialFolder.RecordPath);

            // The header file marks a recorded exam. Without it, Exam keeps whatever value it had
            // before, which is null on the first display.
            if (System.IO.File.Exists(Path.Combine(folder, "header.xd")))
            {
                Exam = _examRecorderImpl.LoadExam(folder, false);

                IEnumerable<string> evvetiaOnExam = Exam.Select(x => x.Evvetia);
                // Stored info is keyed by EVVETIA number. ToDictionary throws if the store returns
                // two records with the same number.
                var savedEvvetia = Events.GetEvvetiaInfo(x => evvetiaOnExam.Contains(x.EvvetiaNumber))
                    .ToDictionary(x => x.EvvetiaNumber, y => new { y.RegistrationNumber, y.IsExported });

                for (int i = 0; i < Exam.Count; i++)
                {
                    IPerson person = Exam[i];
                    // The entry under key 0 is left out of TotalTime, and one is subtracted for
                    // the count. E.g. entries under keys 0, 1 and 2, where 1 and 2 last 30 and 45
                    // seconds, give RecordCount 2 and TotalTime 75; StartTime comes from
                    // person[0].
                    EvvetiaExportItem item = new EvvetiaExportItem
                    {
                        RegistrationNumber = null,
                        EvvetiaNumber = person.Evvetia,
                        RecordCount = person.Count - 1,
                        StartTime = person[0].StartTime.ToString("dd.MM.yyyy HH:mm:ss"),
                        TotalTime = person.Where(r => r.Key != 0).Sum(r => r.Value.Duration.TotalSeconds)
                    };

                    // Rows without stored info keep a null RegistrationNumber and the default
                    // IsSaved.
                    if (savedEvvetia.ContainsKey(item.EvvetiaNumber))
                    {
                        item.RegistrationNumber = savedEvvetia[item.EvvetiaNumber].RegistrationNumber;
                        item.IsSaved = savedEvvetia[item.EvvetiaNumber].IsExported;
                    }

                    data.Add(item);
                }
            }

            // Marshalled to the UI thread, because InitData is also called from the save handler's
            // asynchronous callback.
            CurrentView.DoInvoke(() => View.InitData(data));
        }

        /// <summary>
        /// Сохранение на носитель
        /// </summary>
        private void ViewOnSaveToDrive(DriveInfo drive, List<EvvetiaExportItem> data, bool isDecode)
        {
            bool isError = false;

            // Required space is the total size of the top-level files in the record folder,
            // doubled when decoding. E.g. files of 10 MB and 5 MB need 15 MB, or 30 MB with
            // decoding.
            if (!EnvironmentService.IsAvailableOnDrive(drive, Directory.GetFiles(Events.GetAuditoriumInfo().GetExamFolderName(_environmentSpecialFolder.RecordPath)).Sum(file => (isDecode ? new FileInfo(file).Length * 2 : new FileInfo(file).Length))))
            {
                MessageBox.Show(CurrentView.ParentForm, "Недостаточно свободного места для сохранения результатов!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Exam is null when no header file was found, which leads to the "no data" message at
            // the end.
            if (Exam != null)
            {
                ExamInfo exam = Events.GetAuditoriumInfo();

                List<ExportItem> oldFiles = new List<ExportItem>();
                string exportFolder = _exportService.GetExportFolderFullPath(drive, exam.AuditoriumInfo.RegionCode,
                    exam.AuditoriumInfo.StationCode, exam.ExamDateDate);

                // In Omega the whole existing export folder counts as one old item and is later
                // deleted recursively. Otherwise only the files matched by FileParser for this
                // region, station and date are collected.
                if (_versionConfiguration.IsOmega() && Directory.Exists(exportFolder))
                {
                    oldFiles.Add(new ExportItem
                    {
                        FullFileName = exportFolder,
                        IsDirectory = true
                    });
                }
                else
                {
                    oldFiles.AddRange(FileParser.GetKbnkFiles(exportFolder, exam.ExamDateDate,
                        exam.AuditoriumInfo.RegionCode,
                        exam.AuditoriumInfo.StationCode));
                    oldFiles.AddRange(FileParser.GetBlank(exportFolder, exam.ExamDateDate, exam.AuditoriumInfo.RegionCode,
                        exam.AuditoriumInfo.StationCode));
                }

                if (oldFiles.Any())
                {
                    // Declining keeps the old files and cancels the save before any progress
                    // subscription or export starts.
                    if (MessageBox.Show(Strings.SaveResultPresenter_RemoveOldBlanksConfirmation, "Сохранение ответов",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
                    DelOlderFiles(oldFiles);
                }

                // Progress events reach the form through _exam_ExportProgress, which runs on the
                // UI thread.
                Exam.ExportProgress += _exam_ExportProgress;
                _exportProgressForm = new ExportProgressForm();
                // All export work runs in this asynchronous callback. The captured local isError
                // is shared between its steps and the final UI block.
                _exportProgressForm.Show(CurrentView.ParentForm, async () =>
                {
                    try
                    {
                        // ExportRecords returns true on failure. It handles its own expected
                        // exceptions and shows their messages, so only its flag reaches here for
                        // those cases.
                        AppManager.Instance.Invoke(() =>
                        {
                            if (ExportRecords(drive, isDecode))
                                isError = true;
                        });

                        // The export time and IsExported flags are written only when ExportRecords
                        // reported no error; otherwise the package stays for another attempt.
                        if (isError)
                        {
                            // This early return also skips InitData and the drive eject below; the
                            // progress form is closed by CloseExport.
                            CurrentView.DoInvoke(CloseExport);
                            return;
                        }

                        // The export time is persisted on the auditorium info before the EVVETIA
                        // flags are updated.
                        exam.DateTimeExportRecords = DateTime.Now;
                        Events.SaveAuditoriumInfo(exam);

                        // Only EVVETIA numbers present both in the view data and in the stored EVVETIA
                        // info are marked as exported; items without a stored record keep their
                        // IsSaved value.
                        var savedEvvetia = Events.GetEvvetiaInfo(evvetia => data.Select(z => z.EvvetiaNumber).Contains(evvetia.EvvetiaNumber))
                            .ToDictionary(x => x.EvvetiaNumber, y => y);

                        // Rows are updated in place, so the list the view passed in reflects the
                        // new IsSaved values.
                        foreach (var item in data)
                        {
                            if (savedEvvetia.ContainsKey(item.EvvetiaNumber))
                            {
                                savedEvvetia[item.EvvetiaNumber].IsExported = true;
                                item.IsSaved = true;

                                Events.SaveEvvetiaInfo(savedEvvetia[item.EvvetiaNumber]);
                            }
                        }

                        if (!_versionConfiguration.IsOmega())
                        {
                            // The journal folder is a "journals" subfolder next to the log file,
                            // from GetPath.
                            string journalPath = GetPath();
                            // Region and Subject are zero-padded to two digits. E.g. Region 5, Ppe
                            // 123, Auditory 10, Place 2 and Subject 7 give
                            // VoiceJournal_0512310207_ followed by Date.
                            string journalName =
                                $"VoiceJournal_{Exam.Region:00}{Exam.Ppe}{Exam.Auditory}{Exam.Place}{Exam.Subject:00}_{Exam.Date}";

                            try
                            {
                                // With CSP enabled the journal for every EVVETIA of this exam, matched
                                // by ExamGlobalId, is exported to the drive root before the local
                                // backup.
                                if (_versionConfiguration.IsUseCsp)
                                {
                                    var kims = Events.GetEvvetiaInfo(evvetia => evvetia.ExamInfo.ExamGlobalId == exam.ExamGlobalId);
                                    await _exportJournalService.Export(Exam, exam, kims, drive.RootDirectory.FullName);
                                }

                                // The folder is created on first use, so the backup never targets
                                // a missing directory.
                                if (!Directory.Exists(journalPath)) journalPath = Directory.CreateDirectory(journalPath).FullName;

                                // The backup reports through OnDatabaseBackupComplete, which shows
                                // an error only when it receives a null file path.
                                Events.BackupDatabase(Path.Combine(journalPath, journalName + ".dat"),
                                    OnDatabaseBackupComplete);
                            }
                            catch (IOException ex)
                            {
                                // Only IOException is handled here. Any other failure in the
                                // journal step reaches the outer catch-all, which closes the form
                                // without a message.
                                isError = true;

                                // The nested DoInvoke queues the message after the progress form
                                // has been closed and disposed.
                                CurrentView.DoInvoke(() =>
                                {
                                    CloseExport();
                                    CurrentView.DoInvoke(() =>
                                    {
                                        MessageBox.Show(CurrentView.ParentForm,
                                            "Ошибка сохранения журнала!\n" + ex.Message, "Внимание",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    });
                                });

                                Logger.LoggerState(this, "ViewOnSaveToDrive", false, ex.Message + "\n" + ex.StackTrace);
                                // Returning here skips package removal, Flush, InitData and the
                                // eject, so the package stays available.
                                return;
                            }
                        }

                        // The used package is removed only after records, EVVETIA flags and the
                        // journal have been handled, so a failure earlier keeps it available for
                        // another attempt.
                        _fullPackageManager.RemovePackage(exam, false);

                        // Flush persists the auditorium, EVVETIA and package changes made above.
                        Events.Flush();
                    }
                    catch (InsufficientDiskSpaceException ex)
                    {
                        // This branch, like the general one below, falls through to InitData and
                        // the final UI block, where isError suppresses the eject.
                        isError = true;

                        CurrentView.DoInvoke(() =>
                        {
                            CloseExport();
                            CurrentView.DoInvoke(() =>
                            {
                                MessageBox.Show(CurrentView.ParentForm, "Недостаточно свободного места для сохранения результатов!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        });

                        Logger.LoggerState(this, "ViewOnSaveToDrive", false, ex.Message + "\n" + ex.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        isError = true;

                        CurrentView.DoInvoke(CloseExport);

                        Logger.LoggerState(this, "ViewOnSaveToDrive", false, ex.Message + "\n" + ex.StackTrace);
                    }

                    // Rows are reloaded after both success and caught exceptions, so the view
                    // shows the stored exported flags.
                    InitData();

                    CurrentView.DoInvoke(() =>
                    {
                        CloseExport();
                        // The eject is attempted only when no error was recorded. A false result
                        // from EjectDevice gives a warning with manual eject instructions, and
                        // exceptions from it are only logged.
                        if (!isError)
                            try
                            {

                                if (_wmiService.EjectDevice(drive.Name))
                                {
                                    var resultText = new System.Text.StringBuilder();
                                    resultText.Append(_versionConfiguration.IsOmega()
                                        ? "Ответы участников экзамена успешно сохранены. "
                                        : "Ответы участников экзамена и протокол работы станции записи успешно сохранены. ");
                                    resultText.Append("Выполнено безопасное извлечение флеш-накопителя. ");
                                    resultText.Append("При необходимости формирования сопроводительного бланка ");
                                    // Outside Omega, the accompanying form mentioned is the
                                    // protocol's, matching the journal that only those
                                    // configurations save.
                                    if (!_versionConfiguration.IsOmega()) resultText.Append("протокола ");
                                    resultText.Append("подключите флеш-накопитель повторно.");

                                    MessageBox.Show(CurrentView.ParentForm, resultText.ToString(),
                                        "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    var resultText = new System.Text.StringBuilder();
                                    resultText.Append(_versionConfiguration.IsOmega()
                                        ? "Ответы участников экзамена успешно сохранены. "
                                        : "Ответы участников экзамена и протокол работы станции записи успешно сохранены. ");
                                    resultText.Append("Не удалось выполнить программное извлечение флеш-накопителя. ");
                                    resultText.Append(
                                        "Завершите выполнение всех программ и закройте все окна, которые могут использовать это устройство, а затем выполните безопасное извлечение устройства средствами Windows.");

                                    MessageBox.Show(CurrentView, resultText.ToString(), "Внимание",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, true);
                            }
                    });
                });
            }
            else
                MessageBox.Show(CurrentView.ParentForm, "Нет данных для сохранения!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Сохранение записей ответов на носитель
        /// </summary>
        private bool ExportRecords(DriveInfo drive, bool isDecode)
        {
            // Returns true on failure, false once Exam.Export and the optional decode have
            // finished.
            bool isError = false;

            // The loop repeats only when a FormatException occurs and the user chooses to retry;
            // every other path breaks.
            while (true)
            {
                // The answer folder is resolved before each attempt, so the FormatException
                // handler can delete what that attempt wrote.
                var container = FileParser.GetAnswerFolder(Exam, drive);

                try
                {
                    _logger.Info("Время начало вычислений хеш данных - " + DateTime.Now.ToShortTimeString());
                    _logger.Info($"Время окночания вычислений хеш данных - {DateTime.Now.ToShortTimeString()}");
                    _logger.Info($"Время начало экспорта - {DateTime.Now.ToShortTimeString()}");

                    // Decoding runs only after a successful export, reading from the local record
                    // path.
                    Exam.Export(drive);
                    if (isDecode)
                        DecodeRecord.Decode(drive, _environmentSpecialFolder.RecordPath);

                    _logger.Info("Время окночания экспорта - " + DateTime.Now.ToShortTimeString());

                    // Closing here ends the progress form on success. Later CloseExport calls find
                    // the field null and do nothing.
                    CloseExport();

                    break;
                }
                catch (DuplicateExportException ex)
                {
                    string message =
                        "На выбранном флеш-накопителе уже имеются аудиозаписи ответов участников со станции записи ответов из аудитории " +
                        Exam.Auditory + ", № компьютера " + Exam.Place + "." + Environment.NewLine +
                        "Для сохранения аудиозаписей ответов участников с данной станции используйте другой флеш-накопитель.";
                    // The duplicate is logged as an error of its own, wrapping the original
                    // exception, and no retry is offered.
                    _logger.LoggerState(new Exception($"Записи ответов из аудитории {Exam.Auditory}, № компьютера {Exam.Place} были сохранены ранее с другого компьютера.", ex));
                    isError = true;
                    MessageBox.Show(CurrentView, message, "Ошибка", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    break;
                }
                catch (FormatException)
                {
                    DialogResult result =
                        MessageBox.Show(CurrentView,
                            "Не удалось корректно записать информацию на переносной носитель " + drive.Name +
                            "\r\nВозможно носитель повреждён или отсутствует.\r\nПовторить запись на этот носитель?",
                            "Станция записи", MessageBoxButtons.YesNo);
                    // The partial answer folder is removed recursively whichever answer was given,
                    // so a retry starts from an empty container.
                    Directory.Delete(container, true);
                    // Declining a retry sets isError, so the caller does not treat the export
                    // as successful.
                    if (result == DialogResult.No)
                    {
                        isError = true;
                        break;
                    }
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    _logger.LoggerState(e);
                    isError = true;
                    MessageBox.Show(CurrentView, string.Format("Отказано в доступе к {0}", drive.RootDirectory.Name),
                        "Расположение не доступно", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    break;
                }
                catch (IOException ex)
                {
                    _logger.LoggerState(ex);
                    MessageBox.Show(CurrentView,
                        "Не удалось корректно записать информацию на переносной носитель " + drive.Name +
                        "\r\nВозможно носитель повреждён или отсутствует.", "Станция записи",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    isError = true;
                    break;
                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged without a message to the user; the caller
                    // then closes the progress form.
                    _logger.LoggerState(ex);
                    isError = true;
                    break;
                }
            }

            return isError;
        }

        /// <summary>
        /// Удаляет старые бланки и протоколы
        /// </summary>
        private void DelOlderFiles(List<ExportItem> oldFiles)
        {
            // ForEach stops at the first failing deletion, so later items stay. The error is
            // logged and the save carries on.
            try
            {
                oldFiles.ForEach(i =>
                {
                    if (i.IsDirectory)
                        Directory.Delete(i.FullFileName, true);
                    else
                        System.IO.File.Delete(i.FullFileName);
                });
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
            }
        }
        
        /// <summary>
        /// Backup callback. A null file means the backup failed, and an error is shown on the UI
        /// thread.
        /// </summary>
        private void OnDatabaseBackupComplete(string file)
        {
            if (file == null)
            {
                CurrentView.DoInvoke(() =>
                {
                    MessageBox.Show(CurrentView,
                        "В процессе сохранения журнала возникла ошибка.\n\rОписание ошибки в логе программы",
                        "Сохранение журнала", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                });
            }
        }

        /// <summary>
        /// The null check makes repeated calls harmless. DoEvents lets the closed form disappear
        /// before the next message box.
        /// </summary>
        private void CloseExport()
        {
            if (_exportProgressForm != null)
            {
                _exportProgressForm.Close();
                _exportProgressForm.Dispose();
                _exportProgressForm = null;
                Application.DoEvents(); 
            }
        }

        private string GetPath()
        {
            // The journal folder sits beside the log, e.g. a log file in folder X gives
            // X\journals.
            return Path.Combine(Path.GetDirectoryName(_logger.GetLogPath()), "journals");
        }
        #endregion

        /// <summary>
        /// Created by the save handler, closed by CloseExport and, at full progress, by the
        /// progress handler.
        /// </summary>
        private ExportProgressForm _exportProgressForm;

        private void _exam_ExportProgress(object sender, ExportProgressEventArgs e)
        {
            // Events are pushed to the UI thread. The null check ignores progress that arrives
            // after CloseExport.
            CurrentView.DoInvoke(() =>
            {
                if (_exportProgressForm != null)
                {
                    _exportProgressForm.Progress(e);

                    Application.DoEvents();

                    // The form closes itself when all bytes are written, but the field stays set
                    // so CloseExport still disposes it.
                    if (e.CurrentBytes == e.TotalBytes)
                    {
                        _exportProgressForm.Close();
                    }
                }
            });
        }

        private void View_OnExport()
        {
            // Moving on to export requires explicit confirmation; any answer other than Yes keeps
            // the wizard on this step.
            if(MessageBox.Show(_appText.GoToExportConfirmation, "Переход к экспорту", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            ToNextStep();
        }
    }
}
