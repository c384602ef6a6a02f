/*
 * Print result codes; Success is 0, so an unset value reads as Success.
 */
namespace Evvetia.Common.Infrastructure.Enums
{
    [System.Serializable]
    public enum PrintDocumentStatus
    {
        Success = 0,
        ErrorPrint = 5,
        NotConfirmed = 6,
        NotPrinted = 7,
        BreakAfterPrint = 8
    }
}
