/*
 * Returns default for a runtime Type: null for reference types, or else a boxed instance made by
 * Activator.CreateInstance and cached per type in a ConcurrentDictionary.
 */
using System;
using System.Collections.Concurrent;

namespace Evvetia.Common.Utils
{
    public static class TypeExtension
    {
        static ConcurrentDictionary<Type, object> typeDefaults =
            new ConcurrentDictionary<Type, object>();

        public static object GetDefaultValue(this Type type)
        {

            if (!type.IsValueType) return null;
            return typeDefaults.GetOrAdd(type, Activator.CreateInstance);
        }
    }
}
