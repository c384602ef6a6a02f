/*
 * Verification started by Execute that reports through events: the total count, progress counts, a
 * parameterless failure event, and ProtokolState results for each item.
 */
using System;
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Protokol;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public interface ICompareVerification
    {
        event Action<IEnumerable<KeyValuePair<Tuple<string, string>, ProtokolState>>> OnComplete;

        event Action OnFaildetComplete;

        event Action<int> OnProcess;

        event Action<int> OnCommonCount;

        void Execute();
    }
}
