/*
 * Audio service for the background melody and the exam's own sound. It selects and starts melodies
 * given as byte arrays with a control Guid, and plays streams or byte arrays. It keeps two volume
 * levels and reports each second, stop and completion through events. It is IDisposable, so its
 * owner must release it.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public interface IBackGroundMelodyConfiguration : IDisposable
    {
        Guid UIidentity { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Volume is the melody level and EvvetiaVolume the level of the exam's own audio; the two are
        /// set separately through SetVolum and SetEvvetiaVolume.
        /// </summary>
        float Volume { get; set; }
        float EvvetiaVolume { get; set; }

        void Select(byte[] melody, Guid controlId);

        void PlayTest(byte[] testRecord1);

        void BackgroundMelodyPlay();

        void StopBackgroundMelody();

        void SetVolum(float f);

        void SetEvvetiaVolume(float f);

        void Stop();

        void StopPlay();

        /// <summary>
        /// Both Play overloads default waitPlayRecord to true and volume to null, so a caller who
        /// passes neither gets those values.
        /// </summary>
        void Play(System.IO.Stream stream, bool waitPlayRecord = true, float? volume = null);

        void Play(byte[] sound, bool waitPlayRecord = true, float? volume = null);

        void Play(byte[] sound, Guid id);

        void Start(byte[] melody, Guid controlId);

        void TestRunBackgroundMelody(byte[] melody3);

        TimeSpan GetDuration(byte[] value);

        void Toggle();


        /// <summary>
        /// OnNextSecond and OnStopPlay carry a Guid of the same kind passed to Select, Start and
        /// Play(byte[], Guid), so a listener can tell which control the event is about.
        /// </summary>
        event Action<TimeSpan, Guid> OnNextSecond;

        event Action<Guid> OnStopPlay;

        event Action OnCompletePlay;

        event Action OnMelodySelected;
    }

    /// <summary>
    /// It has no access modifier, so it is internal to this assembly; Play, Stop and Pause are 0, 1
    /// and 2.
    /// </summary>
    enum BackGroundMelodyState
    {
        Play,
        Stop,
        Pause
    }
}
