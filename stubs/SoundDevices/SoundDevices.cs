// Stand-in for the station's sound hardware, which these machines lack: one microphone that
// delivers samples at real time from the WAV file named by the environment variable
// VOICE_STANDIN_MICROPHONE_WAV (looped), or silence, and one set of speakers that consume samples at
// real time and discard them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace SoundDevices
{
    public static class AudioHardware
    {
        public const string MicrophoneWavVariable = "VOICE_STANDIN_MICROPHONE_WAV";

        public static IReadOnlyList<string> Microphones { get; } = new[] { "Микрофон (стенд)" };

        public static IReadOnlyList<string> Speakers { get; } = new[] { "Динамики (стенд)" };

        /// <summary>
        /// Runs step every 50 ms of real time with the number of samples that time holds, until
        /// step returns false or the token is cancelled.
        /// </summary>
        internal static Thread RealTime(int sampleRate, CancellationToken token, Func<int, bool> step)
        {
            var thread = new Thread(() =>
            {
                var clock = Stopwatch.StartNew();
                long done = 0;
                while (!token.IsCancellationRequested)
                {
                    Thread.Sleep(50);
                    var due = clock.ElapsedMilliseconds * sampleRate / 1000;
                    if (due > done && !step((int)(due - done)))
                        break;
                    done = due;
                }
            }) { IsBackground = true };
            thread.Start();
            return thread;
        }
    }

    public class Microphone : IDisposable
    {
        private readonly WaveFormat _format;
        private CancellationTokenSource _running;

        public Microphone(string device, WaveFormat format)
        {
            if (!((IList<string>)AudioHardware.Microphones).Contains(device))
                throw new IOException($"Нет устройства записи {device}");
            _format = format;
        }

        /// <summary>
        /// Mono samples of the format asked for, raised on the device's thread
        /// </summary>
        public event EventHandler<float[]> SamplesAvailable;

        public void Start()
        {
            if (_running != null)
                return;
            var source = OpenSource();
            var running = _running = new CancellationTokenSource();
            AudioHardware.RealTime(_format.SampleRate, running.Token, count =>
            {
                var buffer = new float[count];
                var read = 0;
                while (read < count)
                {
                    var n = source.Read(buffer, read, count - read);
                    if (n == 0)
                    {
                        source = OpenSource();
                        n = source.Read(buffer, read, count - read);
                        if (n == 0)
                            break;
                    }
                    read += n;
                }
                SamplesAvailable?.Invoke(this, buffer);
                return true;
            });
        }

        public void Stop()
        {
            _running?.Cancel();
            _running = null;
        }

        public void Dispose() => Stop();

        private ISampleProvider OpenSource()
        {
            var file = Environment.GetEnvironmentVariable(AudioHardware.MicrophoneWavVariable);
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return new SilenceProvider(WaveFormat.CreateIeeeFloatWaveFormat(_format.SampleRate, 1)).ToSampleProvider();

            ISampleProvider samples = new WaveFileReader(file).ToSampleProvider();
            if (samples.WaveFormat.Channels == 2)
                samples = new StereoToMonoSampleProvider(samples);
            if (samples.WaveFormat.SampleRate != _format.SampleRate)
                samples = new WdlResamplingSampleProvider(samples, _format.SampleRate);
            return samples;
        }
    }

    public class Speakers : IDisposable
    {
        private CancellationTokenSource _running;

        public Speakers(string device)
        {
            if (!((IList<string>)AudioHardware.Speakers).Contains(device))
                throw new IOException($"Нет устройства воспроизведения {device}");
        }

        /// <summary>
        /// The source has ended, or Stop was called
        /// </summary>
        public event EventHandler Stopped;

        /// <summary>
        /// Consumes the source at real time on the device's thread
        /// </summary>
        public void Play(ISampleProvider source)
        {
            Stop();
            var running = _running = new CancellationTokenSource();
            var channels = source.WaveFormat.Channels;
            AudioHardware.RealTime(source.WaveFormat.SampleRate, running.Token, count =>
            {
                var buffer = new float[count * channels];
                if (source.Read(buffer, 0, buffer.Length) > 0)
                    return true;
                running.Cancel();
                Stopped?.Invoke(this, EventArgs.Empty);
                return false;
            });
        }

        public void Stop()
        {
            var running = _running;
            _running = null;
            if (running == null || running.IsCancellationRequested)
                return;
            running.Cancel();
            Stopped?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() => Stop();
    }
}
