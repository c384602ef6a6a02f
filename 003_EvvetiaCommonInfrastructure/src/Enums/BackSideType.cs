/*
 * Flag bits marking which back side a page is. Values are powers of two, so BackSideMain together
 * with BackSide is 5, and Undefine (0) means no bit is set.
 */
using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    [Flags]
    public enum BackSideType
    {
        [Description("Неопределено")]
        Undefine = 0,
        [Description("Оборотная сторона осн")]
        BackSideMain = 1,
        [Description("Оборотная сторона доп")]
        BackSideDop = 2,
        [Description("(продолжение)")]
        BackSide = 4
    }
}
