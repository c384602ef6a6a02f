/*
 * Runs over a set of files, then compares one file into a string pair and a ProtokolState.
 */
using System;
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Protokol;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public interface ICompareHash
    {
        void Execute(IEnumerable<string> files);

        KeyValuePair<Tuple<string, string>, ProtokolState> Compare(string file);
    }
}
