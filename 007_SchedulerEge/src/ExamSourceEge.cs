/*
 * Supplies ExamSource's raw bytes, loaded by name "dat_Exams.csv" from this class's assembly.
 */
using Evvetia.Extension;

namespace Scheduler.Ege
{
    public class ExamSourceEge : ExamSource
    {
        protected override byte[] GetResource()
          => EmbadedResuorces.Get("dat_Exams.csv", typeof(ExamSourceEge).Assembly);


    }
}
