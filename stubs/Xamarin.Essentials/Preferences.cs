// Stands in for Xamarin.Essentials.Preferences: values kept in preferences.json in the folder named
// by the ESSENTIALS_PREFERENCES_DIR environment variable, or in xamarin-essentials in the temp folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Each call loads or rewrites the whole JSON file under one in-process lock, so the values
    /// outlive the process; Essentials keeps them in the platform's own store (SharedPreferences,
    /// NSUserDefaults) instead.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();

        static string FilePath => Path.Combine(
            Environment.GetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR") ?? Path.Combine(Path.GetTempPath(), "xamarin-essentials"), "preferences.json");

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, s => s);
        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);
        public static int Get(string key, int defaultValue) => Get(key, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
        // Dates are kept as DateTime.ToBinary, as Essentials does, so the Kind survives.
        public static DateTime Get(string key, DateTime defaultValue) => Get(key, defaultValue, s => DateTime.FromBinary(long.Parse(s, CultureInfo.InvariantCulture)));

        // Setting a null string removes the key, as in Essentials.
        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value.ToString());
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, DateTime value) => Write(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));

        public static void Remove(string key) => Write(key, null);

        public static void Clear()
        {
            lock (gate) Save(new Dictionary<string, string>());
        }

        static T Get<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (gate)
                return Load().TryGetValue(key, out var value) && value != null ? parse(value) : defaultValue;
        }

        static void Write(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Save(values);
            }
        }

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
            : new Dictionary<string, string>();

        static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
