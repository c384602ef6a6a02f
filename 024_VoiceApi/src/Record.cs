/*
 * Turns a stored recording into sound. Record holds a RecordEntry plus either the path of an
 * encoded .audio file or Ogg bytes already in memory. It decodes the data on each play or export
 * and hands the samples to SoundPlayer. SoundPlayer feeds them through a pause stage and a volume
 * stage to the speakers. It counts the samples read to know the position and raises
 * PlaybackStopped once when the speakers stop.
 */
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using SoundDevices;
using VoiceApi.Util;

using VoiceApi.Controllers;

namespace VoiceApi
{
    /// <summary>
    /// A recording: a .audio file of the exam folder (Ogg Vorbis in WeakCryptedStream) or Ogg data
    /// in memory.
    /// </summary>
    internal class Record : IRecord
    {
        private readonly ExamManager _manager;
        private readonly string _file;
        private byte[] _ogg;

        public Record(ExamManager manager, string file, RecordEntry entry)
        {
            _manager = manager;
            _file = file;
            Entry = entry;
        }

        /// <summary>
        /// A record from memory has no file or name. Its duration is measured from the Ogg data,
        /// and its start is the moment it is made.
        /// </summary>
        public Record(ExamManager manager, byte[] ogg)
        {
            _manager = manager;
            _ogg = ogg;
            Entry = new RecordEntry { DurationMs = (long)Audio.OggDuration(ogg).TotalMilliseconds, StartTime = DateTime.Now };
        }

        public RecordEntry Entry { get; }

        public TimeSpan Duration => TimeSpan.FromMilliseconds(Entry.DurationMs);
        public DateTime StartTime => Entry.StartTime;
        /// <summary>
        /// A file-backed record also counts as broken when its file has gone from the folder. One
        /// from memory has errors only if its entry says so.
        /// </summary>
        public bool HasErrors => Entry.HasErrors || (_file != null && !File.Exists(_file));
        public string Name => Entry.Name;

        public int Photo
        {
            // For records built by Exam or SoundRecorder, the entry is the same object held in
            // Header.Records, so a change is carried by the next header write.
            get => Entry.Photo;
            set => Entry.Photo = value;
        }

        public byte[] ReadOgg()
        {
            if (_ogg != null)
                return _ogg;
            // File data is read and decoded anew on every call; only in-memory data is kept.
            using (var file = new WeakCryptedStream(File.OpenRead(_file)))
            using (var memory = new MemoryStream())
            {
                file.CopyTo(memory);
                return memory.ToArray();
            }
        }

        public ISoundPlayer Play() => Play(TimeSpan.Zero, 1f);

        public ISoundPlayer Play(TimeSpan from, float volume) => new SoundPlayer(_manager, Audio.DecodeOgg(ReadOgg()), from, volume);

        public void ExportOgg(string file) => File.WriteAllBytes(file, ReadOgg());
    }

    /// <summary>
    /// Plays a record on the selected speakers; NextSecond each second of sound played.
    /// </summary>
    internal class SoundPlayer : ISoundPlayer
    {
        private readonly OggSampleProvider _source;
        private readonly VolumeSampleProvider _volume;
        private readonly Speakers _speakers;
        private readonly Timer _timer;
        private long _samples;
        private bool _pause;
        private int _stopped;

        public SoundPlayer(ExamManager manager, OggSampleProvider source, TimeSpan from, float volume)
        {
            _source = source;
            _volume = new VolumeSampleProvider(new PausableProvider(this)) { Volume = volume };
            // A new source stands at its start; a stream of one page can't be sought at all
            if (from > TimeSpan.Zero)
                Played = from;
            _speakers = new Speakers(manager.PlayerDevice);
            _speakers.Stopped += (s, e) => Finish(null);
            _speakers.Play(_volume);
            // The timer first fires after one second and then every second, reporting Played at
            // that moment. While paused, it keeps reporting the same position.
            _timer = new Timer(_ => NextSecond?.Invoke(this, new NextEventArgs(Played)), null, 1000, 1000);
        }

        public event NextEventHandler NextSecond;
        public event EventHandler<PlaybackStoppedEventArgs> PlaybackStopped;

        public TimeSpan Played
        {
            // _samples counts floats of all channels, so 176400 read at 44100 Hz stereo give 2
            // seconds.
            get => TimeSpan.FromSeconds((double)Interlocked.Read(ref _samples) / (_source.WaveFormat.SampleRate * _source.WaveFormat.Channels));
            set
            {
                lock (_source)
                {
                    _source.Position = value;
                    // Whole frames are taken before multiplying by channels: 1.5 s at 22050 Hz
                    // stereo gives 33075 frames, or 66150 samples. The lock keeps the move and the
                    // count from interleaving with a Read.
                    Interlocked.Exchange(ref _samples, (long)(value.TotalSeconds * _source.WaveFormat.SampleRate) * _source.WaveFormat.Channels);
                }
            }
        }

        public bool Pause
        {
            set => _pause = value;
        }

        public float Volume
        {
            set => _volume.Volume = value;
        }

        public void Stop() => _speakers.Stop();

        public void Dispose()
        {
            _speakers.Dispose();
            _timer.Dispose();
        }

        private void Finish(Exception error)
        {
            // Exchange lets only the first caller through, so PlaybackStopped is raised once.
            if (Interlocked.Exchange(ref _stopped, 1) != 0)
                return;
            _timer.Dispose();
            PlaybackStopped?.Invoke(this, new PlaybackStoppedEventArgs(error));
        }

        private class PausableProvider : ISampleProvider
        {
            private readonly SoundPlayer _player;

            public PausableProvider(SoundPlayer player) => _player = player;

            public WaveFormat WaveFormat => _player._source.WaveFormat;

            public int Read(float[] buffer, int offset, int count)
            {
                if (_player._pause)
                {
                    // Returning the full count as silence keeps the output fed while the sample
                    // count, and so Played, stays put.
                    Array.Clear(buffer, offset, count);
                    return count;
                }
                lock (_player._source)
                {
                    var read = _player._source.Read(buffer, offset, count);
                    Interlocked.Add(ref _player._samples, read);
                    return read;
                }
            }
        }
    }
}
