// Stands in for the platform's service locator: the host registers services by interface, callers get them.
using System;
using System.Collections.Generic;

namespace ZENSANIA.Services
{
    public static class ServiceContainer
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>The service registered as T, or null when none is.</summary>
        public static T GetService<T>()
        {
            lock (services)
            {
                object service;
                return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
            }
        }

        /// <summary>Registers (or replaces) the service for T.</summary>
        public static void AddService<T>(T service)
        {
            lock (services)
                services[typeof(T)] = service;
        }
    }
}
