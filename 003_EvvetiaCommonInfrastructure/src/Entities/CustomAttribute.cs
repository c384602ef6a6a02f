/*
 * Attribute that attaches one arbitrary object to an enum field; several may be stacked on the
 * same field, and each value is fixed once constructed.
 */
using System;

namespace Evvetia.Common.Infrastructure.Entities
{
    /// <summary>
    /// Пользовательское значение поля перечисления (читается EnumExtensions.GetCustom)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class CustomAttribute : Attribute
    {
        public CustomAttribute(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
