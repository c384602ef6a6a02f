/*
 * Holds at most one Microphone. Its sample callback feeds both a level event and an internal
 * raw-sample event. RecordingState and PlaybackState change on each start and stop, and each
 * change is announced with any exception attached. Exams are folders holding ExamHeader's file:
 * CreateExam writes the header, and LoadExam reads it. CheckDisk scans a drive's exam folders on a
 * task, running CheckFolder on each and raising one progress event per folder and one final event.
 * Devices come from VoiceApiConfig, and DeviceSelector can change only the recorder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SoundDevices;

namespace VoiceApi.Controllers
{
    /// <summary>
    /// The station's sound devices, chosen in voiceapi.config, and its exams. The microphone runs
    /// from StartRecording to StopRecording: its level is reported all that time, and a recorder
    /// takes its samples while it records.
    /// </summary>
    public class ExamManager : IExamManager
    {
        /// <summary>
        /// SaveConfig writes here, even when Load read the fallback file beside the assembly
        /// instead.
        /// </summary>
        private readonly string _configPath;
        private readonly VoiceApiConfig _config;
        /// <summary>
        /// Null while not recording. StartRecording creates it, and StopRecording and Dispose
        /// release it.
        /// </summary>
        private Microphone _microphone;

        public ExamManager(string configPath)
        {
            _configPath = configPath;
            _config = VoiceApiConfig.Load(configPath);
        }

        public event LevelUpdatedEventHandler LevelUpdated;
        public event EventHandler<HardwareStateChangedEventArgs> RecordingStateChanged;
        public event EventHandler<HardwareStateChangedEventArgs> PlaybackStateChanged;
        public event EventHandler<CheckDiskProgressEventArgs> CheckDiskProgress;
        public event EventHandler<CheckDiskFinishedEventArgs> CheckDiskFinished;

        /// <summary>
        /// Raised after LevelUpdated for the same buffer.
        /// </summary>
        internal event Action<float[]> SamplesRecorded;

        /// <summary>
        /// Both read AudioHardware on each access; no device list is cached here.
        /// </summary>
        public bool HasRecorders => AudioHardware.Microphones.Count > 0;
        public bool HasPlayers => AudioHardware.Speakers.Count > 0;
        public HardwareState RecordingState { get; private set; } = HardwareState.Stopped;
        public HardwareState PlaybackState { get; private set; } = HardwareState.Stopped;

        /// <summary>
        /// An empty config entry falls back to the first device, or to null when there is none. A
        /// configured name is used even if that device is absent.
        /// </summary>
        internal string RecorderDevice => string.IsNullOrEmpty(_config.Recorder) ? AudioHardware.Microphones.FirstOrDefault() : _config.Recorder;
        internal string PlayerDevice => string.IsNullOrEmpty(_config.Player) ? AudioHardware.Speakers.FirstOrDefault() : _config.Player;

        public void StartRecording()
        {
            // Any open microphone is released first, so a repeated call reports Stopped and then
            // Idle rather than opening a second device.
            StopRecording();
            try
            {
                // Failures in this block are not thrown. They become the Error state, with the
                // exception in the event. If Start throws, _microphone stays set, so a later
                // StopRecording still releases it.
                if (!HasRecorders)
                    throw new RecordersNotFoundException();
                _microphone = new Microphone(RecorderDevice, Audio.Format);
                _microphone.SamplesAvailable += OnSamples;
                _microphone.Start();
                // Idle is reported once Start has returned without an exception.
                SetRecordingState(HardwareState.Idle, null);
            }
            catch (Exception e)
            {
                SetRecordingState(HardwareState.Error, e);
            }
        }

        public void StopRecording()
        {
            // Nothing is raised when no microphone is open, so a second stop is silent.
            if (_microphone == null)
                return;
            _microphone.Dispose();
            _microphone = null;
            SetRecordingState(HardwareState.Stopped, null);
        }

        public void StartPlayback()
        {
            if (!HasPlayers)
            {
                SetPlaybackState(HardwareState.Error, new PlayersNotFoundExeption());
                return;
            }
            try
            {
                // Opening and disposing Speakers only checks that the device opens. Nothing is
                // kept or played.
                new Speakers(PlayerDevice).Dispose();
                SetPlaybackState(HardwareState.Idle, null);
            }
            catch (Exception e)
            {
                SetPlaybackState(HardwareState.Error, e);
            }
        }

        /// <summary>
        /// Unlike StopRecording, this always raises the event, even when playback is already
        /// Stopped.
        /// </summary>
        public void StopPlayback() => SetPlaybackState(HardwareState.Stopped, null);

        public IExam CreateExam(string folder, int region, int subject, string subjectName, string date, string ppe, string auditory, string place)
        {
            // CreateDirectory does not fail when the folder already exists.
            Directory.CreateDirectory(folder);
            var header = new ExamHeader
            {
                Region = region, Subject = subject, SubjectName = subjectName, Date = date, Ppe = ppe, Auditory = auditory, Place = place
            };
            header.Write(folder);
            return new Exam(this, folder, header);
        }

        /// <summary>
        /// Exceptions from ExamHeader.Read reach the caller here, unlike in CheckFolder.
        /// </summary>
        public IExam LoadExam(string folder) => new Exam(this, folder, ExamHeader.Read(folder));

        public IRecord LoadOggFile(byte[] ogg) => new Record(this, ogg);

        public IDeviceSelector CreateDeviceSelector() => new DeviceSelector(this);

        public void CheckDisk(DriveInfo drive)
        {
            // Runs on a thread-pool task, so CheckDisk returns at once and both events are raised
            // off the caller's thread.
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    // Only direct subfolders of exam at the drive root that hold the header file
                    // are checked. With no such folder, CheckDiskFinished arrives with no progress
                    // events.
                    var examRoot = Path.Combine(drive.RootDirectory.FullName, "exam");
                    var folders = Directory.Exists(examRoot)
                        ? Directory.GetDirectories(examRoot).Where(x => File.Exists(Path.Combine(x, ExamHeader.FileName))).ToList()
                        : new List<string>();
                    for (var i = 0; i < folders.Count; i++)
                    {
                        var errors = CheckFolder(folders[i]);
                        // CurrentDirecotory counts from 1: with 3 folders the events carry 1, 2
                        // and 3, each with TotalDirectories 3.
                        CheckDiskProgress?.Invoke(this, new CheckDiskProgressEventArgs
                        {
                            TotalDirectories = folders.Count,
                            CurrentDirecotory = i + 1,
                            CurrentDirecotoryPath = folders[i],
                            Errors = errors,
                            HasErrors = errors.Any()
                        });
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Raised once, with null when the scan ended normally. An exception from a
                // progress handler also ends the scan and arrives here.
                CheckDiskFinished?.Invoke(this, new CheckDiskFinishedEventArgs(error));
            });
        }

        /// <summary>
        /// Every record of header.xd must be there and decode to its length
        /// </summary>
        public List<string> CheckFolder(string folder)
        {
            var errors = new List<string>();
            ExamHeader header;
            try
            {
                // An unreadable header yields a single error and ends the check, since the records
                // are listed in it.
                header = ExamHeader.Read(folder);
            }
            catch (Exception e)
            {
                errors.Add($"{ExamHeader.FileName}: {e.Message}");
                return errors;
            }
            foreach (var entry in header.Records)
            {
                var record = new Record(this, Path.Combine(folder, entry.Name), entry);
                try
                {
                    // A missing or undecodable file throws, and the exception becomes that
                    // record's error.
                    var length = Audio.OggDuration(record.ReadOgg());
                    // A difference above one second is an error. For an entry of 60000 ms, 61.2 s
                    // decoded gives 1200 and fails, while 60.8 s gives 800 and passes.
                    if (Math.Abs(length.TotalMilliseconds - entry.DurationMs) > 1000)
                        errors.Add($"{entry.Name}: длительность {length} вместо {record.Duration}");
                }
                catch (Exception e)
                {
                    errors.Add($"{entry.Name}: {e.Message}");
                }
            }
            return errors;
        }

        public void PrintBlank(DriveInfo drive, int region, string ppe, bool overwrite) =>
            Reports.PrintBlank(drive, region, ppe, overwrite);

        public void PrintProtocol(DriveInfo drive, int region, string ppe, bool overwrite, int answers) =>
            Reports.PrintProtocol(drive, region, ppe, overwrite, answers);

        /// <summary>
        /// A deliberate release of the microphone, not a device that stopped: no state is reported
        /// </summary>
        public void Dispose()
        {
            _microphone?.Dispose();
            _microphone = null;
            RecordingState = HardwareState.Stopped;
        }

        internal void SaveConfig(string recorder)
        {
            // Only Recorder changes; Player keeps its loaded value.
            _config.Recorder = recorder;
            _config.Save(_configPath);
        }

        private void OnSamples(object sender, float[] samples)
        {
            // Takes the peak absolute sample, capped at 1: samples 0.2, -0.7 and 0.5 give 0.7, a
            // clipped 1.3 gives 1, and an empty buffer gives 0.
            var peak = samples.Length == 0 ? 0 : samples.Max(x => Math.Abs(x));
            LevelUpdated?.Invoke(this, new LevelUpdatedEventArgs(Math.Min(1f, peak)));
            SamplesRecorded?.Invoke(samples);
        }

        private void SetRecordingState(HardwareState state, Exception e)
        {
            RecordingState = state;
            RecordingStateChanged?.Invoke(this, new HardwareStateChangedEventArgs(state, e));
        }

        private void SetPlaybackState(HardwareState state, Exception e)
        {
            PlaybackState = state;
            PlaybackStateChanged?.Invoke(this, new HardwareStateChangedEventArgs(state, e));
        }
    }

    /// <summary>
    /// voiceapi.config: the chosen recording and playback devices; empty - the first device
    /// </summary>
    [XmlRoot("VoiceApi")]
    public class VoiceApiConfig
    {
        public string Recorder { get; set; }
        public string Player { get; set; }

        public static VoiceApiConfig Load(string path)
        {
            // A missing path falls back to voiceapi.config beside the assembly. If that is missing
            // too, the fields stay empty, which means the first devices.
            var file = File.Exists(path) ? path : Path.Combine(Path.GetDirectoryName(typeof(VoiceApiConfig).Assembly.Location), "voiceapi.config");
            if (!File.Exists(file))
                return new VoiceApiConfig();
            // A malformed file throws out of Load, and so out of the ExamManager constructor.
            using (var stream = File.OpenRead(file))
                return (VoiceApiConfig)new XmlSerializer(typeof(VoiceApiConfig)).Deserialize(stream);
        }

        public void Save(string path)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(VoiceApiConfig)).Serialize(stream, this);
        }
    }

    internal class DeviceSelector : IDeviceSelector
    {
        private readonly ExamManager _manager;

        public DeviceSelector(ExamManager manager)
        {
            _manager = manager;
            // Starts from the recorder in use: the configured name, or the first microphone.
            SelectedDevice = manager.RecorderDevice;
        }

        public string SelectedDevice { get; set; }

        public List<string> GetDevices() => AudioHardware.Microphones.ToList();

        /// <summary>
        /// Only the config changes. An open microphone keeps its device until StartRecording opens
        /// one again.
        /// </summary>
        public void Save() => _manager.SaveConfig(SelectedDevice);

        public void Dispose()
        {
        }
    }
}
