/*
 * Status bits of a print job as reported through WMI, each with a display Description. Every value
 * is a single bit from 0x1 to 0x1000, so several can be set at once: Printing plus Paperout is
 * 0x10 | 0x40 = 0x50.
 */
namespace Evvetia.Common.Utils
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Because combined values match no single member, test a bit with HasFlag or a mask instead of
    /// equality.
    /// </summary>
    [Flags]
    public enum WmiPrintJobStatusMask
    {
        [Description("Пауза")]
        Paused = 0x00000001,
        [Description("Ошибка")]
        Error = 0x00000002,
        [Description("Удаление")]
        Deleting = 0x00000004,
        [Description("Spooling")]
        Spooling = 0x00000008,
        [Description("Печать")]
        Printing = 0x00000010,
        [Description("Оффлайн")]
        Offline = 0x00000020,
        [Description("Нет бумаги")]
        Paperout = 0x00000040,
        [Description("Напечатано")]
        Printed = 0x00000080,
        [Description("Удалено")]
        Deleted = 0x00000100,
        [Description("BlockedDevQ")]
        BlockedDevQ = 0x00000200,
        [Description("UserInterventionReq")]
        UserInterventionReq = 0x00000400,
        [Description("Перезапуск")]
        Restart = 0x00000800,
        /* WARNING!!! Not present in msdn
         * See Status section 
         * http://msdn.microsoft.com/en-us/library/windows/desktop/aa394358(v=vs.85).aspx
         * */
        [Description("Отправлено на принтер. Статус не описан в msdn")]
        SendToPrinter = 0x00001000
    }
}
