/*
 * Title part with a time and a top text; it has no access modifier, so it is internal.
 */
namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
    interface IViewTitle
    {
        string Time { set; }

        string TopText { set; }
    }
}
