/*
 * Holds one process-wide Autofac container in a static property and offers static resolve helpers
 * over it. Init lets OnInit subscribers add registrations and then builds the container, so
 * subscribers must attach before Init. Init must also run before any Get, since Get reads
 * Container directly.
 */
namespace Evvetia.Common.AutofacImpl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Autofac;
    using Autofac.Builder;
    using Autofac.Extras.CommonServiceLocator;

    using CommonServiceLocator;

    public class AutofacBuilder
    {
        public static event Action<ContainerBuilder> OnInit;
        public static IContainer Container { get; private set; }

        public static void Init()
        {
            ContainerBuilder builder = new ContainerBuilder();
            OnInit?.Invoke(builder);

            Container = builder.Build();

            AutofacServiceLocator csl = new AutofacServiceLocator(Container);
            // The parameterless Init also points CommonServiceLocator at the new container; the
            // overload that takes a builder does not.
            ServiceLocator.SetLocatorProvider(() => csl);
        }

        public static void Init(ContainerBuilder builder)
        {
            OnInit?.Invoke(builder);
            Container = builder.Build();
        }

        public static T Get<T>()
        {
            return Container.Resolve<T>();
        }

        public static bool IsRegistered<T>()
        {
            // Unlike Get, this returns false instead of failing when Init has not run yet.
            return Container != null && Container.IsRegistered<T>();
        }

        public static T Get<T>(Dictionary<string, object> parameter)
        {
            // Each dictionary entry becomes an Autofac NamedParameter, matched to a constructor
            // parameter by name; a null or empty dictionary resolves with no parameters.
            if (parameter != null && parameter.Any())
            {
                NamedParameter[] parametr = parameter.Select(x => new NamedParameter(x.Key, x.Value)).ToArray();
                return Container.Resolve<T>(parametr);
            }

            return Container.Resolve<T>();
        }

        public static T Get<T>(NamedParameter parameter)
        {
            return Container.Resolve<T>(parameter);
        }

        public static object Get(Type type, Dictionary<string, object> parameter)
        {
            if (parameter != null && parameter.Any())
            {
                NamedParameter[] parametr = parameter.Select(x => new NamedParameter(x.Key, x.Value)).ToArray();
                return Container.Resolve(type, parametr);
            }

            return Container.Resolve(type);
        }
    }
}
