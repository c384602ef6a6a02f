/*
 * Pairs an archive state with a collection of byte-array lists keyed by string.
 */
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Services
{
    public class DecryptEvvetiaState
    {
        public EvvetiaArchiveState State { get; set; }
        public Dictionary<string, List<byte[]>> Collection { get; set; }
    }
}
