/*
 * Header part of the task view; it only accepts the task text.
 */
using Evvetia.Creator;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
    public interface IViewHeader
    {
        string Task { set; }
    }
}
