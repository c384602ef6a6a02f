/*
 * Supplies SubjectSource's bytes from "dat_Subjects.csv", looked up in ExamSourceEge's assembly.
 */
using Evvetia.Extension;

namespace Scheduler.Ege
{
    public class SubjectSourceEge : SubjectSource
    {
        protected override byte[] GetResource()
          => EmbadedResuorces.Get("dat_Subjects.csv", typeof(ExamSourceEge).Assembly);
    }
}
