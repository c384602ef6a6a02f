/*
 * Three settable integer scan counters with no logic of their own.
 */
namespace Evvetia.Common.Entitis
{
    public class ScanStatistic
    {
        public int ScannedWorks { get; set; }
        public int ScannedDops { get; set; }
        public int ScannedForms { get; set; }
    }
}
