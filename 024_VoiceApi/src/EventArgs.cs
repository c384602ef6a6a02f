/*
 * Delegates, a hardware state enum, event data and exceptions shared by the voice API. All the
 * event data types are read-only except CheckDiskProgressEventArgs, which the disk check fills
 * with an initializer.
 */
using System;
using System.Collections.Generic;

namespace VoiceApi
{
    public delegate void LevelUpdatedEventHandler(object sender, LevelUpdatedEventArgs e);

    public delegate void NextEventHandler(object sender, NextEventArgs e);

    /// <summary>
    /// ExamManager starts both states at Stopped, sets Idle after a successful start, and sets
    /// Error with the exception carried in the state event.
    /// </summary>
    public enum HardwareState
    {
        Stopped,
        Idle,
        Error,
        TimeOut
    }

    /// <summary>
    /// Уровень сигнала микрофона, от 0 до 1
    /// </summary>
    public class LevelUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// No clamping is done here. ExamManager caps the peak at 1 before passing it.
        /// </summary>
        public LevelUpdatedEventArgs(float level) => Level = level;

        public float Level { get; }
    }

    public class NextEventArgs : EventArgs
    {
        public NextEventArgs(TimeSpan time) => Time = time;

        public TimeSpan Time { get; }
    }

    public class RecordCompleteEventArgs : EventArgs
    {
        public RecordCompleteEventArgs(IRecord record) => Record = record;

        public IRecord Record { get; }
    }

    public class PlaybackStoppedEventArgs : EventArgs
    {
        public PlaybackStoppedEventArgs(Exception exception) => Exception = exception;

        public Exception Exception { get; }
    }

    public class HardwareStateChangedEventArgs : EventArgs
    {
        public HardwareStateChangedEventArgs(HardwareState newState, Exception exception)
        {
            NewState = newState;
            Exception = exception;
        }

        public HardwareState NewState { get; }
        public Exception Exception { get; }
    }

    public class ExportProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are byte counts. Nothing here checks that the current count stays within the
        /// total.
        /// </summary>
        public ExportProgressEventArgs(long currentBytes, long totalBytes)
        {
            CurrentBytes = currentBytes;
            TotalBytes = totalBytes;
        }

        public long CurrentBytes { get; }
        public long TotalBytes { get; }
    }

    public class CheckDiskProgressEventArgs : EventArgs
    {
        /// <summary>
        /// TotalDirectories is the number of exam folders found. CurrentDirecotory is the 1-based
        /// index of the folder just checked.
        /// </summary>
        public int TotalDirectories { get; set; }
        public int CurrentDirecotory { get; set; }
        public string CurrentDirecotoryPath { get; set; }
        /// <summary>
        /// CheckFolder's list, with one message per bad header or record. HasErrors is true exactly
        /// when the list is non-empty.
        /// </summary>
        public IEnumerable<string> Errors { get; set; }
        public bool HasErrors { get; set; }
    }

    public class CheckDiskFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the disk check ended without an exception.
        /// </summary>
        public CheckDiskFinishedEventArgs(Exception error) => Error = error;

        public Exception Error { get; }
    }

    /// <summary>
    /// ExamManager never throws this out of StartRecording. It arrives as the exception of the
    /// Error state.
    /// </summary>
    public class RecordersNotFoundException : Exception
    {
        public RecordersNotFoundException() : base("Устройства записи не найдены") { }
    }

    /// <summary>
    /// StartPlayback passes this to the Error state event rather than throwing it.
    /// </summary>
    public class PlayersNotFoundExeption : Exception
    {
        public PlayersNotFoundExeption() : base("Устройства воспроизведения не найдены") { }
    }

    public class DeviceUnpluggedException : Exception
    {
        public DeviceUnpluggedException(string device, Exception inner) : base($"Устройство отключено: {device}", inner) { }
    }

    public class PlaybackNotStartedException : Exception
    {
        public PlaybackNotStartedException(Exception inner) : base("Воспроизведение не началось", inner) { }
    }

    public class InsufficientDiskSpaceException : Exception
    {
        /// <summary>
        /// Both sizes are in bytes and appear only in the message.
        /// </summary>
        public InsufficientDiskSpaceException(long needed, long available)
            : base($"Недостаточно места на диске: нужно {needed} байт, свободно {available} байт") { }
    }

    public class DuplicateExportException : Exception
    {
        public DuplicateExportException(string folder) : base($"Экзамен уже экспортирован: {folder}") { }
    }
}
