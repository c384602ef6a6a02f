/*
 * Drives the audio hardware of an exam recording station through an IExamManager. It creates or
 * reopens exam folders, starts the recording and playback devices, records answers and test
 * recordings on worker threads, plays back the last record, and turns hardware state changes into
 * error dialogs. Device state events reach WrapStateApi through AppManager.Instance.Invoke and set
 * _isInitVoiceSucces, which the deferred check in SuccessInitialization reads. The class shares
 * _record, CurrentExam, _examRecorder and _testExam across its methods. Record uses Recorder, so
 * ReadyRecording or TestExamRecord must fill it first.
 */
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VoiceApi;
using VoiceApi.Controllers;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Core.Entity;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using StageExam = Evvetia.Voice.Client.Core.Wizard.Configuration.ProcessExam;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public class ExamRecorderConfiguration : IExamRecorderImpl, IDisposable
    {
        /// <summary>
        /// Full path of TestVoicePath, resolved once in the constructor; every test exam folder is
        /// built under it.
        /// </summary>
        private readonly string _testFolder;
        /// <summary>
        /// Becomes true only when a device reports Idle. It is cleared on Error, TimeOut and
        /// Stopped, and at the start of InitializeVoiceApi.
        /// </summary>
        private bool _isInitVoiceSucces;
        private readonly ILogger _logger;
        private readonly IApplicationConfiguration _applicationConfiguration;
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;
        /// <summary>
        /// Set by TestExamRecord and LoadTestExam, and cleared by Initialize. It controls the
        /// duplicate check in Record, the handling of a null record, and which message
        /// InterruptExam shows.
        /// </summary>
        private bool _testExam;
        /// <summary>
        /// Read only by StopRecorder and TestRecordDispose, which both do nothing while it is null.
        /// </summary>
        private ISoundRecorder _soundRecorder;
        /// <summary>
        /// Recorder returned by CurrentExam.StartRecording; exposed as Recorder and used by
        /// Record's worker.
        /// </summary>
        private IExamRecorder _examRecorder;
        /// <summary>
        /// Event of the most recent Record call; null until Record first runs.
        /// </summary>
        private AutoResetEvent _recorderesetEvent;
        /// <summary>
        /// Last completed recording, or the record taken by LoadTestExam. Play, PhotoNumber,
        /// RecordDuration and SaveTestExamRecord read it.
        /// </summary>
        private IRecord _record { get; set; }
        public IExamManager ExamManager { get; set; }
        public IExam CurrentExam { get; private set; }
        /// <summary>
        /// Zero when no record exists yet.
        /// </summary>
        public TimeSpan RecordDuration => _record != null ? _record.Duration : new TimeSpan(0);

        /// <summary>
        /// Passes straight through to the current record's Photo, so a record must exist. Record
        /// also sets it when selectedVariant is 0 or more.
        /// </summary>
        public int PhotoNumber
        {
            get { return _record.Photo; }
            set { _record.Photo = value; }
        }


        /// <summary>
        /// Signalled by StopRecorder after it stops the recorder.
        /// </summary>
        readonly AutoResetEvent _testRecordResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Play waits on this until the player reports PlaybackStopped or StopPlay signals it.
        /// Play's exception handlers also signal it.
        /// </summary>
        readonly EventHandleLock _playResetEvent = new EventHandleLock();

        /// <summary>
        /// A single error window reused for all hardware errors. Its ErrorState and TypeException
        /// carry the last failure from WrapStateApi to the OnNext handler.
        /// </summary>
        readonly IMessageError _dialogError = new MessageWindow();

        /// <summary>
        /// Guards _records, so the check and the insert in ContainsInRecords happen as one step.
        /// </summary>
        readonly object Locked = new object();

        /// <summary>
        /// Number and record-number pairs already recorded. Contains relies on RecordEvvetiaHistory
        /// equality.
        /// </summary>
        readonly List<RecordEvvetiaHistory> _records = new List<RecordEvvetiaHistory>();

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event LevelUpdatedEventHandler LevelUpdated = (a,b) => { };

        public event Action<TimeSpan> SoundRecorderOnRecordComplete = (a) => { };

        public event Action<TimeSpan> SoundPlayerOnPlaybackStopped = (a) => { };

        public event Action<TimeSpan> SoundPlayerOnPlaybackStoppedBackground = (a) => { };

        public event NextEventHandler NextSecond = (a, b) => { };

        public event Action OnException = () => { };

        public event Action StartTimer = () => { };

        public event Action OnNextStep = () => { };

        /// <summary>
        /// Ensures RecordPath exists, builds the ExamManager from the voiceConfig file in that
        /// folder, subscribes to its state events and wires the error dialog's buttons. The devices
        /// are not started here; InitializeVoiceApi starts them later.
        /// </summary>
        public ExamRecorderConfiguration(string voiceConfig,
            ILogger logger,
            IApp app, 
            IApplicationConfiguration applicationConfiguration,
            IEnvironmentSpecialFolder environmentSpecialFolder)
        {
            logger.Info("ExamRecorderConfiguration");
            
            _logger = logger;
            _applicationConfiguration = applicationConfiguration;
            _environmentSpecialFolder = environmentSpecialFolder;
            
            // DirectoryInfo.FullName resolves a relative TestVoicePath against the current
            // directory.
            _testFolder = new DirectoryInfo(_environmentSpecialFolder.TestVoicePath).FullName;

            var folder = new DirectoryInfo(_environmentSpecialFolder.RecordPath);

            if (!folder.Exists)
            {
                folder.Create();
            }

            // voiceConfig is treated as a file name inside the record folder.
            ExamManager = new ExamManager(Path.Combine(folder.FullName, voiceConfig));

            ExamManager.LevelUpdated += ExamManager_LevelUpdated;
            ExamManager.RecordingStateChanged += ExamManager_RecordingStateChanged;
            ExamManager.PlaybackStateChanged += ExamManager_PlaybackStateChanged;

            _dialogError.OnExit += () =>
            {
                app.Exit();
            };
            // Retry from the error window. It acts only in the Test stage and restarts the devices
            // that match the stored state and exception. Example: TimeOut with
            // RecordersNotFoundException stops and restarts recording; Error with
            // DeviceUnpluggedException starts both devices. SuccessInitialization then re-arms the
            // deferred check, so the application exits unless an Idle state arrives.
            _dialogError.OnNext += () =>
            {
                if (AutofacBuilder.Get<IConfigurator>().StageExam != StageExam.Test)
                    return;

                // A device that timed out is stopped before it is started again.
                if (_dialogError.ErrorState == ErrorStateVoice.TimeOut)
                {
                    if (_dialogError.TypeException is RecordersNotFoundException)
                    {
                        ExamManager.StopRecording();
                        ExamManager.StartRecording();
                    }

                    if (_dialogError.TypeException is PlayersNotFoundExeption)
                    {
                        ExamManager.StopPlayback();
                        ExamManager.StartPlayback();
                    }
                }
                else if (_dialogError.TypeException is DeviceUnpluggedException || _dialogError.TypeException is TimeoutException)
                {
                    ExamManager.StartPlayback();
                    ExamManager.StartRecording();
                }
                else
                {
                    // Otherwise only the device family named by the exception is started.
                    if (_dialogError.TypeException is PlayersNotFoundExeption)
                    {
                        ExamManager.StartPlayback();
                    }
                    if (_dialogError.TypeException is RecordersNotFoundException)
                    {
                        ExamManager.StartRecording();
                    }
                }
                SuccessInitialization();
            };
            logger.Info("end ExamRecorderConfiguration");
        }

        /// <summary>
        /// The playback and recording handlers both route through AppManager.Instance.Invoke,
        /// because WrapStateApi opens windows.
        /// </summary>
        private void ExamManager_PlaybackStateChanged(object sender, HardwareStateChangedEventArgs e)
        {
            AppManager.Instance.Invoke(() => WrapStateApi(e));
        }

        private void ExamManager_RecordingStateChanged(object sender, HardwareStateChangedEventArgs e)
        {
            AppManager.Instance.Invoke(() => WrapStateApi(e));
        }

        /// <summary>
        /// Maps a device state to the error window and the init flag. Error and TimeOut are logged
        /// first. Idle marks the devices as ready. Stopped opens the dialog in every stage. Error
        /// and TimeOut open it only in the Test stage. States not handled by the switch change
        /// nothing.
        /// </summary>
        private void WrapStateApi(HardwareStateChangedEventArgs e)
        {
            if(e.NewState == HardwareState.Error || e.NewState == HardwareState.TimeOut)
            {
                _logger.Error($"Audio Device State - {e.NewState.ToString()}", true);
                // TypeException changes only when the event carries an exception; otherwise the
                // earlier value stays and OnNext reads it.
                if (e.Exception != null)
                {
                    _logger.Error(e.Exception, true);
                    _dialogError.TypeException = e.Exception;
                }
            }

            switch (e.NewState)
            {
                case HardwareState.Idle:
                {
                    _dialogError.ErrorState = ErrorStateVoice.Process;
                    _isInitVoiceSucces = true;
                    break;
                }
                case HardwareState.Error:
                {
                    _isInitVoiceSucces = false;
                        const string message = "Сбой в работе оборудования: устройство записи вызвало ошибку";
                    _dialogError.ErrorState = ErrorStateVoice.Error;
                    _dialogError.Error(message, e.Exception);

                    // In the Test stage the user decides through the dialog and no exam message
                    // follows.
                    if (AutofacBuilder.Get<IConfigurator>().StageExam == StageExam.Test)
                    {
                        _dialogError.Open();
                        return;
                    }

                    // Outside the Test stage, only these three exception types show the exam
                    // error. Other exceptions are only stored in the dialog, which stays closed.
                    if(e.Exception is DeviceUnpluggedException ||
                        e.Exception is RecordersNotFoundException ||
                        e.Exception is TimeoutException)
                    {
                        MessageManager
                            .Instance
                            .InvalidErrorExam();
                    }
                    break;
                }
                case HardwareState.TimeOut:
                {
                    _isInitVoiceSucces = false;
                    const string message = "Сбой в работе оборудования: устройство записи не отвечает";
                    _dialogError.ErrorState = ErrorStateVoice.TimeOut;
                    _dialogError.Error(message, e.Exception);

                    if (AutofacBuilder.Get<IConfigurator>().StageExam == StageExam.Test)
                    {
                        _dialogError.Open();
                    }
                    break;
                }
                case HardwareState.Stopped:
                {
                    _isInitVoiceSucces = false;
                    const string message = "Сбой в работе оборудования: устройство записи не запущено";
                    _dialogError.ErrorState = ErrorStateVoice.Idle;
                    _dialogError.Error(message, e.Exception);
                    _dialogError.Open();
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the flag first, so only an Idle state reported after both Start calls counts as
        /// success. A missing recorder shows a dialog and exits, missing players show a message and
        /// exit, and any other failure shows a box and exits.
        /// </summary>
        private void InitializeVoiceApi()
        {
            try
            {
                _isInitVoiceSucces = false;
                ExamManager.StartRecording();
                ExamManager.StartPlayback();
                SuccessInitialization();
            }
            catch (RecordersNotFoundException ex)
            {
                _logger.Error(ex, true);
                CreateDialogError("Сбой в работе оборудования: устройство записи не запущено");
                AutofacBuilder.Get<IApp>().Exit();
            }
            catch (PlayersNotFoundExeption ex)
            {
                _logger.Error(ex, true);
                MessageManager.Instance.InvalidPlayers();
                AutofacBuilder.Get<IApp>().Exit();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
                MessageBox.Show("Во время инициализации произошла ошибка. Приложение будет закрыто.", "Станция записи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AutofacBuilder.Get<IApp>().Exit();
            }
        }

        /// <summary>
        /// Queues a check through TaskPool.DoneThread with 2000. If no Idle state has set
        /// _isInitVoiceSucces by then, the check shows a fatal message and exits the application.
        /// </summary>
        private void SuccessInitialization()
        {
            TaskPool
                .DoneThread(2000, () =>
                {
                    if (!_isInitVoiceSucces)
                    {
                        MessageBox.Show("Истекло время ожидания. Устройство воспроизведения не отвечает. Работа станции записи невозможна, система будет закрыта. Без аудиооборудования доступны только функции экспорта ответов участников. Восстановите работоспособность оборудования и заново запустите систему. Приложение будет закрыто.", "Станция записи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AutofacBuilder.Get<IApp>().Exit();
                    }
                });
        }

        /// <summary>
        /// Builds a separate dialog rather than reusing _dialogError, with the microphone error
        /// text from MessageManager as its detail.
        /// </summary>
        private static void CreateDialogError(string message)
        {
            IMessageError error = DialogManager.CreateMessageError(false);
            error.Error(message, MessageManager.Instance.InvalidMicrophoneError());
            error.Open();
        }


        /// <summary>
        /// Opens the exam described by examInfo and sets _testExam to false. A missing folder is
        /// created, and the devices are started first when no exam is open yet. Codes are
        /// zero-padded: PositionNumber 7 becomes "007", StationCode 12 becomes "0012", and the date
        /// is formatted "yyyy.MM.dd". Any exception is logged, shown in a box and ends the
        /// application.
        /// </summary>
        public void Initialize(ExamInfo examInfo)
        {
            try
            {
                _testExam = false;
                var folder = examInfo.GetExamFolderName(_environmentSpecialFolder.RecordPath);

                if (!Directory.Exists(folder))
                {
                    if (CurrentExam == null)
                    {
                        InitializeVoiceApi();
                    }

                    var experement = examInfo.AuditoriumInfo.PositionNumber.ToString("000");

                    folder = Directory.CreateDirectory(folder).FullName;

                    CurrentExam = ExamManager.CreateExam(folder,
                        examInfo.AuditoriumInfo.RegionCode,
                        examInfo.SubjectCode.SubjectCode,
                        examInfo.SubjectCode.SubjectName,
                        examInfo.ExamDateDate.ToString("yyyy.MM.dd"),
                        examInfo.AuditoriumInfo.StationCode.ToString("0000"),
                        examInfo.AuditoriumInfo.AuditoriumCode.ToString("0000"), 
                        experement);
                }
                else 
                {
                    // An existing folder is reopened. Devices are started first only for TORNETOR
                    // exams or when the wizard is past the Places step.
                    CurrentExam = LoadExam(folder, Events.IsTORNETORExam() || examInfo.CurrentWizardStep != WizardPresenterStepEnum.Places);
                    _logger.Info($"Path Exam - {CurrentExam.Path}");
                }

                // Broken records are only logged; the exam stays in use.
                if (CurrentExam.HasErrors || CurrentExam.TotalyBroken)
                {
                    _logger.Error("Ошибка в при создание экзамена. Экзамен имеет битые записи", true);
                }
            }
            catch (Exception ex)
            {

                _logger.Error(ex, true);

                AppManager
                    .Instance
                    .Invoke(() =>
                    {
                        MessageBox.Show(AppManager.Instance.Owner, "Ошибка при создание экзамена.\nПриложение будет закрыто", "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    });

                AutofacBuilder
                    .Get<IApp>()
                    .Exit();
            }
        }

        /// <summary>
        /// Disposes only the ExamManager; a failure is logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ExamManager.Dispose();
            }
            catch (Exception ex)
            {
                _logger.LoggerState(ex);
            }
        }

        /// <summary>
        /// Deletes the exam's top-level files, then its directory. Directory.Delete without
        /// recursion throws on subfolders; that error and others are logged and swallowed.
        /// </summary>
        public void Delete(ExamInfo examInfo)
        {
            try
            {
                var folder = examInfo.GetExamFolderName(_environmentSpecialFolder.RecordPath);

                ClearFiles(folder);

                Directory.Delete(folder);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }


        /// <summary>
        /// Removes only top-level files and does nothing when the folder is missing.
        /// </summary>
        private void ClearFiles(string folder)
        {
            var di = new DirectoryInfo(folder);

            if (!di.Exists)
            {
                return;
            }

            var files = di.GetFiles();

            foreach (var file in files)
            {
                file.Delete();
            }
        }
        
        /// <summary>
        /// Null arguments or a null record report a duration of zero, so listeners always get an
        /// event.
        /// </summary>
        private void OnSoundRecorderComplete(RecordCompleteEventArgs e)
        {
            if (e == null || e.Record == null)
            {
                SoundRecorderOnRecordComplete(TimeSpan.Zero);
                return;
            }

            SoundRecorderOnRecordComplete(e.Record.Duration);
        }

        private void OnSoundPlayerOnPlaybackStopped(TimeSpan time)
        {
            if (SoundPlayerOnPlaybackStopped != null)
            {
                SoundPlayerOnPlaybackStopped(time);
            }
        }

        /// <summary>
        /// With no record, reports a zero-length stop and returns a completed task. Otherwise plays
        /// _record from the start on a background task, passing 0.8f. The task blocks until the
        /// playback stops or StopPlay signals, stops and disposes the player, then sleeps one
        /// second before it completes. A failure logs, signals the event, shows a driver message
        /// and reports zero.
        /// </summary>
        public Task Play()
        {
            if (_record == null)
            {
                OnSoundPlayerOnPlaybackStopped(TimeSpan.Zero);
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                try
                {
                    using (var player = _record.Play(TimeSpan.Zero, 0.8f))
                    {
                        // Ticks are forwarded through TaskPool.WorkItem, not raised on the
                        // player's callback.
                        player.NextSecond += (sender, e) =>
                        {
                            TaskPool
                                .WorkItem(() =>
                                {
                                    NextSecond(sender, e);
                                });
                        };

                        player.PlaybackStopped += (sender, e) =>
                        {
                            // Reports the duration of _record as it is when playback stops.
                            if (_record != null)
                            {
                                OnSoundPlayerOnPlaybackStopped(_record.Duration);
                            }
                            _playResetEvent.Set();
                        };

                        _playResetEvent.WaitEvent();

                        player.Stop();
                    }
                    Thread.Sleep(1000);
                }
                catch (PlaybackNotStartedException ex)
                {
                    _logger.LoggerState(ex);
                    _playResetEvent.Set();

                    AppManager
                        .Instance
                        .Invoke(() =>
                        {
                            MessageBox.Show(AppManager.Instance.Owner, $"Воспроизведение с использованием выбранного драйвера невозможно. Смените драйвер воспроизведения\n",
                                "Внимание! Требуется вмешательство тех специалиста", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        });

                    OnSoundPlayerOnPlaybackStopped(TimeSpan.Zero);
                }
                catch (PlayersNotFoundExeption ex)
                {
                    _logger.LoggerState(ex);
                    _playResetEvent.Set();

                    AppManager
                        .Instance
                        .Invoke(() =>
                        {
                            MessageBox.Show(AppManager.Instance.Owner, $"Воспроизведение с использованием выбранного драйвера невозможно. Смените драйвер воспроизведения\n",
                                "Внимание! Требуется вмешательство тех специалиста", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        });

                    OnSoundPlayerOnPlaybackStopped(TimeSpan.Zero);
                }
                catch (Exception ex)
                {
                    _logger.LoggerState(ex);
                    _playResetEvent.Set();

                    AppManager
                        .Instance
                        .Invoke(() =>
                        {
                            MessageBox.Show(AppManager.Instance.Owner,
                                $"Воспроизведение с использованием выбранного драйвера невозможно. Смените драйвер воспроизведения",
                                "Внимание! Требуется вмешательство тех специалиста", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        });

                    OnSoundPlayerOnPlaybackStopped(TimeSpan.Zero);
                }
            });
        }

        /// <summary>
        /// Stores whatever the stopped recorder returns as the current record.
        /// </summary>
        public void StopRecorder()
        {
            if (_soundRecorder != null)
            {
                _record = _soundRecorder.Stop();
                _testRecordResetEvent.Set();
            }
        }

        /// <summary>
        /// Ends the wait in Play, which then stops and disposes the player.
        /// </summary>
        public void StopPlay()
        {
            if (_playResetEvent != null)
            {
                _playResetEvent.Set();
            }
        }

        /// <summary>
        /// Ends the current recording's wait early; the worker then stops and disposes its
        /// recorder.
        /// </summary>
        public void StopRecord()
        {
            if (_recorderesetEvent != null)
            {
                _recorderesetEvent.Set();
            }
        }

        public void Record(string evvetiaNumber, int recordNum, string personVariant, TimeSpan recordLength, int selectedVariant = -1)
        {
            // Test recordings and record number 0 skip the duplicate check. Otherwise the first
            // call for a EVVETIA number and record number pair registers that pair, and any later call
            // with the same pair returns without recording.
            if (!_testExam && recordNum != 0 && ContainsInRecords(evvetiaNumber, recordNum))
            {
                return;
            }

            // Signals the previous recording's event, so a worker still waiting from an earlier
            // call stops its recorder.
            if (_recorderesetEvent != null)
            {
                _recorderesetEvent.Set();
            }
            // Each recording gets its own event. StopRecord signals whichever event is current at
            // that moment, while the worker and its completion handler use their own recording's event.
            _recorderesetEvent = new AutoResetEvent(false);
            var recordResetEvent = _recorderesetEvent;

            // The recording runs on a thread pool worker, so Record returns before the recording
            // starts.
            ThreadPool
                .QueueUserWorkItem(state =>
                {
                    try
                    {
                        // A missing recorder or player is raised as RecordersNotFoundException and
                        // ends in InterruptExam.
                        if (!ExamManager.HasRecorders || !ExamManager.HasPlayers)
                            throw new RecordersNotFoundException();

                        bool isOvz = VersionConfiguration.IsOvz;
                        if (isOvz)
                        {
                            // In this mode a zero length becomes the subject's exam time in
                            // minutes. For example, ExamTime 15 gives a 15-minute recording.
                            recordLength = recordLength == TimeSpan.Zero ? TimeSpan.FromMinutes(Events.GetAuditoriumInfo().SubjectCode.ExamTime) : recordLength;
                        }
                        
                        using (var soundRecorder = Recorder.Record(evvetiaNumber, personVariant, isOvz, recordNum, recordLength))
                        {
                            StartTimer.Invoke();

                            soundRecorder.NextSecond += (sender, e) =>
                            {
                                TaskPool.RunTask(() => NextSecond(sender, e));
                            };

                            // A null record ends the wait and is logged. For tests, listeners get
                            // zero and the test-device message is shown. For exams, only the
                            // device message is shown and no completion event is raised.
                            soundRecorder.RecordComplete += (sender, e) =>
                            {
                                if (e.Record == null)
                                {
                                    recordResetEvent.Set();
                                    var message = $"e.Record == null. In void Record({evvetiaNumber}, {true}, {recordNum}, {recordLength})";
                                    _logger.LoggerState(e, message, false);
                                    if (_testExam)
                                    {
                                        OnSoundRecorderOnRecordComplete(e.Record == null ? TimeSpan.Zero : e.Record.Duration);
                                        _applicationConfiguration.InvalidTestDeviceAudio();
                                    }
                                    else
                                    {
                                        _applicationConfiguration.InvalidDeviceAudio();
                                    }
                                    return;
                                }

                                // Stores the record before signalling, so that anyone woken by the
                                // signal sees the new record.
                                _record = e.Record;

                                if (selectedVariant > -1)
                                    _record.Photo = selectedVariant;


                                // Signalled before the completion event, so the waiting worker can
                                // stop the recorder.
                                recordResetEvent.Set();

                                OnSoundRecorderOnRecordComplete(e.Record == null ? TimeSpan.Zero : e.Record.Duration);
                            };

                            // Waits up to the length plus six seconds. A 30-second test waits at
                            // most 36 s, and a zero length outside that mode waits at most 6 s.
                            recordResetEvent.WaitOne(recordLength + TimeSpan.FromSeconds(6));

                            soundRecorder.Stop();
                        }
                        // The worker pauses one second after disposing the recorder before it
                        // ends.
                        Thread.Sleep(1000);
                    }
                    catch (DeviceUnpluggedException ex)
                    {
                        _logger.LoggerState(ex);
                        recordResetEvent.Set();
                        InterruptExam();
                    }
                    catch (RecordersNotFoundException ex)
                    {
                        _logger.LoggerState(ex);
                        recordResetEvent.Set();
                        InterruptExam();
                    }
                    catch (TimeoutException ex)
                    {
                        _logger.LoggerState(ex);
                        recordResetEvent.Set();
                        InterruptExam();
                    }
                    catch (Exception ex)
                    {
                        _logger.LoggerState(ex);
                        recordResetEvent.Set();
                        InterruptExam();
                    }
                });
        }

        /// <summary>
        /// Returns true for a pair already seen; otherwise registers the pair and returns false.
        /// The pair is registered before recording starts, so a repeat call after a failed
        /// recording with the same pair also returns early.
        /// </summary>
        private bool ContainsInRecords(string evvetiaNumber, int recordNum)
        {
            lock (Locked)
            {
                var rec = new RecordEvvetiaHistory(evvetiaNumber, recordNum);

                if (_records.Contains(rec))
                {
                    _logger.Error("Повторился номер КИМ и номер записи", false);
                    _logger.Error(rec.ToString(), false);
                    return true;
                }

                _records.Add(rec);

            }
            return false;
        }
        /// <summary>
        /// For exams, reports a zero-length completion and shows the exam error. For tests, shows
        /// only the microphone message, without a completion event.
        /// </summary>
        private void InterruptExam()
        {
            if (!_testExam)
            {
                OnSoundRecorderOnRecordComplete(TimeSpan.Zero);
                MessageManager.Instance.InvalidErrorExam();
            }
            else
            {
                MessageManager.Instance.InvalidMicrophoneExceprion();
            }
        }

        private void OnSoundRecorderOnRecordComplete(TimeSpan time)
        {
            if (SoundRecorderOnRecordComplete != null)
            {
                SoundRecorderOnRecordComplete(time);
            }
        }

        /// <summary>
        /// Stops and disposes _soundRecorder and logs any error; the field keeps its reference
        /// afterwards.
        /// </summary>
        public void TestRecordDispose()
        {
            try
            {
                if (_soundRecorder != null)
                {
                    using (_soundRecorder)
                    {
                        _soundRecorder.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LoggerState(ex);
            }
        }

        /// <summary>
        /// Null until ReadyRecording or TestExamRecord assigns it.
        /// </summary>
        public IExamRecorder Recorder
        {
            get { return _examRecorder; }
        }

        public bool HasRecorders => ExamManager.HasRecorders;

        /// <summary>
        /// Starts the devices only when init is true and no exam is open yet; the exam is loaded
        /// either way.
        /// </summary>
        public IExam LoadExam(string folder, bool init)
        {
            if (init && CurrentExam == null)
            {
                InitializeVoiceApi();
            }

            return ExamManager.LoadExam(folder);
        }

        /// <summary>
        /// Level updates are re-raised through TaskPool.WorkItem.
        /// </summary>
        private void ExamManager_LevelUpdated(object sender, LevelUpdatedEventArgs e)
        {
            TaskPool
                .WorkItem(() =>
                {
                    LevelUpdated(sender, e);
                });
        }

        /// <summary>
        /// Uses a short-lived selector that is disposed after reading; any error gives an empty
        /// string.
        /// </summary>
        public string GetSelectedDevice()
        {
            try
            {
                using (var player = ExamManager.CreateDeviceSelector())
                {
                    return player.SelectedDevice;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Ошибка во время получения информации об аудиоустройстве", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Any error gives an empty list, not null.
        /// </summary>
        public List<string> GetDevices()
        {
            try
            {
                using (var player = ExamManager.CreateDeviceSelector())
                {
                    return player.GetDevices();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Ошибка во время получения информации об аудиоустройствах", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// The returned selector is not disposed here, so the caller owns it. On failure, any
        /// selector already created is disposed and null is returned.
        /// </summary>
        public IDeviceSelector SelectDevice(string device)
        {
            IDeviceSelector player = null;
            try
            {
                player = ExamManager.CreateDeviceSelector();
                player.SelectedDevice = device;

                return player;
            }
            catch (Exception ex)
            {
                _logger.LoggerState(ex);
                
                if (player != null)
                {
                    player.Dispose();
                }
            }
            return null;
        }

        /// <summary>
        /// Only loads the Ogg data from the buffer into a record; nothing is played here.
        /// </summary>
        public IRecord PlayMusic(byte[] buffer)
        {
            return ExamManager.LoadOggFile(buffer);
        }

        public IExamManager ManagerAudio()
        {
            return ExamManager;
        }

        /// <summary>
        /// Deletes and recreates the named test folder under _testFolder. It creates an exam there
        /// with fixed codes and today's date, then starts a 30-second test recording. Returning
        /// true means the recording was queued, not finished. Failures raise a zero completion and
        /// return false; a missing recorder also shows the microphone message.
        /// </summary>
        public bool TestExamManager(string folder)
        {
            try
            {
                if(Directory.Exists(Path.Combine(_testFolder, folder)))
                {
                    Directory.Delete(Path.Combine(_testFolder, folder), true);
                }

                Directory.CreateDirectory(Path.Combine(_testFolder, folder));

                var experement = "0000";

                CurrentExam = ExamManager.CreateExam(Path.Combine(_testFolder, folder),
                    1, 1, string.Empty,
                    DateTime.Now.ToString("yyyy.MM.dd"),
                    "0000", 
                    experement, 
                    "000");

                _logger.Info($"Path test {CurrentExam.Path}");

                TestExamRecord();

                return true;
            }
            catch (RecordersNotFoundException ex)
            {
                _logger.Error(ex, true);
                MessageManager.Instance.InvalidMicrophone();
                OnSoundRecorderComplete(new RecordCompleteEventArgs((IRecord)null));
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
                OnSoundRecorderComplete(new RecordCompleteEventArgs((IRecord)null));
                return false;
            }
        }
        
        /// <summary>
        /// Sets _testExam before calling Record. Together with record number 0, this skips the
        /// duplicate check, so repeated tests always record.
        /// </summary>
        private void TestExamRecord()
        {
            if (!ExamManager.HasRecorders || !ExamManager.HasPlayers)
                throw new RecordersNotFoundException();

            _testExam = true;
            _examRecorder = CurrentExam.StartRecording();
            Record("00000000", 0, string.Empty, new TimeSpan(0, 0, 30));
        }

        /// <summary>
        /// Exports _record when it exists. Otherwise it rebuilds the date-subject-wave test folder
        /// name and exports each person's first record to the given file.
        /// </summary>
        public void SaveTestExamRecord(string file)
        {
            if (_record == null)
            {
                var folder = Path.Combine(_testFolder, $"{Events.GetAuditoriumInfo().CurrentDateExam()}-{Events.GetAuditoriumInfo().SubjectCode.SubjectCode}-{Events.GetAuditoriumInfo().WaveCode}");
                if (Directory.Exists(folder))
                {
                    // folder already begins with the absolute _testFolder, so Path.Combine returns
                    // folder unchanged.
                    var testExam = ExamManager.LoadExam(Path.Combine(_testFolder, folder));

                    foreach (var person in testExam)
                    {
                        person[0].ExportOgg(file);
                    }
                }
                return;
            }

            _record.ExportOgg(file);
        }

        /// <summary>
        /// True only when today's test folder exists and holds at least one top-level file; errors
        /// are logged and give false.
        /// </summary>
        public bool IsTestExam()
        {
            try
            {
                var folder = $"{Events.GetAuditoriumInfo().CurrentDateExam()}-{Events.GetAuditoriumInfo().SubjectCode.SubjectCode}-{Events.GetAuditoriumInfo().WaveCode}";

                if (Directory.Exists(Path.Combine(_testFolder, folder)) &&
                    Directory.GetFiles(Path.Combine(_testFolder, folder)).Length > 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
            return false;
        }

        /// <summary>
        /// Marks the exam as a test and takes the first person's first record as _record. If
        /// indexing fails, the error is logged and _record keeps its earlier value.
        /// </summary>
        public void LoadTestExam(string folder)
        {
            CurrentExam = ExamManager.LoadExam(Path.Combine(_testFolder, folder));

            try
            {
                _testExam = true;
                _record = CurrentExam[0][0];
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }

        public string TestFolder
        {
            get { return _testFolder; }
        }

        /// <summary>
        /// Recursively deletes the test exam folder named by GetNameTestExam. A missing folder does
        /// nothing, and IO errors are not caught here.
        /// </summary>
        public void RemoveTestExam()
        {
            if (Directory.Exists(TestFolder))
            {
                var diTest = Path.Combine(TestFolder, Events.GetAuditoriumInfo().GetNameTestExam());

                if (Directory.Exists(Path.Combine(TestFolder, Events.GetAuditoriumInfo().GetNameTestExam())))
                {
                    Directory.Delete(diTest, true);
                }
            }
        }
        
        /// <summary>
        /// Must run before Record for a real exam. On failure the error is logged and Recorder
        /// keeps its previous value.
        /// </summary>
        public void ReadyRecording()
        {
            try
            {
                _examRecorder = CurrentExam.StartRecording();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }

        public void CloseErrorWindow()
        {
            _dialogError.Close();
        }
        /// <summary>
        /// For each device family, a timed-out device is stopped and restarted, a device in Error
        /// is started, and other states are left alone. True means no call threw; it does not wait
        /// for an Idle state.
        /// </summary>
        public bool Repair()
        {
            try
            {
                if (ExamManager.PlaybackState == HardwareState.TimeOut)
                {
                    ExamManager.StopPlayback();
                    ExamManager.StartPlayback();
                }
                else if (ExamManager.PlaybackState == HardwareState.Error)
                {
                    ExamManager.StartPlayback();
                }

                if (ExamManager.RecordingState == HardwareState.TimeOut)
                {
                    ExamManager.StopRecording();
                    ExamManager.StartRecording();
                }
                else if (ExamManager.RecordingState == HardwareState.Error)
                {
                    ExamManager.StartRecording();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
