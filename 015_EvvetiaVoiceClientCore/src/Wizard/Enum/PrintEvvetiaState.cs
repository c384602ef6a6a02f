using System;

namespace Evvetia.Voice.Client.Core.Wizard.Enum
{
   /// <summary>
   /// State of EVVETIA printing.
   /// </summary>
   public enum PrintEvvetiaState
    {
        Printing,
        Paused,
            Breaked,
        Waiting
    };
}
