/*
 * Playback device name contract, which IPlaybackDevice extends with playback times.
 */
namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IPlaybackDeviceAct
    {
        string PlaybackDevice { get; set; }
    }
}
