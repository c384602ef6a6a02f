/*
 * Supplies WaveSource's bytes from "dat_Waves.csv", via ExamSourceEge's assembly.
 */
using Evvetia.Extension;

namespace Scheduler.Ege
{
    public class WaveSourceEge : WaveSource
    {
        protected override byte[] GetResource()=> EmbadedResuorces.Get("dat_Waves.csv", typeof(ExamSourceEge).Assembly);
    }
}
