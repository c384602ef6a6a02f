/*
 * Adds nullable first, last and stop playback times to IPlaybackDeviceAct's device name.
 */
using System;

namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IPlaybackDevice : IPlaybackDeviceAct
    {
        DateTime? FirstPlaybackTime { get; set; }
        DateTime? LastPlaybackTime { get; set; }
        DateTime? StopPlaybackTime { get; set; }
    }
}
