/*
 * Three view states: title, preparation and question display.
 */
namespace Evvetia.Voice.Client.Core.Core.Common
{
    public enum EvvetiaViewState
    {
        ShowTitle,

        ShowPrepare,

        ShowQuestion
    }
}
