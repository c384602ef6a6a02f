using System;
using System.Collections.Generic;
using System.IO;

namespace VoiceApi
{
    /// <summary>
    /// Звуковые устройства станции и экзамены в папках записей
    /// </summary>
    public interface IExamManager : IDisposable
    {
        event LevelUpdatedEventHandler LevelUpdated;
        event EventHandler<HardwareStateChangedEventArgs> RecordingStateChanged;
        event EventHandler<HardwareStateChangedEventArgs> PlaybackStateChanged;
        event EventHandler<CheckDiskProgressEventArgs> CheckDiskProgress;
        event EventHandler<CheckDiskFinishedEventArgs> CheckDiskFinished;

        bool HasRecorders { get; }
        bool HasPlayers { get; }
        HardwareState RecordingState { get; }
        HardwareState PlaybackState { get; }

        void StartRecording();
        void StopRecording();
        void StartPlayback();
        void StopPlayback();

        /// <summary>
        /// date - yyyy.MM.dd
        /// </summary>
        IExam CreateExam(string folder, int region, int subject, string subjectName, string date, string ppe, string auditory, string place);
        IExam LoadExam(string folder);
        IRecord LoadOggFile(byte[] ogg);
        IDeviceSelector CreateDeviceSelector();

        /// <summary>
        /// Checks the exams exported to the drive; reports each folder, then the end
        /// </summary>
        void CheckDisk(DriveInfo drive);

        /// <summary>
        /// Errors of the exported exam in the folder; empty when it is whole
        /// </summary>
        List<string> CheckFolder(string folder);

        void PrintBlank(DriveInfo drive, int region, string ppe, bool overwrite);
        void PrintProtocol(DriveInfo drive, int region, string ppe, bool overwrite, int answers);
    }

    /// <summary>
    /// Экзамен: папка с header.xd и записями участников
    /// </summary>
    public interface IExam : IEnumerable<IPerson>
    {
        event EventHandler<ExportProgressEventArgs> ExportProgress;

        int Count { get; }
        IPerson this[int index] { get; }
        IPerson this[string evvetiaNumber] { get; }
        string Path { get; }
        bool HasErrors { get; }
        bool TotalyBroken { get; }
        int Region { get; }
        int Subject { get; }
        string Date { get; }
        string Ppe { get; }
        string Auditory { get; }
        string Place { get; }

        IExamRecorder StartRecording();

        /// <summary>
        /// Copies the exam to &lt;drive&gt;/exam/&lt;region&gt;-&lt;subject&gt;-&lt;date&gt;-&lt;ppe&gt;-&lt;auditory&gt;-&lt;place&gt;
        /// </summary>
        void Export(DriveInfo drive);
    }

    /// <summary>
    /// Записи участника по их номерам
    /// </summary>
    public interface IPerson : IReadOnlyDictionary<int, IRecord>
    {
        string Evvetia { get; }
    }

    public interface IRecord
    {
        TimeSpan Duration { get; }
        DateTime StartTime { get; }
        bool HasErrors { get; }

        /// <summary>
        /// Имя файла записи в папке экзамена
        /// </summary>
        string Name { get; }

        int Photo { get; set; }

        ISoundPlayer Play();
        ISoundPlayer Play(TimeSpan from, float volume);

        /// <summary>
        /// Writes the record as an Ogg Vorbis file
        /// </summary>
        void ExportOgg(string file);
    }

    public interface IExamRecorder
    {
        ISoundRecorder Record(string evvetiaNo, string personVariant, bool isOvz, int recordNum, TimeSpan maxLength);
    }

    public interface ISoundRecorder : IDisposable
    {
        event NextEventHandler NextSecond;
        event EventHandler<RecordCompleteEventArgs> RecordComplete;

        /// <summary>
        /// Ends the recording, writes its file and the exam header, and returns the record
        /// </summary>
        IRecord Stop();
    }

    public interface ISoundPlayer : IDisposable
    {
        event NextEventHandler NextSecond;
        event EventHandler<PlaybackStoppedEventArgs> PlaybackStopped;

        TimeSpan Played { get; set; }
        bool Pause { set; }
        float Volume { set; }

        void Stop();
    }

    public interface IDeviceSelector : IDisposable
    {
        string SelectedDevice { get; set; }

        List<string> GetDevices();

        /// <summary>
        /// Keeps the selected device in voiceapi.config
        /// </summary>
        void Save();
    }
}
