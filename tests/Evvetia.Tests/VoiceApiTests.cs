/*
 * Exercises the voice API end to end through ExamManager. Each test records, reloads, exports,
 * plays or decodes audio in its own temporary folder, with the exam code taken from a random
 * four-digit value. The constructor writes a one-second 440 Hz, 16 kHz mono tone and points the
 * variable named by AudioHardware.MicrophoneWavVariable at it, so recordings made here capture
 * that tone. RecordAnswer does the common setup: it starts the devices, creates an exam and
 * records one answer for later checks. Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using NVorbis;
using SoundDevices;
using VoiceApi;
using VoiceApi.Controllers;
using VoiceApi.Util;
using Xunit;

namespace Evvetia.Tests
{
    public class VoiceApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and its own
        /// random code.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly string _ppe = new Random().Next(1000, 9999).ToString();

        public VoiceApiTests()
        {
            // The stand-in microphone plays a 440 Hz tone at half scale.
            var tone = Path.Combine(_folder, "tone.wav");
            WaveFileWriter.CreateWaveFile16(tone, new SignalGenerator(16000, 1) { Frequency = 440, Gain = 0.5 }.Take(TimeSpan.FromSeconds(1)));
            Environment.SetEnvironmentVariable(AudioHardware.MicrophoneWavVariable, tone);
        }

        private IExam RecordAnswer(ExamManager manager, TimeSpan length)
        {
            var idle = new ManualResetEventSlim();
            // The handler is attached before StartRecording so that an Idle state raised during
            // the start is not missed.
            manager.RecordingStateChanged += (s, e) => { if (e.NewState == HardwareState.Idle) idle.Set(); };
            manager.StartRecording();
            Assert.True(idle.Wait(2000));

            var exam = manager.CreateExam(Path.Combine(_folder, "exam"), 77, 29, "Английский язык", "2027.06.04", _ppe, "0007", "003");
            var complete = new ManualResetEventSlim();
            // The recorder runs for length and raises RecordComplete. The wait allows six extra
            // seconds for it.
            using (var recorder = exam.StartRecording().Record("1234567", "301", false, 1, length))
            {
                recorder.RecordComplete += (s, e) => complete.Set();
                Assert.True(complete.Wait(length + TimeSpan.FromSeconds(6)));
                recorder.Stop();
            }
            return exam;
        }

        [Fact]
        public void AnswerRecordedLoadedAgainAndExported()
        {
            using (var manager = new ExamManager(Path.Combine(_folder, "voiceapi.config")))
            {
                var exam = RecordAnswer(manager, TimeSpan.FromSeconds(2));

                var loaded = manager.LoadExam(exam.Path);
                var record = loaded["1234567"][1];
                Assert.Equal(TimeSpan.FromSeconds(2), record.Duration);
                Assert.False(loaded.HasErrors);
                Assert.True(File.Exists(Path.Combine(exam.Path, "1234567_1.audio")));

                var drive = new DriveInfo(_folder);
                // Export writes to the root of the drive that holds the temp folder. The folder
                // name joins 77 and 29, the date with its dots removed, the random code, 0007 and
                // 003, separated by hyphens.
                var exported = Path.Combine(drive.RootDirectory.FullName, "exam", $"77-29-20270604-{_ppe}-0007-003");
                try
                {
                    // The first export must succeed and leave a folder that CheckFolder finds no
                    // problems with. A second export of the same exam must throw
                    // DuplicateExportException.
                    loaded.Export(drive);
                    Assert.True(File.Exists(Path.Combine(exported, "1234567_1.audio")));
                    Assert.Empty(manager.CheckFolder(exported));

                    Assert.Throws<DuplicateExportException>(() => loaded.Export(drive));
                }
                finally
                {
                    // The export folder lies outside the temp folder, so Dispose would not delete
                    // it.
                    if (Directory.Exists(exported))
                        Directory.Delete(exported, true);
                }
            }
        }

        /// <summary>
        /// The station stops an answer from its recording worker and reads the exam at once: the
        /// exam read holds the answer once it is stored
        /// </summary>
        [Fact]
        public void AnswerStoppedByAnotherThreadIsInTheExamReadMeanwhile()
        {
            using (var manager = new ExamManager(Path.Combine(_folder, "voiceapi.config")))
            {
                manager.StartRecording();
                var exam = manager.CreateExam(Path.Combine(_folder, "exam"), 77, 29, "Английский язык", "2027.06.04", _ppe, "0007", "003");
                var recorder = exam.StartRecording().Record("1234567", "301", false, 1, TimeSpan.FromSeconds(30));
                // Stops the recording on another thread after about 1.5 seconds while this thread
                // reads the exam.
                var stopping = System.Threading.Tasks.Task.Run(() =>
                {
                    Thread.Sleep(1500);
                    using (recorder)
                        recorder.Stop();
                });

                // The 1 to 3 second range allows for timing around the 1.5 second stop.
                Assert.InRange(exam["1234567"][1].Duration.TotalSeconds, 1, 3);
                // Wait rethrows any exception thrown by the stopping task.
                stopping.Wait();
            }
        }

        /// <summary>
        /// Releasing the devices at the end of the exam is no device failure; a microphone that stops
        /// is one
        /// </summary>
        [Fact]
        public void ReleasedMicrophoneReportsNoStoppedDevice()
        {
            var states = new System.Collections.Concurrent.ConcurrentQueue<HardwareState>();
            using (var manager = new ExamManager(Path.Combine(_folder, "voiceapi.config")))
            {
                manager.RecordingStateChanged += (s, e) => states.Enqueue(e.NewState);
                manager.StartRecording();
                // Disposing adds no state, so only the Idle from the start is queued. The manager
                // is then started again, and the using block disposes it a second time.
                manager.Dispose();
                Assert.Equal(new[] { HardwareState.Idle }, states.ToArray());

                manager.StartRecording();
                manager.StopRecording();
                Assert.Equal(new[] { HardwareState.Idle, HardwareState.Idle, HardwareState.Stopped }, states.ToArray());
            }
        }

        /// <summary>
        /// The test recording's prompt plays to its end; a prompt moved to its end (as the station
        /// ends a voice prompt) stops at once
        /// </summary>
        [Fact]
        public void TestRecordingPromptPlaysToItsEndOrStopsMovedThere()
        {
            // Loads the TestRecord1 resource bytes as the prompt.
            var prompt = (byte[])new System.Resources.ResourceManager("Evvetia.Voice.Client.Core.Resources.Waves",
                typeof(Evvetia.Voice.Client.Core.Core.Loggers.Events).Assembly).GetObject("TestRecord1");
            using (var manager = new ExamManager(Path.Combine(_folder, "voiceapi.config")))
            {
                var record = manager.LoadOggFile(prompt);
                // The prompt plays once in full and once with Played set to its duration. The
                // second run must stop within one second, not after playing to the end.
                foreach (var movedToEnd in new[] { false, true })
                {
                    var stopped = new ManualResetEventSlim();
                    using (var player = record.Play())
                    {
                        player.PlaybackStopped += (s, e) => stopped.Set();
                        if (movedToEnd)
                            player.Played = record.Duration;
                        Assert.True(stopped.Wait(movedToEnd ? TimeSpan.FromSeconds(1) : record.Duration + TimeSpan.FromSeconds(2)));
                    }
                }
            }
        }

        [Fact]
        public void RecordingDecodedThroughWeakCryptedStreamGivesTheSamplesBack()
        {
            using (var manager = new ExamManager(Path.Combine(_folder, "voiceapi.config")))
            {
                var exam = RecordAnswer(manager, TimeSpan.FromSeconds(1));

                using (var decoded = new WeakCryptedStream(File.OpenRead(Path.Combine(exam.Path, "1234567_1.audio"))))
                using (var vorbis = new VorbisReader(decoded, false))
                {
                    // 16000 samples hold one second at 16 kHz.
                    var samples = new float[16000];
                    var read = vorbis.ReadSamples(samples, 0, samples.Length);
                    // Leaves out the first 1000 samples so the start of the stream does not count.
                    // A sine of amplitude 0.5 has an RMS of 0.5/√2 ≈ 0.354, which lies inside 0.3
                    // to 0.4.
                    var rms = Math.Sqrt(samples.Take(read).Skip(1000).Select(x => x * x).Average());
                    // Pairs each sample with the next one and counts rises from below zero to zero
                    // or above, which is about one per cycle.
                    var crossings = samples.Take(read).Zip(samples.Skip(1).Take(read - 1), (a, b) => a < 0 && b >= 0).Count(x => x);

                    Assert.Equal(16000, vorbis.SampleRate);
                    Assert.InRange(rms, 0.3, 0.4);
                    // Scales the count to crossings per second. With 16000 samples read, 440
                    // crossings give 440, inside 420 to 460.
                    Assert.InRange(crossings * 16000.0 / read, 420, 460);
                }
            }
        }

        public void Dispose()
        {
            // Deletes the folder and everything written into it.
            Directory.Delete(_folder, true);
        }
    }
}
