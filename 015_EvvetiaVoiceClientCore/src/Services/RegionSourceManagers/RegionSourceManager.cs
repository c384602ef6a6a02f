/*
 * Maps numeric region codes to RegionSource entries, parsed on the first lookup from a decrypted
 * application setting split into lines and then cached for later calls.
 */
using Evvetia.Serializer.SimpleDecrypt;
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Services.RegionSourceManagers
{
    public class RegionSourceManager : IRegionSourceManager
	{
		private Dictionary<int, RegionSource> _regionSources;
		private Dictionary<int, RegionSource> ReadFromString(string source)
		{
			var res = new Dictionary<int, RegionSource>();
			var sourceArray = source.Split('\n');
			foreach (var item in sourceArray)
			{
				var regionS = new RegionSource(item);
				// Entries whose parsed code is zero are dropped, and two entries with the same
				// code make Add throw.
				if (regionS.RegionCode != 0)
				{
					res.Add(regionS.RegionCode, regionS);
				}
			}
			return res;
		}
		

		public RegionSource GetSourceByRegion(int regionCode)
		{
            if (_regionSources == null)
            {
				var source = System.Configuration.ConfigurationManager.AppSettings["RegionSources"].DecryptAsUnicode();
				_regionSources = this.ReadFromString(source);
			}
				

			// An unknown code leaves the out value null, so the caller gets null, not an
			// exception.
			_regionSources.TryGetValue(regionCode, out RegionSource regionSource);
            return regionSource;
		}
	}
}
