using System;
using System.Collections.Generic;

namespace Braveren.AppFramework
{
    /// <summary>
    /// Marks a type as a service that may be published through PublicInterface.
    /// </summary>
    public interface IPublicInterface
    {
    }

    /// <summary>
    /// The registry of published services, one per type.
    /// </summary>
    public static class PublicInterface
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static void Publish<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        /// <summary>
        /// Returns default(T) when nothing was published as T.
        /// </summary>
        public static T Get<T>()
        {
            object service;
            return _services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }
}
