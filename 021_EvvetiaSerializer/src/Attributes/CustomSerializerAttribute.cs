using System;

namespace Evvetia.Serializer.Attributes
{
    /// <summary>
    /// Marks types that are written by their own serializer
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomSerializerAttribute : Attribute
    {
    }
}
