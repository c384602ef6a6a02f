/*
 * Drops items whose named property value repeats, keeping the first of each, by giving Distinct a
 * PropertyComparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Common.Extensions
{
    public static class LinqExtensions
    {
        public static IEnumerable<T> WithDistinctProperty<T>(this IEnumerable<T> source, string propertyName)
        {
            return source.Distinct(new PropertyComparer<T>(propertyName));
        }
    }
}
