// Stand-in for Unity.Mvc5 (not served here): MVC's dependency resolver over a Unity container.
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Unity.Mvc5
{
    public class UnityDependencyResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        public UnityDependencyResolver(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>Registered types and concrete classes (controllers) come from the container; others are left to MVC.</summary>
        public object GetService(Type serviceType)
        {
            if (_container.IsRegistered(serviceType) || (serviceType.IsClass && !serviceType.IsAbstract))
            {
                try
                {
                    return _container.Resolve(serviceType);
                }
                catch (ResolutionFailedException) when (!_container.IsRegistered(serviceType))
                {
                    return null;
                }
            }
            return null;
        }

        public IEnumerable<object> GetServices(Type serviceType) => _container.IsRegistered(serviceType) ? _container.ResolveAll(serviceType) : new object[0];
    }
}
