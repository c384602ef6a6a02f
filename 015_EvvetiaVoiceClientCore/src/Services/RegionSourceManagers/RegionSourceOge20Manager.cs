/*
 * Gives the OGE region source, built once and kept in a static field.
 */
using Evvetia.Common.StationLogic;

namespace Evvetia.Voice.Client.Core.Services.RegionSourceManagers
{
    public class RegionSourceOge20Manager : IRegionSourceManager
    {
        private static RegionSource _regionSource;

        public RegionSource GetSourceByRegion(int regionCode)
        {
            // The source is built from the first region code passed in; later calls return that
            // same object, whatever code they pass.
            if (_regionSource == null)
            {
                _regionSource = new RegionSource(regionCode, SourceType.Oge, false);
            }

            return _regionSource;
        }
    }
}
