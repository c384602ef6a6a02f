/*
 * An attribute that attaches one object, read back through Item, to whatever it marks. Attribute
 * arguments must be constants, typeof expressions or enum values, so Item holds one of those.
 */
using System;

namespace Evvetia.Common.Infrastructure.Enums
{
    public class ParentAttribute : Attribute
    {
        public ParentAttribute(object item)
        {
            this.Item = item;
        }

        public object Item { get; private set; }
    }
}
