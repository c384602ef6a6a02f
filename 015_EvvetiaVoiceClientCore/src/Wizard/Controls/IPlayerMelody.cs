/*
 * A melody player control whose start and stop events pass the PlayerBackgroundMelody instance; it
 * also has a title and IsFull and IsEmpty flags.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface IPlayerMelody
    {
        event Action<PlayerBackgroundMelody> OnStart;
        event Action<PlayerBackgroundMelody> OnStop;

        string Title { get; set; }

        void Stop();

        bool IsFull { get; }
        bool IsEmpty { get; }
    }
}
