/*
 * Verification started by ExecuteVerification that reports counts and progress through int events
 * and a boolean on completion, and exposes ProtokolState results for each item.
 */
using System;
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Protokol;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public interface ISchedulerVerification
    {
        event Action<bool> OnComplete;

        event Action<int> OnProcess;

        event Action<int> OnCommonCount;

        IEnumerable<KeyValuePair<Tuple<string, string>, ProtokolState>> Result { get; }

        void ExecuteVerification();
    }
}
