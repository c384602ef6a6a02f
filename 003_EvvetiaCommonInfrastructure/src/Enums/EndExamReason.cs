/*
 * Reasons an exam ended. None is an alias of Standart, so both names are 0 and are also the
 * default value.
 */
namespace Evvetia.Common.Infrastructure.Enums
{
    public enum EndExamReason
    {
        Standart = 0,
        Reserve = 1,
        AbsenceExaminee = 2,
        Defect = 3,

        None = Standart
    }
}
