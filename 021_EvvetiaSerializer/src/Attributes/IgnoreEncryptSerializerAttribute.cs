/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;

namespace Evvetia.Serializer.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public  class IgnoreEncryptSerializerAttribute : Attribute
    {
    }
}
