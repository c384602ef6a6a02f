/*
 * Equality comparer that judges items by one property only, looked up once by name through
 * reflection, comparing its values with Equals and hashing them with GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evvetia.Common.Extensions
{
    public class PropertyComparer<T> : IEqualityComparer<T>
    {
        private readonly PropertyInfo propertyToCompare;

        public PropertyComparer(string propertyName)
        {
            propertyToCompare = typeof(T).GetProperty(propertyName);
        }

        /// <summary>
        /// Two items whose property values are equal, for example both Id 5, count as equal however
        /// their other properties differ.
        /// </summary>
        public bool Equals(T x, T y)
        {
            var xvalue = propertyToCompare.GetValue(x, null);
            var yvalue = propertyToCompare.GetValue(y, null);

            return xvalue.Equals(yvalue);
        }

        public int GetHashCode(T obj)
        {
            var value = propertyToCompare.GetValue(obj, null);
            return value.GetHashCode();
        }
    }
}
