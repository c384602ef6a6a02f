/*
 * A requirement line's state: its caption and the colour it is drawn in.
 */
using System.Drawing;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface ICheckRequirementsState
    {
        Color ForeColorState { get; set; }
        string Caption { get; set; }
    }
}
