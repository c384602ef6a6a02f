/*
 * Contract for a verification protocol: run an IVerification, change hashes and values by key,
 * save, and compare into a ProtokolState.
 */
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Verification;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    public interface IProtocolVerification
    {
        ProtokolState Compare();

        void ChangeHash(string key, string hash);

        void AddValue(string key,KeyValuePair<string, string> pair);

        void Execute(IVerification verification);

        void Save();
    }
}
