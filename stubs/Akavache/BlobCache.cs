// Stands in for Akavache (package not served): per-store key/value caches kept in memory, objects
// stored as JSON with an expiry; a missing or expired key fails with KeyNotFoundException.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> Insert(string key, string json, DateTimeOffset? absoluteExpiration = null);
        IObservable<string> Get(string key);
        IObservable<Unit> Invalidate(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<Unit> Vacuum();
    }

    public static class BlobCache
    {
        public static IBlobCache UserAccount { get; set; } = new InMemoryBlobCache();
        public static IBlobCache LocalMachine { get; set; } = new InMemoryBlobCache();
    }

    public class InMemoryBlobCache : IBlobCache
    {
        readonly Dictionary<string, (string Json, DateTimeOffset? Expires)> entries = new Dictionary<string, (string, DateTimeOffset?)>();

        public IObservable<Unit> Insert(string key, string json, DateTimeOffset? absoluteExpiration = null)
        {
            lock (entries) entries[key] = (json, absoluteExpiration);
            return Observable.Return(Unit.Default);
        }

        public IObservable<string> Get(string key)
        {
            lock (entries)
            {
                if (entries.TryGetValue(key, out var entry))
                {
                    if (entry.Expires == null || entry.Expires > DateTimeOffset.Now)
                        return Observable.Return(entry.Json);
                    entries.Remove(key);
                }
            }
            return Observable.Throw<string>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (entries) entries.Remove(key);
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (entries) entries.Clear();
            return Observable.Return(Unit.Default);
        }

        /// <summary>Drops the expired entries.</summary>
        public IObservable<Unit> Vacuum()
        {
            lock (entries)
            {
                var now = DateTimeOffset.Now;
                foreach (var key in new List<string>(entries.Keys))
                    if (entries[key].Expires <= now)
                        entries.Remove(key);
            }
            return Observable.Return(Unit.Default);
        }
    }

    public static class JsonSerializationMixin
    {
        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key)
            => blobCache.Get(GetTypeKey<T>(key)).Select(json => JsonConvert.DeserializeObject<T>(json));

        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, TimeSpan expiration)
            => blobCache.Insert(GetTypeKey<T>(key), JsonConvert.SerializeObject(value), DateTimeOffset.Now + expiration);

        public static IObservable<Unit> InvalidateObject<T>(this IBlobCache blobCache, string key)
            => blobCache.Invalidate(GetTypeKey<T>(key));

        // Akavache keeps objects under their type's name and the key, so one key can hold one
        // value per type.
        static string GetTypeKey<T>(string key) => typeof(T).FullName + "___" + key;
    }
}

namespace Akavache.Sqlite3.Internal
{
    /// <summary>The SQLite error the real store raised; the in-memory store never raises it.</summary>
    public class SQLiteException : Exception
    {
        public SQLiteException(string message) : base(message) { }
    }
}
