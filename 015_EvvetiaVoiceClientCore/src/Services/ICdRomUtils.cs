/*
 * Reads task headers, reporting invalid file names and a no-CD flag through out parameters.
 */
using System;
using System.Collections.Generic;
using Evvetia.Entities.Entity;

namespace Evvetia.Voice.Client.Core.Services
{
    public interface ICdRomUtils
    {
        IEnumerable<Tuple<string, EvvetiaHeader, Guid>> ReadEvvetia(out List<string> invalisFiles, out bool noCd);
    }
}
