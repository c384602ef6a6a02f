/*
 * Supplies RegionSource's bytes from "dat_Regions.csv", looked up in ExamSourceEge's assembly.
 */
using Evvetia.Extension;

namespace Scheduler.Ege
{
    public class RegionSourceEge : RegionSource
    {
        protected override byte[] GetResource()=> EmbadedResuorces.Get("dat_Regions.csv", typeof(ExamSourceEge).Assembly);
    }
}
