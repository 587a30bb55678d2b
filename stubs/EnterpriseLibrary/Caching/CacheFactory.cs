// Stand-in for the Enterprise Library Caching block: only the members this repository calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        Normal
    }

    /// <summary>
    /// Tells whether a cached item is out of date.
    /// </summary>
    public interface ICacheItemExpiration
    {
        bool HasExpired();
    }

    /// <summary>
    /// Action run when an item leaves the cache (the callers pass none).
    /// </summary>
    public interface ICacheItemRefreshAction
    {
    }

    public interface ICacheManager
    {
        void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations);

        object GetData(string key);

        void Flush();
    }

    /// <summary>
    /// Gives the cache managers named in the <c>cachingConfiguration</c> section of the exe's configuration:
    /// <code>
    /// &lt;cachingConfiguration&gt;&lt;cacheManagers&gt;&lt;add name="CacheManager" /&gt;&lt;/cacheManagers&gt;&lt;/cachingConfiguration&gt;
    /// </code>
    /// One in-memory cache per name, shared by all its callers.
    /// </summary>
    public static class CacheFactory
    {
        private static readonly Dictionary<string, ICacheManager> managers = new Dictionary<string, ICacheManager>();

        public static ICacheManager GetCacheManager(string cacheManagerName)
        {
            lock (managers)
            {
                ICacheManager manager;
                if (!managers.TryGetValue(cacheManagerName, out manager))
                {
                    var section = ConfigurationManager.GetSection("cachingConfiguration") as XmlNode;
                    if (section == null || !section.SelectNodes("cacheManagers/add").Cast<XmlElement>().Any(a => a.GetAttribute("name") == cacheManagerName))
                    {
                        throw new ConfigurationErrorsException("The cache manager " + cacheManagerName + " is not in the section cachingConfiguration.");
                    }
                    manager = new CacheManager();
                    managers[cacheManagerName] = manager;
                }
                return manager;
            }
        }

        private class CacheManager : ICacheManager
        {
            private readonly Dictionary<string, KeyValuePair<object, ICacheItemExpiration[]>> items = new Dictionary<string, KeyValuePair<object, ICacheItemExpiration[]>>();

            public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {
                lock (items)
                {
                    items[key] = new KeyValuePair<object, ICacheItemExpiration[]>(value, expirations ?? new ICacheItemExpiration[0]);
                }
            }

            public object GetData(string key)
            {
                lock (items)
                {
                    KeyValuePair<object, ICacheItemExpiration[]> item;
                    if (!items.TryGetValue(key, out item))
                    {
                        return null;
                    }
                    if (item.Value.Any(e => e != null && e.HasExpired()))
                    {
                        items.Remove(key);
                        return null;
                    }
                    return item.Key;
                }
            }

            public void Flush()
            {
                lock (items)
                {
                    items.Clear();
                }
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Configuration
{
    /// <summary>
    /// Handler of the <c>cachingConfiguration</c> section: hands its XML to the CacheFactory.
    /// </summary>
    public class CacheManagerSettings : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }
}
