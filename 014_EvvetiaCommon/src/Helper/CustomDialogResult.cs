/*
 * Outcomes a custom dialog reports, including combined button sets such as YesNo and ContinueSkip
 * beside single choices.
 */
namespace Evvetia.Common.Helper
{
    public enum CustomDialogResult
    {
        Ok,
        Yes,
        No,
        YesNo,
        ContinueSkip,
        Continue,
        Skip,
        Close,
        Info,
        Halt,
        SaveLocalRemote,
        SaveRemote,
        SaveLocal,
        Cancel
    }
}
