using System;
using System.Diagnostics;
using System.IO;
using NAudio.Wave;
using NVorbis;

namespace VoiceApi
{
    /// <summary>
    /// The station's sound: 16 kHz mono; recordings are kept as Ogg Vorbis, encoded with the
    /// oggenc tool and decoded with NVorbis.
    /// </summary>
    internal static class Audio
    {
        public const int SampleRate = 16000;

        public static readonly WaveFormat Format = WaveFormat.CreateIeeeFloatWaveFormat(SampleRate, 1);

        public static TimeSpan OggDuration(byte[] ogg)
        {
            using (var reader = new VorbisReader(new MemoryStream(ogg), true))
                return reader.TotalTime;
        }

        public static OggSampleProvider DecodeOgg(byte[] ogg) => new OggSampleProvider(ogg);

    }

    /// <summary>
    /// Encodes samples to Ogg Vorbis as they come, through the oggenc tool (vorbis-tools)
    /// </summary>
    internal class OggEncoder
    {
        private readonly Process _process;
        private readonly MemoryStream _output = new MemoryStream();
        private readonly System.Threading.Tasks.Task _reading;

        public OggEncoder()
        {
            _process = Process.Start(new ProcessStartInfo("oggenc", $"-Q -r -B 16 -C 1 -R {Audio.SampleRate} --raw-endianness 0 -o - -")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            _reading = _process.StandardOutput.BaseStream.CopyToAsync(_output);
        }

        public void Write(float[] samples, int count)
        {
            var pcm = new byte[count * 2];
            for (var i = 0; i < count; i++)
            {
                var value = (short)(Math.Max(-1f, Math.Min(1f, samples[i])) * short.MaxValue);
                pcm[2 * i] = (byte)value;
                pcm[2 * i + 1] = (byte)(value >> 8);
            }
            _process.StandardInput.BaseStream.Write(pcm, 0, pcm.Length);
        }

        public byte[] Finish()
        {
            _process.StandardInput.Close();
            _reading.Wait();
            _process.WaitForExit();
            if (_process.ExitCode != 0)
                throw new IOException($"oggenc завершился с кодом {_process.ExitCode}");
            _process.Dispose();
            return _output.ToArray();
        }

        public void Cancel()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }
    }

    /// <summary>
    /// Samples of Ogg Vorbis data, with the position in time
    /// </summary>
    internal class OggSampleProvider : ISampleProvider
    {
        private readonly VorbisReader _reader;

        public OggSampleProvider(byte[] ogg)
        {
            _reader = new VorbisReader(new MemoryStream(ogg), true);
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(_reader.SampleRate, _reader.Channels);
        }

        public WaveFormat WaveFormat { get; }

        private bool _ended;

        /// <summary>
        /// A position at or past the end ends the playback; there is nothing to seek
        /// </summary>
        public TimeSpan Position
        {
            get => _reader.TimePosition;
            set
            {
                _ended = value >= _reader.TotalTime;
                if (!_ended)
                    _reader.TimePosition = value;
            }
        }

        public int Read(float[] buffer, int offset, int count) => _ended ? 0 : _reader.ReadSamples(buffer, offset, count);
    }
}
