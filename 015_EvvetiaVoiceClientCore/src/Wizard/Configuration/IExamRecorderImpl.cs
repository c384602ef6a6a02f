/*
 * Recording backend for the exam. It is initialized with an ExamInfo, records numbered answers,
 * plays them back, lists and selects audio devices, and loads, checks and removes test exams in a
 * folder. Progress comes out through events for level, each second, record completion and playback
 * stop, and failures raise OnException. It is IDisposable, so its owner must end its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public interface IExamRecorderImpl : IDisposable
    {
        event LevelUpdatedEventHandler LevelUpdated;
        event NextEventHandler NextSecond;
        event Action<TimeSpan> SoundRecorderOnRecordComplete;
        event Action<TimeSpan> SoundPlayerOnPlaybackStopped;

        event Action OnException;
        TimeSpan RecordDuration { get; }
        void StopRecorder();
        void TestRecordDispose();
        event Action StartTimer;
        event Action OnNextStep;
        IExamManager ExamManager { get; }
        Task Play();

        void Initialize(ExamInfo examInfo);

        IExam CurrentExam { get; }
        bool HasRecorders { get; }
        void StopPlay();
        void StopRecord();

        /// <summary>
        /// selectedVariant is -1 when the caller passes no variant; recordLength gives the TimeSpan
        /// for that record number.
        /// </summary>
        void Record(
            string evvetiaNumber,
            int recordNum,
            string personVariant,
            TimeSpan recordLength,
            int selectedVariant = -1);

        string TestFolder { get; }
        bool TestExamManager(string folder);
        void SaveTestExamRecord(string file);
        string GetSelectedDevice();
        List<string> GetDevices();
        IDeviceSelector SelectDevice(string device);
        void ReadyRecording();
        bool IsTestExam();
        void LoadTestExam(string folder);
        void RemoveTestExam();
        IExam LoadExam(string folder, bool init);
        IRecord PlayMusic(byte[] buffer);

        IExamManager ManagerAudio();

        event Action<TimeSpan> SoundPlayerOnPlaybackStoppedBackground;

        void Delete(ExamInfo examInfo);

        int PhotoNumber { get; set; }

        void CloseErrorWindow();

        bool Repair();
    }
}
