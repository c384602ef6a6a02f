/*
 * Builds and caches, per type, a delegate that creates an instance through the parameterless
 * constructor using emitted IL, so repeated creations skip reflection. The cache is a synchronized
 * Hashtable keyed by Type.
 */
using System.Reflection.Emit;
using System;

namespace Evvetia.Common.MVP.Wizard
{
    using System.Collections;

    public static class ViewFactory
    {
        /// <summary>
        /// Делегат, используемый для создания объекта
        /// </summary>
        public delegate object CreateObject();

        private static readonly Hashtable CreatorCache = Hashtable.Synchronized(new Hashtable());

        private static readonly Type CoType = typeof(CreateObject);

        /// <summary>
        /// Создания объекта типа t без аргументов
        /// </summary>
        public static CreateObject CreateObjectFactory(Type t)
        {
            // Checked once without the lock and again inside it, so two threads asking for a new
            // type build only one delegate and Add never sees a duplicate key.
            var creator = CreatorCache[t] as CreateObject;
            if (creator != null) return creator;
            lock (CreatorCache.SyncRoot)
            {
                creator = CreatorCache[t] as CreateObject;
                if (creator != null) return creator;
                var dm = new DynamicMethod(
                    "DM$OBJ_FACTORY_" + t.Name, typeof(object), null, t);
                var ilGen = dm.GetILGenerator();
                // t needs a public parameterless constructor; otherwise GetConstructor returns
                // null and emitting fails.
                ilGen.Emit(OpCodes.Newobj, t.GetConstructor(Type.EmptyTypes));
                ilGen.Emit(OpCodes.Ret);
                creator = (CreateObject)
                          dm.CreateDelegate(CoType);
                CreatorCache.Add(t, creator);
            }
            return creator;
        }
    }
}
