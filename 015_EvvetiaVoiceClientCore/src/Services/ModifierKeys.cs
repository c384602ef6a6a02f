using System;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Bit flags; combine with bitwise OR, for example Alt | Control gives 0x0003.
    /// </summary>
    [Flags]
    public enum ModifierKeys : uint
    {
        None=0,
        Alt = 0x0001,
        Control = 0x0002,
        Shift = 0x0004,
        Win = 0x0008
    }
}
