/*
 * Plays audio for the exam client: a chosen melody that may loop as background, single sounds
 * played blocking or on a pool thread, and a test melody tracked on its own. Record holds the
 * melody that the parameterless Start, BackgroundMelodyPlay and Toggle act on. Select, Start with
 * bytes or Play with an id loads it, and those three methods return at once while it is null.
 * Playback loops run on pool threads and wait on lock objects, with the track length as timeout;
 * Stop, Toggle, StopPlay and application exit set those locks to end waits early. A
 * TimeoutException reported by a background player calls InvalidDeviceAudio on the application
 * configuration.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    using System;
    using System.Threading;

    using Evvetia.Common;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Extension;

    using VoiceApi;
    using System.Windows.Forms;
    using Evvetia.Common.Services;
    using Evvetia.Common.Helper;

    public class BackGroundMelodyConfiguration : IBackGroundMelodyConfiguration, IDisposable
    {

        /// <summary>
        /// Служба логирования
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Объект конфигурации КИМа
        /// </summary>
        private readonly IApplicationConfiguration _applicationConfiguration;

        /// <summary>
        /// объект для робты с Звуком
        /// </summary>
        private readonly IExamManager _managerAudio;

        /// <summary>
        /// текущий объект воска<see cref="ISoundPlayer"/>
        /// </summary>
        private ISoundPlayer _currentPlayer;

        /// <summary>
        /// для синхронизации запросов
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// True only after the parameterless Start, which makes InitMelody start the track again
        /// after each pass. Start with bytes clears it, so that melody plays once.
        /// </summary>
        private bool _isCycle;
        /// <summary>
        /// Holds the test-melody player while TestRunBackgroundMelody waits, and is null otherwise;
        /// IsRunBackgroundMelody reports exactly this.
        /// </summary>
        private ISoundPlayer _backgroundPlayer;

        /// <summary>
        /// идентификатор конрола который воспроизводит звук
        /// </summary>
        public Guid UIidentity { get; set; }

        /// <summary>
        /// The melody loaded by Select, Start with bytes or Play with an id; it is private, so
        /// callers change it only through those methods.
        /// </summary>
        private IRecord Record { get; set; }

        /// <summary>
        /// Each tick carries the elapsed time and the current UIidentity, naming the control that
        /// started playback; the empty initial handler allows raising without a null check.
        /// </summary>
        public event Action<TimeSpan, Guid> OnNextSecond = (a, b) => { };
        public event Action<Guid> OnStopPlay = (a) => { };

        /// <summary>
        /// состояние воспроизведени / пауза/стоп
        /// </summary>
        private BackGroundMelodyState MelodyState = BackGroundMelodyState.Stop;

        /// <summary>
        /// для собития блокировки проигрывания фоновой мелодии
        /// </summary>
        private readonly AutoResetEvent _backgroundEvent = new AutoResetEvent(false);

        /// <summary>
        /// Для синхронизации проигрывания thread проиргрывания фоновой мелодии
        /// </summary>
        private EventHandleLock _backgroundEventLock = new EventHandleLock();
        /// <summary>
        /// для события конца проиграаывания звука
        /// </summary>
        private AutoResetEvent _playResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// для собития ожидания воспроизведения
        /// </summary>
        private EventHandleLock _reset = new EventHandleLock();

        /// <summary>
        /// длительность в секундах прошедшая от начала воспроизведения
        /// </summary>
        public TimeSpan CurrentDuration { get; set; }
        /// <summary>
        /// громкость книма
        /// </summary>
        public float Volume { get; set; }
        /// <summary>
        /// название мелодии
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Raised only by Play with an id, when the played minutes and seconds equal the track's.
        /// </summary>
        public event Action OnCompletePlay = () => { };
        /// <summary>
        /// Raised at the start of Start with bytes, before any earlier background wait is released.
        /// </summary>
        public event Action OnMelodySelected = () => { };
        /// <summary>
        /// Written only by SetEvvetiaVolume; no play method in this class reads it.
        /// </summary>
        public float EvvetiaVolume { get; set; }

        public BackGroundMelodyConfiguration(
            ILogger logger,
            IExamRecorderImpl managerAudio,
            IApplicationConfiguration applicationConfiguration)
        {
            _logger = logger;
            _applicationConfiguration = applicationConfiguration;
            // The audio manager is taken once from the recorder, and every method below loads and
            // plays through it.
            _managerAudio = managerAudio.ManagerAudio();
            Volume = 0.1f;

            // On application exit, the handler releases the pending waits so that playback threads
            // can leave their using blocks.
            Application.ApplicationExit += Application_ApplicationExit;
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Setting both locks ends the background and single-sound waits at once, instead of
            // letting them run until the track length elapses.
            if (_backgroundEventLock != null)
            {
                _backgroundEventLock.Set();
            }

            if (_playResetEvent != null)
            {
                _playResetEvent.Set();
            }
        }

        /// <summary>
        /// Получить длительность мелодии
        /// </summary>
        /// <param name="melody">Мелодия</param>
        /// <returns>Длительность мелодии</returns>
        public TimeSpan GetDuration(byte[] melody)
        {
            // Loads the bytes only to read Duration; nothing is played.
            return _managerAudio.LoadOggFile(melody).Duration;
        }

        /// <summary>
        /// Метод воспроизведения выбранной заранее мелодии
        /// </summary>
        public void Start()
        {
            // Replays whatever Select or an earlier Start loaded, and returns if nothing is
            // loaded.
            if (Record == null)
            {
                return;
            }
            lock (_locker)
            {
                // A waiting playback pass is released before the state is reset and a new
                // InitMelody is queued.
                if (_backgroundEventLock.IsLock)
                {
                    _backgroundEventLock.Set();
                }

                MelodyState = BackGroundMelodyState.Play;
                CurrentDuration = TimeSpan.Zero;
                // With looping on, InitMelody keeps starting the track again until Stop changes
                // the state.
                _isCycle = true;
                ThreadPool.QueueUserWorkItem(InitMelody);
            }
        }

        /// <summary>
        /// Воспроизвести мелодию
        /// </summary>
        /// <param name="melodyBytes">Массив байт мелодии</param>
        /// <param name="uIidentity">Идентификатор вызывающего контрола</param>
        public void Start(byte[] melodyBytes, Guid uIidentity)
        {
            // Cleared before the lock is taken, so a looping InitMelody that is already running
            // does not repeat once its wait is released below.
            _isCycle = false;
            lock (_locker)
            {
                if (OnMelodySelected != null)
                {
                    OnMelodySelected();
                }
                if (_backgroundEventLock.IsLock)
                {
                    _backgroundEventLock.Set();
                }
                UIidentity = uIidentity;
                // Only non-empty bytes start playback; they are loaded into Record, which is what
                // InitMelody plays.
                if (melodyBytes != null && melodyBytes.Length > 0)
                {
                    Record = _managerAudio.LoadOggFile(melodyBytes);
                    MelodyState = BackGroundMelodyState.Play;
                    CurrentDuration = TimeSpan.Zero;
                    // The 100 ms sleep happens while _locker is held, so it also delays any other
                    // Start call.
                    Thread.Sleep(100);
                    ThreadPool.QueueUserWorkItem(InitMelody);
                }
            }
        }

        /// <summary>
        /// Метод остановки воспроизведения
        /// </summary>
        public void Stop()
        {
            // The loops see Stop at their next state check, and setting the lock ends their
            // current wait so that check happens at once. OnStopPlay fires here even if nothing
            // was playing.
            MelodyState = BackGroundMelodyState.Stop;
            _backgroundEventLock.Set();
            CurrentDuration = TimeSpan.Zero;
            if (OnStopPlay != null)
            {
                OnStopPlay(UIidentity);
            }
        }

        /// <summary>
        /// Выбрать мелодию
        /// </summary>
        /// <param name="melodyBytes">Мелодия</param>
        /// <param name="controlId">Идентификатор вызывающего контрола</param>
        public void Select(byte[] melodyBytes, Guid controlId)
        {
            UIidentity = controlId;
            // Null or empty bytes clear Record, so Start, BackgroundMelodyPlay and Toggle then
            // return without playing.
            if (melodyBytes == null || melodyBytes.Length <= 0)
            {
                Record = null;
                return;
            }
            Record = _managerAudio.LoadOggFile(melodyBytes);
        }

        /// <summary>
        /// Метод воспроизведения мелодии
        /// </summary>
        /// <param name="state">Текущее состояние</param>
        private void InitMelody(object state)
        {
            // Runs on a pool thread. It raises a zero tick, then each pass plays from
            // CurrentDuration, waits up to the track length, and saves the played position so the
            // next pass resumes from there.
            if (_backgroundEventLock.IsLock)
            {
                _backgroundEventLock.Set();
            }
            OnNextSecond(TimeSpan.Zero, UIidentity);
            do
            {
                // When Stop was called the method returns at once and skips the OnStopPlay at the
                // end; Stop raises that event itself.
                if (MelodyState == BackGroundMelodyState.Stop)
                {
                    return;
                }
                if (MelodyState == BackGroundMelodyState.Pause)
                {
                    // While paused, the state is polled every 500 ms and nothing is played.
                    Thread.Sleep(500);
                    continue;
                }

                // Example: on a 90-second track, a saved position of 90 s or more restarts
                // playback from zero.
                if (CurrentDuration >= Record.Duration)
                {
                    CurrentDuration = TimeSpan.Zero;
                }

                try
                {
                    using (ISoundPlayer player = Record.Play(CurrentDuration, Volume))
                    {
                        _currentPlayer = player;
                        player.NextSecond += (s, e) =>
                        {
                            var sp = s as ISoundPlayer;
                            if (sp != null)
                            {
                                OnNextSecond(sp.Played, UIidentity);
                            }
                        };

                        player.PlaybackStopped += (s, e) =>
                        {
                            if (e.NotNull() && e.Exception.NotNull())
                            {
                                _logger.LoggerState(e.Exception);
                                if (e.Exception is TimeoutException)
                                {
                                    TaskPool.WorkItem(_applicationConfiguration.InvalidDeviceAudio);
                                }
                            }
                        };

                        // The wait ends when the track length has passed, or earlier when Stop,
                        // Start, application exit, or Toggle with no current player sets the lock.
                        // The position reached is then saved.
                        _backgroundEventLock.WaitEvent(Record.Duration);
                        CurrentDuration = player.Played;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged; while looping is on, the next pass tries again.
                    _logger.Error(ex, true);
                }
            } while (_isCycle);
            // Reached only when a pass finishes with looping off, which means a single play from
            // Start with bytes.
            if (OnStopPlay != null)
            {
                OnStopPlay(UIidentity);
            }
        }

        public void BackgroundMelodyPlay()
        {
            if (Record == null)
            {
                return;
            }
            // Returns without playing while MelodyState holds the enum's default value.
            if (MelodyState == default(BackGroundMelodyState))
            {
                return;
            }
            TaskPool.WorkItem(() =>
            {
                MelodyState = BackGroundMelodyState.Play;
                // Unlike InitMelody, every pass plays from zero and ignores the position reached,
                // and it repeats until Stop. Each of the three catch blocks logs the exception and
                // ends the loop instead of trying again.
                for (; ; )
                {
                    if (MelodyState == BackGroundMelodyState.Stop)
                    {
                        return;
                    }
                    if (MelodyState == BackGroundMelodyState.Pause)
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    try
                    {

                        using (ISoundPlayer player = Record.Play(TimeSpan.Zero, Volume))
                        {
                            _currentPlayer = player;
                            player.PlaybackStopped += (s, e) =>
                            {
                                if (e.NotNull() && e.Exception.NotNull())
                                {
                                    _logger.LoggerState(e.Exception);
                                    if (e.Exception is TimeoutException)
                                    {
                                        TaskPool.WorkItem(_applicationConfiguration.InvalidDeviceAudio);
                                    }
                                }
                            };

                            _backgroundEventLock.WaitEvent(Record.Duration);
                        }

                    }
                    catch (RecordersNotFoundException ex)
                    {
                        _logger.Error(ex, true);
                        break;
                    }
                    catch (PlaybackNotStartedException ex)
                    {
                        _logger.Error(ex, true);
                        break;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, true);
                        break;
                    }
                }
            });

        }

        public void Toggle()
        {
            if (Record == null)
            {
                return;
            }
            // Switches only between Play and Pause; in Stop it does nothing. With a current player
            // it sets that player's Pause flag; without one it releases the background wait so the
            // loop sees the new state.
            switch (MelodyState)
            {
                case BackGroundMelodyState.Play:
                    {
                        MelodyState = BackGroundMelodyState.Pause;
                        if (_currentPlayer != null)
                        {
                            _currentPlayer.Pause = true;
                        }
                        else
                        {
                            _backgroundEventLock.Set();
                        }
                    }
                    break;
                case BackGroundMelodyState.Pause:
                    {
                        MelodyState = BackGroundMelodyState.Play;
                        if (_currentPlayer != null)
                        {
                            _currentPlayer.Pause = false;
                        }
                        else
                        {
                            _backgroundEventLock.Set();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Воспроизвести звук, не взиамодействует с фоновой мелодией
        /// </summary>
        /// <param name="sound"></param>
        public void Play(System.IO.Stream sound, bool waitPlayRecord = true, float? volume = null)
        {
            // Fills one buffer sized from the stream's Length, reading from the current position,
            // then plays it through the byte-array overload, so the call blocks.
            var bytes = new byte[sound.Length];
            sound.Read(bytes, 0, bytes.Length);
            Play(bytes, waitPlayRecord, volume);
        }

        /// <summary>
        /// Воспроизвести звук, не взиамодействует с фоновой мелодией
        /// </summary>
        /// <param name="sound">bytes у воспроизводимого звука</param>
        public void Play(byte[] sound, bool waitPlayRecord = true, float? volume = null)
        {
            _logger.Debug("Play sound == null");
            _logger.Debug(sound == null);

            try
            {
                // Blocks the caller: after a 200 ms sleep it loads the sound, plays it, and waits.
                Thread.Sleep(200);
                // Each call puts a new event in the shared field, so StopPlay ends the most recent
                // Play.
                _playResetEvent = new AutoResetEvent(false);
                IRecord record = _managerAudio.LoadOggFile(sound);

                if (record == null)
                {
                    _logger.LoggerState(new Exception("record == null"));
                    return;
                }

                // After the wait is over this flag is set, and a later PlaybackStopped no longer
                // sets the event.
                var stopped = false;
                using (
                    ISoundPlayer player = record.Play(TimeSpan.Zero, volume ?? Volume))
                {
                    player.PlaybackStopped += (s, e) =>
                    {
                        if (!stopped)
                        {
                            _playResetEvent.Set();
                        }

                        if (!e.Null() && !e.Exception.Null())
                        {
                            _logger.LoggerState(e.Exception);
                        }
                    };

                    // Example: a 5-second sound waits at most 8 s; a natural end, an error or
                    // StopPlay ends the wait sooner.
                    _playResetEvent.WaitOne(record.Duration + TimeSpan.FromSeconds(3));
                    player.Played = record.Duration;
                    stopped = true;
                }

            }
            catch (Exception ex)
            {
                _logger.LoggerState(ex);
            }
        }

        /// <summary>
        /// Воспроизвести звук, не взиамодействует с фоновой мелодией
        /// </summary>
        /// <param name="sound">bytes у воспроизводимого звука</param>
        /// <param name="id">Идентификатор вызывающего контрола</param>
        public void Play(byte[] sound, Guid id)
        {
            _logger.Debug("Play sound == null");
            _logger.Debug(sound == null);
            // The work runs on a TaskPool thread, so the caller returns at once. The sound
            // replaces Record, so a later Start or Toggle acts on it.
            UIidentity = id;
            TaskPool.WorkItem(() =>
            {
                try
                {
                    _playResetEvent = new AutoResetEvent(false);
                    Record = _managerAudio.LoadOggFile(sound);
                    if (Record == null)
                    {
                        _logger.LoggerState(new Exception("record == null"));
                        return;
                    }
                    using (
                        ISoundPlayer player = Record.Play(TimeSpan.Zero, Volume))
                    {
                        _currentPlayer = player;
                        player.NextSecond += (s, e) =>
                        {
                            var sp = s as ISoundPlayer;
                            if (sp != null)
                            {
                                OnNextSecond(sp.Played, UIidentity);
                            }
                        };
                        player.PlaybackStopped += player_PlaybackStopped;
                        // Waits for the track length, or less if StopPlay or a playback error sets
                        // the event.
                        _playResetEvent.WaitOne(Record.Duration);
                        // Completion compares only the minutes and seconds parts. A 2:30.4 track
                        // counts as complete when 2:30 has played; a stop at 2:29 raises nothing.
                        if (player.Played.Minutes == Record.Duration.Minutes)
                        {
                            if (player.Played.Seconds == Record.Duration.Seconds)
                            {
                                OnCompletePlay();
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // On failure the event is set, so a wait on it does not run until its timeout.
                    if (_playResetEvent != null)
                    {
                        _playResetEvent.Set();
                    }
                    _logger.LoggerState(ex);
                }
            });
        }

        /// <summary>
        /// При ошибке при воспроизведении записи будет закрыт поток
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void player_PlaybackStopped(object sender, PlaybackStoppedEventArgs e)
        {
            // Only a stop with an error ends the wait early; a normal stop leaves the wait to
            // expire after the track length.
            if (e != null && e.Exception != null)
            {
                _playResetEvent.Set();
                _logger.LoggerState(e.Exception);
            }
        }

        /// <summary>
        /// остановка воспроизведения медиа файла
        /// </summary>
        public void StopPlay()
        {
            // Affects only the Play methods; the background melody and the test melody wait on
            // other locks.
            if (_playResetEvent != null)
            {
                _playResetEvent.Set();
            }
        }

        /// <summary>
        /// освобождение ресурсов и остановка игрока
        /// </summary>
        public void Dispose()
        {
            // Switches the loops to Stop at their next check and releases the single-sound wait.
            // Each player in use is disposed when its own using block ends.
            MelodyState = BackGroundMelodyState.Stop;
            _backgroundEvent.Set();
            _playResetEvent.Set();
            if (_reset != null)
            {
                _reset.Dispose();
            }
        }

        /// <summary>
        /// Приостановка воспроизведения мелодии во время тестового запуска
        /// </summary>
        public void PauseTestBackgroundMelody()
        {
            // Has an effect only while TestRunBackgroundMelody is waiting, because only then is
            // _backgroundPlayer set.
            if (_backgroundPlayer != null)
            {
                _backgroundPlayer.Pause = true;
            }
        }

        /// <summary>
        /// Возобновление воспроизведения мелодии во время тестового запуска
        /// </summary>
        public void PlayTestBackgroundMelody()
        {
            if (_backgroundPlayer != null)
            {
                _backgroundPlayer.Pause = false;
            }
        }

        /// <summary>
        /// Громкость воспроизведения
        /// </summary>
        /// <param name="voluem">Громкость</param>
        public void SetVolum(float voluem)
        {
            // Changes the current player and the test player at once, and keeps the value for
            // later plays that pass no volume.
            if (_currentPlayer != null)
            {
                _currentPlayer.Volume = voluem;
            }

            if (_backgroundPlayer != null)
            {
                _backgroundPlayer.Volume = voluem;
            }

            Volume = voluem;
        }

        /// <summary>
        /// Same players as SetVolum, but the value is stored in EvvetiaVolume rather than Volume.
        /// </summary>
        public void SetEvvetiaVolume(float volume)
        {
            // Because no play method reads EvvetiaVolume, later plays still start at Volume.
            if (_currentPlayer != null)
            {
                _currentPlayer.Volume = volume;
            }

            if (_backgroundPlayer != null)
            {
                _backgroundPlayer.Volume = volume;
            }

            EvvetiaVolume = volume;
        }

        public void PlayTest(byte[] sound)
        {
            try
            {
                // Blocks for the record's length, unless StopBackgroundMelody sets _eventPlayLock
                // earlier. Errors are logged and release that lock.
                IRecord record = _managerAudio.LoadOggFile(sound);
                using (ISoundPlayer player = record.Play())
                {
                    _eventPlayLock.WaitEvent(record.Duration);
                }
            }
            catch (Exception ex)
            {
                _logger.LoggerState(ex);
                if (_eventPlayLock.IsLock)
                {
                    _eventPlayLock.Set();
                }
            }
        }

        public void TestRunBackgroundMelody(byte[] buffer)
        {
            // Blocks for the test melody's length. While it waits, _backgroundPlayer lets the
            // pause, resume and volume methods and IsRunBackgroundMelody reach the player; the
            // field is cleared after the player is disposed.
            IRecord record = _managerAudio.LoadOggFile(buffer);
            if (record == null)
            {
                _logger.LoggerState(new Exception("record == null"));
                return;
            }

            using (ISoundPlayer player = record.Play(TimeSpan.Zero, Volume))
            {
                _backgroundPlayer = player;
                player.PlaybackStopped += (s, e) =>
                {
                    // Any stop, with or without an error, releases the wait, so the method returns
                    // as soon as playback ends.
                    if (_reset.IsLock)
                    {
                        _reset.Set();
                    }

                    if (!e.Null() && !e.Exception.Null())
                    {
                        _logger.LoggerState(e.Exception);
                    }
                };
                _reset.WaitEvent(record.Duration);
            }

            _backgroundPlayer = null;
        }

        /// <summary>
        /// Проверка, что воспроизводится тестовая фоновая мелодия
        /// </summary>
        /// <returns></returns>
        public bool IsRunBackgroundMelody()
        {
            return _backgroundPlayer != null;
        }

        public void StopBackgroundMelody()
        {
            // Ends the test-melody and PlayTest waits only; the background loops and the Play
            // methods are not affected.
            if (_reset != null)
            {
                if (_reset.IsLock)
                {
                    _reset.Set();
                }
            }

            if (_eventPlayLock != null)
            {
                if (_eventPlayLock.IsLock)
                {
                    _eventPlayLock.Set();
                }
            }
        }

        /// <summary>
        /// объект для синхронизированного ожиданий воспроизведения мелодии
        /// </summary>
        private EventHandleLock _eventPlayLock = new EventHandleLock();

    }
}
