using System;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    /// <summary>
    /// Records an answer for the task given by the command.
    /// </summary>
    public interface IRecordAnswer
    {
        event Action OnRecordComplete;
        event Action StopAllTimers;
        event Action StartTimer;
        event Action<LevelUpdatedEventArgs> LevelUpdated;
        event Action<NextEventArgs> NextSecond;

        void StartRecord(IEvvetiaViewCommand command);

        void StopRecord();

        /// <summary>
        /// Stops the recording after the task's last question; one recording runs through its questions.
        /// </summary>
        void StopIfLastQuestion();
    }
}
