/*
 * File hash entry whose equality looks only at Hash. Two entries with different File or IsDelete
 * but the same hash are equal, which SequenceEqual in ProtocolVerification relies on.
 */
using System;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    [Serializable]
    public class MapVerification : IEquatable<MapVerification>
    {
        public string File { get; set; }

        public string Hash { get; set; }

        public bool IsDelete { get; set; }

        public bool Equals(MapVerification other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            return this.Hash == other.Hash;
        }
    }
}
