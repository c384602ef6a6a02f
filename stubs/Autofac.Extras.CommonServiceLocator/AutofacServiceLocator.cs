// Stand-in for Autofac.Extras.CommonServiceLocator.AutofacServiceLocator (not served by any
// registry here): the common service locator answered from an Autofac container.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Autofac.Extras.CommonServiceLocator
{
    public class AutofacServiceLocator : ServiceLocatorImplBase
    {
        private readonly IComponentContext _container;

        public AutofacServiceLocator(IComponentContext container)
        {
            // A null container is stored here, where Autofac's locator throws
            // ArgumentNullException.
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key == null ? _container.Resolve(serviceType) : _container.ResolveNamed(key, serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            return ((IEnumerable<object>)_container.Resolve(enumerableType)).ToArray();
        }
    }
}
