/*
 * Records a participant's answer into the open exam. ExamRecorder checks for microphones and
 * builds the record entry. SoundRecorder encodes the manager's sample chunks into Ogg until its
 * length limit or Stop. Stop writes the encoded file and adds the entry to the exam; Dispose
 * without Stop drops it. Each SoundRecorder tells the exam when it begins and ends, so reading the
 * exam's persons waits for it.
 */
using System;
using System.IO;
using System.Threading;
using VoiceApi.Util;

using VoiceApi.Controllers;

namespace VoiceApi
{
    internal class ExamRecorder : IExamRecorder
    {
        private readonly ExamManager _manager;
        private readonly Exam _exam;

        public ExamRecorder(ExamManager manager, Exam exam)
        {
            _manager = manager;
            _exam = exam;
        }

        public ISoundRecorder Record(string evvetiaNo, string personVariant, bool isOvz, int recordNum, TimeSpan maxLength)
        {
            if (!_manager.HasRecorders)
                throw new RecordersNotFoundException();
            // Person 1000001 with record 2 gives 1000001_2.audio. The same person and number give
            // the same name, so recording again replaces both the file and the entry.
            var entry = new RecordEntry
            {
                Evvetia = evvetiaNo,
                Number = recordNum,
                Name = $"{evvetiaNo}_{recordNum}.audio",
                PersonVariant = personVariant,
                IsOvz = isOvz,
                StartTime = DateTime.Now
            };
            return new SoundRecorder(_manager, _exam, entry, maxLength);
        }
    }

    /// <summary>
    /// Collects the microphone's samples for at most maxLength; NextSecond each second recorded,
    /// RecordComplete when the length is reached.
    /// </summary>
    internal class SoundRecorder : ISoundRecorder
    {
        private readonly ExamManager _manager;
        private readonly Exam _exam;
        private readonly RecordEntry _entry;
        private readonly long _maxSamples;
        private readonly object _sync = new object();
        private readonly OggEncoder _encoder = new OggEncoder();
        private long _count;
        private int _secondsRaised;
        private IRecord _record;
        private bool _ended;

        public SoundRecorder(ExamManager manager, Exam exam, RecordEntry entry, TimeSpan maxLength)
        {
            _manager = manager;
            _exam = exam;
            _entry = entry;
            // If Audio.SampleRate were 16000, a 90-second limit would give 1,440,000 samples.
            _maxSamples = (long)(maxLength.TotalSeconds * Audio.SampleRate);
            _exam.RecordingBegun();
            _manager.SamplesRecorded += OnSamples;
        }

        public event NextEventHandler NextSecond;
        public event EventHandler<RecordCompleteEventArgs> RecordComplete;

        private void OnSamples(float[] samples)
        {
            bool complete;
            long seconds;
            lock (_sync)
            {
                if (_record != null)
                    return;
                // The last chunk is cut to what is left, so _count never passes _maxSamples.
                var take = (int)Math.Min(samples.Length, _maxSamples - _count);
                _encoder.Write(samples, take);
                _count += take;
                complete = _count >= _maxSamples;
                seconds = _count / Audio.SampleRate;
            }
            // A chunk can cross more than one second: going from 0.9 to 2.1 seconds raises
            // NextSecond for 1 and then 2. Events are raised after the lock is released.
            while (_secondsRaised < seconds)
            {
                _secondsRaised++;
                NextSecond?.Invoke(this, new NextEventArgs(TimeSpan.FromSeconds(_secondsRaised)));
            }
            if (complete)
                RecordComplete?.Invoke(this, new RecordCompleteEventArgs(Stop()));
        }

        public IRecord Stop()
        {
            lock (_sync)
            {
                // Stop is reached both from OnSamples at the limit and from the caller, so later
                // calls return the record made first.
                if (_record != null)
                    return _record;
                _manager.SamplesRecorded -= OnSamples;
                var ogg = _encoder.Finish();
                var file = Path.Combine(_exam.Path, _entry.Name);
                using (var stream = new WeakCryptedStream(File.Create(file)))
                    stream.Write(ogg, 0, ogg.Length);
                // Multiplying before dividing keeps the milliseconds: 48000 samples at 16000 give
                // 3000.
                _entry.DurationMs = _count * 1000L / Audio.SampleRate;
                // Add must come before End, because End wakes the readers waiting in Exam.Persons.
                _exam.Add(_entry);
                End();
                return _record = new Record(_manager, file, _entry);
            }
        }

        /// <summary>
        /// A recording that was not stopped is dropped
        /// </summary>
        public void Dispose()
        {
            _manager.SamplesRecorded -= OnSamples;
            lock (_sync)
            {
                // End runs here too, so a Stop that threw before ending still lets exam reads go
                // on.
                End();
                if (_record == null)
                    _encoder.Cancel();
            }
        }

        private void End()
        {
            // The flag makes RecordingEnded run once per recorder, whatever mix of Stop and
            // Dispose is called.
            if (!_ended)
                _exam.RecordingEnded();
            _ended = true;
        }
    }
}
