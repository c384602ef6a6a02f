/*
 * Holds a region code with its source type and change flag, built directly or parsed from a
 * semicolon-separated line such as 77;1;0.
 */
using Evvetia.Common.StationLogic;
using System;

namespace Evvetia.Voice.Client.Core.Services
{
    public class RegionSource
    {
        public int RegionCode { get; private set; }
        public SourceType Source { get; private set; }
        public bool AllowChangeSource { get; private set; }

        public RegionSource(int regionCode, SourceType source, bool allowChangeSource)
        {
            RegionCode = regionCode;
            Source = source;
            AllowChangeSource = allowChangeSource;
        }

        public RegionSource(string csv)
        {
            try
            {
                var values = csv.Split(new char[1] { ';' });
                RegionCode = Convert.ToInt32(values[0]);
                Source = (SourceType)Convert.ToInt32(values[1]);
                // Any non-zero third field, such as 2, gives true.
                AllowChangeSource = Convert.ToBoolean(Convert.ToInt32(values[2]));
            }
            catch (Exception)
            {
                // Any parse failure, including a null line or fewer than three fields, marks the
                // object with code 0. Fields assigned before the failure keep their values, so
                // 77;1;x leaves Source as 1.
                RegionCode = 0;
            }
        }
    }
}
