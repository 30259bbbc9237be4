// Stand-in for the Enterprise Library caching block (not served). It holds only the members the
// module calls: in-memory cache managers, one per name, whose items may carry expirations; an
// expired item is gone the next time anyone looks for it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    /// <summary>Hands out the cache managers, one shared instance per name.</summary>
    public static class CacheFactory
    {
        private static readonly Dictionary<string, CacheManager> _managers = new Dictionary<string, CacheManager>();

        public static CacheManager GetCacheManager()
        {
            return GetCacheManager("Default Cache Manager");
        }

        public static CacheManager GetCacheManager(string cacheManagerName)
        {
            lock (_managers)
            {
                CacheManager manager;
                if (!_managers.TryGetValue(cacheManagerName, out manager))
                {
                    manager = new CacheManager();
                    _managers.Add(cacheManagerName, manager);
                }
                return manager;
            }
        }
    }

    public enum CacheItemPriority
    {
        Normal
    }

    /// <summary>What the cache would call when an item expires; none is called here.</summary>
    public interface ICacheItemRefreshAction
    {
    }

    /// <summary>An expiration policy of one cache item.</summary>
    public interface ICacheItemExpiration
    {
        bool HasExpired();

        /// <summary>Told each time the item is read.</summary>
        void Notify();
    }

    /// <summary>One entry of a cache manager.</summary>
    public class CacheItem
    {
        internal readonly ICacheItemExpiration[] Expirations;

        internal CacheItem(object value, ICacheItemExpiration[] expirations)
        {
            Value = value;
            Expirations = expirations ?? new ICacheItemExpiration[0];
        }

        public object Value { get; }

        internal bool HasExpired()
        {
            foreach (ICacheItemExpiration expiration in Expirations)
            {
                if (expiration.HasExpired()) return true;
            }
            return false;
        }
    }

    /// <summary>A thread-safe in-memory cache; adding under a key that is present replaces it.</summary>
    public class CacheManager
    {
        private readonly Hashtable _items = new Hashtable();

        public void Add(string key, object value)
        {
            Add(key, value, CacheItemPriority.Normal, null);
        }

        public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            lock (_items)
            {
                _items[key] = new CacheItem(value, expirations);
            }
        }

        /// <summary>Whether a live item has the key; it does not count as a read of the item.</summary>
        public bool Contains(string key)
        {
            lock (_items)
            {
                return live(key) != null;
            }
        }

        /// <summary>The item's value, or null; a read restarts the item's sliding window.</summary>
        public object GetData(string key)
        {
            lock (_items)
            {
                CacheItem item = live(key);
                if (item == null) return null;
                foreach (ICacheItemExpiration expiration in item.Expirations) expiration.Notify();
                return item.Value;
            }
        }

        public void Remove(string key)
        {
            lock (_items)
            {
                _items.Remove(key);
            }
        }

        /// <summary>A copy of the live items, keyed as in the cache.</summary>
        public Hashtable GetCacheItems()
        {
            lock (_items)
            {
                Hashtable copy = new Hashtable();
                foreach (object key in new ArrayList(_items.Keys))
                {
                    CacheItem item = live((string)key);
                    if (item != null) copy.Add(key, item);
                }
                return copy;
            }
        }

        /// <summary>The item under the key, dropping it first if it has expired.</summary>
        private CacheItem live(string key)
        {
            if (key == null) return null;
            CacheItem item = _items[key] as CacheItem;
            if (item != null && item.HasExpired())
            {
                _items.Remove(key);
                item = null;
            }
            return item;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>Expires an item that has not been read for the given time; each read restarts it.</summary>
    public class SlidingTime : ICacheItemExpiration
    {
        private readonly TimeSpan _itemSlidingExpiration;
        private DateTime _lastUsed = DateTime.UtcNow;

        public SlidingTime(TimeSpan slidingExpiration)
        {
            _itemSlidingExpiration = slidingExpiration;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow - _lastUsed >= _itemSlidingExpiration;
        }

        public void Notify()
        {
            _lastUsed = DateTime.UtcNow;
        }
    }
}
