/*
 * Looks up the RegionSource for a region code.
 */
namespace Evvetia.Voice.Client.Core.Services.RegionSourceManagers
{
    public interface IRegionSourceManager
    {
        RegionSource GetSourceByRegion(int regionCode);
    }
}
