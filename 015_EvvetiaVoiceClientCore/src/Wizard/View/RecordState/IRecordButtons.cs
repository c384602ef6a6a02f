/*
 * Recording buttons: Stop, Pause, Record and Retry are click events, StateChange reports the new
 * RecordStateButton, and Initialize sets the starting state.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.View.RecordState
{
    public interface IRecordButtons
    {
        event Action Stop;

        event Action Pause;

        event Action Record;

        event Action Retry;

        event Action<RecordStateButton> StateChange;

        RecordStateButton State { get; }

        void Initialize(RecordStateButton state);
    }
}
