/*
 * Compares two non-null sequences as multisets, so order is ignored but each item's count must
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Extension
{
    public static class CollectionExtensions
    {
        public static bool IsCollectionsEquals<T>(this IEnumerable<T> collection1, IEnumerable<T> collection2)
        {
            if (collection1 == null)
            {
                return false;
            }
            if (collection2 == null)
            {
                return false;
            }

            // The same instance counts as equal without being enumerated.
            if (collection1 == collection2)
            {
                return true;
            }
            var c1Count = collection1.Count();
            var c2Count = collection2.Count();

            if (c1Count != c2Count)
            {
                return false;
            }

            // Each distinct item in the first sequence must occur equally often in the second; for
            // example, {1,1,2} against {1,2,2} fails because key 1 occurs twice versus once.
            return !collection1.GroupBy(x => x).Any(g => collection2.Count(y => EqualityComparer<T>.Default.Equals(y, g.Key)) != g.Count());
        }
    }
}
