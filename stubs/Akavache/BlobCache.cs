// Stands in for Akavache (package not served): per-store key/value caches, objects stored as JSON
// with an expiry; a missing or expired key fails with KeyNotFoundException. The app's stores
// (UserAccount, LocalMachine) are kept in files beside the preferences, as a phone keeps them.
using System;
using System.Collections.Generic;
using System.IO;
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
        public static IBlobCache UserAccount { get; set; } = new FileBlobCache("useraccount");
        public static IBlobCache LocalMachine { get; set; } = new FileBlobCache("localmachine");
    }

    public class InMemoryBlobCache : IBlobCache
    {
        readonly Dictionary<string, (string Json, DateTimeOffset? Expires)> memory = new Dictionary<string, (string, DateTimeOffset?)>();

        /// <summary>The entries, read at each use; what an action changed is written back with Save.</summary>
        protected virtual Dictionary<string, (string Json, DateTimeOffset? Expires)> Load() => memory;

        protected virtual void Save(Dictionary<string, (string Json, DateTimeOffset? Expires)> entries) { }

        public IObservable<Unit> Insert(string key, string json, DateTimeOffset? absoluteExpiration = null)
        {
            lock (memory)
            {
                var entries = Load();
                entries[key] = (json, absoluteExpiration);
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<string> Get(string key)
        {
            lock (memory)
            {
                var entries = Load();
                if (entries.TryGetValue(key, out var entry))
                {
                    if (entry.Expires == null || entry.Expires > DateTimeOffset.Now)
                        return Observable.Return(entry.Json);
                    entries.Remove(key);
                    Save(entries);
                }
            }
            return Observable.Throw<string>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (memory)
            {
                var entries = Load();
                entries.Remove(key);
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (memory)
            {
                var entries = Load();
                entries.Clear();
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        /// <summary>Drops the expired entries.</summary>
        public IObservable<Unit> Vacuum()
        {
            lock (memory)
            {
                var entries = Load();
                var now = DateTimeOffset.Now;
                foreach (var key in new List<string>(entries.Keys))
                    if (entries[key].Expires <= now)
                        entries.Remove(key);
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }
    }

    /// <summary>
    /// The persistent stores (SQLite files in the app's folder on a phone): a JSON file beside the
    /// preferences, in the folder ESSENTIALS_PREFERENCES_DIR names (else xamarin-essentials in the
    /// temp folder), so that what the app cached survives a new process as its preferences do.
    /// </summary>
    public class FileBlobCache : InMemoryBlobCache
    {
        readonly string name;

        public FileBlobCache(string name) { this.name = name; }

        string FilePath => Path.Combine(
            Environment.GetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR") ?? Path.Combine(Path.GetTempPath(), "xamarin-essentials"), name + ".cache.json");

        protected override Dictionary<string, (string Json, DateTimeOffset? Expires)> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, (string, DateTimeOffset?)>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, (string, DateTimeOffset?)>()
            : new Dictionary<string, (string, DateTimeOffset?)>();

        protected override void Save(Dictionary<string, (string Json, DateTimeOffset? Expires)> entries)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(entries));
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
    /// <summary>The SQLite error the real store raised; the stores here never raise it.</summary>
    public class SQLiteException : Exception
    {
        public SQLiteException(string message) : base(message) { }
    }
}
