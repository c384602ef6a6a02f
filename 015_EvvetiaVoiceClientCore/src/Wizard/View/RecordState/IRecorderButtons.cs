/*
 * Recorder buttons driven by RecorderState: Initialize sets the first state, DoAction moves to a
 * new one, and StateChanged reports it.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.View.RecordState
{
    public interface IRecorderButtons
    {
        event Action<RecorderState> StateChanged;

        RecorderState State { get; }

        void Initialize(RecorderState state);

        void DoAction(RecorderState newState);
    }
}
