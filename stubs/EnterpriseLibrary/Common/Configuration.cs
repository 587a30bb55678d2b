// Stand-in for the Enterprise Library Common block: only the members this repository calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration data class of a listener or formatter (a marker here).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
        }
    }

    /// <summary>
    /// The container of the blocks: one instance of each requested type, built from the exe's configuration.
    /// </summary>
    public class EnterpriseLibraryContainer
    {
        private static readonly EnterpriseLibraryContainer current = new EnterpriseLibraryContainer();
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static EnterpriseLibraryContainer Current
        {
            get { return current; }
        }

        public T GetInstance<T>()
        {
            lock (instances)
            {
                object instance;
                if (!instances.TryGetValue(typeof(T), out instance))
                {
                    instance = Activator.CreateInstance(typeof(T));
                    instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }
}
