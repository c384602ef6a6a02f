/*
 * Exam letter variants with Russian labels. The digits in the names are not the values: Rus200 is
 * 2 and Mat100 is 6, numbered 1 to 8 in the order listed. Descriptions repeat across groups, so
 * the Rus and Mat members with the same label stay distinct values.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum ExamLetterType
    {
        [Description("Заполняется только для ГВЭ. В остальных случаях None")]
        None = 0,

        [Description("Без ОВЗ")]
        Rus100 = 1,
        
        [Description("Слабовидящие")]
        Rus200 = 2,
        
        [Description("Слабослышащие")]
        Rus300 = 3,
        
        [Description("Аутисты")]
        Rus400 = 4,
        
        [Description("Отдельные ОВЗ")]
        Rus900 = 5,

        [Description("Без ОВЗ, слабослышащие, аутисты")]
        Mat100 = 6,

        [Description("Слабовидящие")]
        Mat200 = 7,

        [Description("Отдельные ОВЗ")]
        Mat900 = 8

    }
}
