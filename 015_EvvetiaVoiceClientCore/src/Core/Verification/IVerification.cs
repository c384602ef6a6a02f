/*
 * Single-method contract that produces a sequence of MapVerification entries.
 */
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public interface IVerification
    {
        IEnumerable<MapVerification> Execute();
    }
}
