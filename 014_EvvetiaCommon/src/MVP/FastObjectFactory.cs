using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;

namespace Evvetia.Common.MVP
{
    /// <summary>
    /// Фабрика объектов по типу: компилирует вызов конструктора без параметров один раз на тип
    /// </summary>
    public static class FastObjectFactory
    {
        public delegate object CreateObject();

        private static readonly ConcurrentDictionary<Type, CreateObject> _factories = new ConcurrentDictionary<Type, CreateObject>();

        public static CreateObject CreateObjectFactory(Type type)
        {
            return _factories.GetOrAdd(type, t =>
                Expression.Lambda<CreateObject>(Expression.Convert(Expression.New(t), typeof(object))).Compile());
        }
    }
}
