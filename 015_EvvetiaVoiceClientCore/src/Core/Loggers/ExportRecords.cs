/*
 * Runs the exam recorder's integrity check of exported data on a drive or folder, and drives the
 * export of answer blanks and protocols through IExamRecorderImpl.ExamManager. BeginCheckDisk
 * subscribes to the manager's progress and finish events and collects result rows in a shared
 * list. It re-raises progress and completion to its own subscribers, and the finish handler
 * detaches both manager handlers. The print methods turn exceptions into VoiceApiExport codes and
 * log them.
 */
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource.Data;
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    public sealed class ExportRecords : IExportRecords
    {
        #region Events

        public event EventHandler<CheckStateEventArgs> OnCheckCompleted;

        public event EventHandler<CheckDiskProgressEventArgs> OnProgressChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Holds one row per clean directory or per reported error. Each row is a tuple of
        /// directory name, message and advice, with the bool set to true for error rows.
        /// </summary>
        private readonly List<KeyValuePair<Tuple<string, string, string>, bool>> _result;

        /// <summary>
        /// The drive passed to the last BeginCheckDisk, reported back in the completion arguments.
        /// </summary>
        private DriveInfo _checkingDisk;

        #endregion

        #region Field

        private readonly IExamRecorderImpl _exam;

        #endregion

        #region Property

        /// <summary>
        /// Exposes the live list rather than a copy, so listeners see it cleared by the next
        /// BeginCheckDisk or CheckFolder.
        /// </summary>
        public IEnumerable<KeyValuePair<Tuple<string, string, string>, bool>> Result => _result;

        #endregion

        #region Constructor

        public ExportRecords(IExamRecorderImpl exam)
        {
            _exam = exam;
            _result = new List<KeyValuePair<Tuple<string, string, string>, bool>>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Начать проверку целостности записанных данных на диске
        /// </summary>
        /// <param name="drive">Диск для проверки</param>
        public void BeginCheckDisk(DriveInfo drive)
        {
            // Clearing first keeps rows from an earlier run out of this one. The handlers are
            // attached before CheckDisk is called so that its progress and finish events reach
            // them.
            _result.Clear();

            _checkingDisk = drive;
            _exam.ExamManager.CheckDiskProgress += ExamManager_CheckDiskProgress;
            _exam.ExamManager.CheckDiskFinished += ExamManager_CheckDiskFinished;

            _exam.ExamManager.CheckDisk(drive);
        }

        public List<string> CheckFolder(string folderPath)
        {
            _result.Clear();
            // Results come back as the returned list; nothing is added to Result here.
            return _exam.ExamManager.CheckFolder(folderPath);
        }

        #endregion

        #region EventHandler

        private void ExamManager_CheckDiskFinished(object sender, CheckDiskFinishedEventArgs e)
        {
            // Отключаем подписку на события
            _exam.ExamManager.CheckDiskProgress -= ExamManager_CheckDiskProgress;
            // Detaching here pairs with the attach in BeginCheckDisk, so repeated checks do not
            // pile up duplicate handlers.
            _exam.ExamManager.CheckDiskFinished -= ExamManager_CheckDiskFinished;

            // Если была подписка на события
            if (OnCheckCompleted != null)
            {
                // A non-null e.Error becomes CheckState.Error carrying the exception. Otherwise
                // the state is Success, even if some progress rows were flagged as errors.
                var args = new CheckStateEventArgs();
                // Если состояние задачи говорит об успешном завершении
                // Значит проверка прошла без ошибок
                if (e.Error != null)
                {
                    args.CheckState = CheckState.Error;
                    args.Exception = e.Error;
                }
                else
                {
                    args.CheckState = CheckState.Success;
                }

                args.CheckingDisk = _checkingDisk;
                args.Result = Result;

                // Вызываем событие
                OnCheckCompleted(this, args);
            }
        }

        private void ExamManager_CheckDiskProgress(object sender, CheckDiskProgressEventArgs e)
        {
            // An error report adds one row per error with the flag set to true, while a clean
            // directory adds one success row with the flag set to false. DirectoryInfo.Name keeps
            // only the last path segment, so a path ending in \0042 gives "0042".
            if (e.HasErrors)
                foreach (var error in e.Errors)
                    _result.Add(new KeyValuePair<Tuple<string, string, string>, bool>(
                        new Tuple<string, string, string>(new DirectoryInfo(e.CurrentDirecotoryPath).Name,
                            error,
                            "Невозможно произвести проверку целостности записанных файлов. Повторите, пожалуйста, экспорт с данной станции записи"), true));
            else
                _result.Add(new KeyValuePair<Tuple<string, string, string>, bool>(new Tuple<string, string, string>(new DirectoryInfo(e.CurrentDirecotoryPath).Name, "Успешно", "Проверка выполнена."), false));


            // Forwards the manager's own event arguments unchanged.
            if (OnProgressChanged != null) OnProgressChanged(this, e);
        }

        /// <summary>
        /// Подготовить бланки ответов
        /// </summary>
        /// <param name="drive">Диск для экспорта</param>
        /// <param name="regionCode">Код региона</param>
        /// <param name="ppe">Номер ППЭ</param>
        public VoiceApiExport PrintBlank(DriveInfo drive, int regionCode, string ppe)
        {
            // Exceptions are not rethrown; the outcome is the returned code, which is Done only
            // when PrintBlank completes.
            try
            {
                _exam.ExamManager.PrintBlank(drive, regionCode, ppe, true);
            }
            catch (DirectoryNotFoundException)
            {
                AutofacBuilder.Get<ILogger>().Error($"DirectoryNotFound {drive.Name} {regionCode} {ppe}",false);
                return VoiceApiExport.DirectoryNotFound;
            }
            catch (Exception e)
            {
                // Other failures are logged twice, first the message text and then the exception
                // itself.
                AutofacBuilder.Get<ILogger>().Error($"OtherError {e.Message}", false);
                AutofacBuilder.Get<ILogger>().Error(e, true);
                
                return VoiceApiExport.OtherError;
            }
            return VoiceApiExport.Done;
        }

        /// <summary>
        /// Подготовить экзаменационный протокол
        /// </summary>
        /// <param name="drive">Диск для экспорта</param>
        /// <param name="regionCode">Код региона</param>
        /// <param name="ppe">Номер ППЭ</param>
        /// <param name="answers">Количество блоков с ответами</param>
        public VoiceApiExport PrintProtocol(DriveInfo drive, int regionCode, string ppe, int answers)
        {
            // Follows the same pattern as PrintBlank, except that unexpected exceptions are logged
            // through LoggerState.
            try
            {
                _exam.ExamManager.PrintProtocol(drive, regionCode, ppe, true, answers);
            }
            catch (DirectoryNotFoundException)
            {
                AutofacBuilder.Get<ILogger>().Error($"PrintProtocol {drive.Name} {regionCode} {ppe}", false);
                return VoiceApiExport.DirectoryNotFound;
            }
            catch (Exception e)
            {
                AutofacBuilder.Get<ILogger>().LoggerState(e);
                return VoiceApiExport.OtherError;
            }
            return VoiceApiExport.Done;
        }

        #endregion

    }
}
