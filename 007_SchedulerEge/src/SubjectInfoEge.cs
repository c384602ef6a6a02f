using Scheduler.Core;

namespace Scheduler.Ege
{
    /// <summary>
    /// Сведения о предметах ЕГЭ: устная часть иностранных языков (предметы и их время - в dat_Subjects.csv)
    /// </summary>
    public class SubjectInfoEge : ISubjectInfo
    {
    }
}
