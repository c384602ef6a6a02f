/*
 * Flags enum: TokenNotCheck is 2 and Checked is 4, so both together give 6, and None is 0.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    [Flags]
    public enum TokenState
    {
        None = 0,
        TokenNotCheck = 1 << 1,
        Checked = 1 << 2
    }
}
