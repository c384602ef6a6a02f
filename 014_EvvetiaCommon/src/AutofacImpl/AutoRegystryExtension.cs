/*
 * Scans an assembly's types and registers them in an Autofac ContainerBuilder according to the
 * marker interfaces they implement. A concrete class implementing IAutoRegystry<T> or
 * IAutoRegystrySingle<T> is registered as service T, the second as a single instance. Classes
 * implementing the non-generic markers are registered as themselves: per dependency, single
 * instance, or auto-activated at build. A null assembly registers nothing.
 */
namespace Evvetia.Common.AutofacImpl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Autofac;

    public static class AutoRegystryExtension
    {
        public static void AutoRegistry(this ContainerBuilder builder, Assembly asm)
        {
            if (asm == null)
                return;

            Type[] types;

            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types fail to load, the exception still carries the loaded ones; the
                // failed entries are null, and both filters below skip nulls.
                types = ex.Types;
            }
            
            // Unlike the generic checks below, this compares interfaces by type identity.
            Func<Type, Type[]> getTypes = (expression) =>
                types.Where(t => t != null && t.GetInterfaces().Any(x => x == expression)).ToArray();

            Dictionary<Type, Type> resolveType = new Dictionary<Type, Type>();
            Dictionary<Type, Type> resolveSingleType = new Dictionary<Type, Type>();

            foreach (var type in types)
            {
                // An interface that carries the marker (IKeyUploadView) is not itself registered:
                // the classes that implement it are.
                if (type == null || type.IsInterface || type.IsAbstract)
                    continue;

                // Matching is by interface name, so any interface named like the generic marker
                // matches whatever its type argument. The first match's first type argument
                // becomes the service. Keying by class keeps one service per class.
                if (type.GetInterfaces().Any(x => x.Name == typeof(IAutoRegystry<>).Name))
                {
                    resolveType[type] = type.GetInterfaces()
                        .FirstOrDefault(x => x.Name == typeof(IAutoRegystry<>).Name)?
                        .GenericTypeArguments.First();
                }

                if (type.GetInterfaces().Any(x => x.Name == typeof(IAutoRegystrySingle<>).Name))
                {
                    resolveSingleType[type] = type.GetInterfaces()
                        .FirstOrDefault(x => x.Name == typeof(IAutoRegystrySingle<>).Name)?
                        .GenericTypeArguments.First();
                }
            }

            foreach (var pair in resolveType)
            {
                builder.RegisterType(pair.Key).As(pair.Value);
            }

            foreach (var pair in resolveSingleType)
            {
                builder.RegisterType(pair.Key).As(pair.Value).SingleInstance();
            }

            // Registering by type list makes each class its own service, resolvable by its
            // concrete type.
            builder.RegisterTypes(getTypes.Invoke(typeof(IAutoRegystry)));
            builder.RegisterTypes(getTypes.Invoke(typeof(IAutoRegystrySingle))).SingleInstance();
            builder.RegisterTypes(getTypes.Invoke(typeof(IAutoActivate))).AutoActivate();
        }
    }
}
