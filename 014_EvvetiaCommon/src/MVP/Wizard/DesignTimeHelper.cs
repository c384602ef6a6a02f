/*
 * Holds a settable global design-mode flag that starts as true.
 */
namespace Evvetia.Common.MVP.Wizard
{
    public static class DesignTimeHelper
    {
        public static bool IsInDesignMode { get; set; } = true;
    }
}
