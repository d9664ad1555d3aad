// Stands in for Xamarin.Essentials DeviceInfo, DevicePlatform, Connectivity and AppInfo: the values
// are the running machine's, or what the host sets (the host plays the phone).
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);

        public bool Equals(DevicePlatform other) => string.Equals(name, other.name);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static string Manufacturer { get; set; } = ReadDmi("sys_vendor");
        public static string Model { get; set; } = ReadDmi("product_name");
        public static string Name { get; set; } = Environment.MachineName;
        public static Version Version { get; set; } = Environment.OSVersion.Version;
        public static string VersionString => Version.ToString();

        /// <summary>The platform Xamarin.Forms runs as (set by the host), unless the host sets one.</summary>
        public static DevicePlatform Platform
        {
            get
            {
                if (platform != null) return platform.Value;
                try { return DevicePlatform.Create(Xamarin.Forms.Device.RuntimePlatform); }
                catch (InvalidOperationException) { return DevicePlatform.Unknown; }
            }
            set => platform = value;
        }
        static DevicePlatform? platform;

        static string ReadDmi(string name)
        {
            var path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>The host reaches the back end through its own handler; it sets None to play offline.</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public static class AppInfo
    {
        public static string Name { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name;
        public static string PackageName { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name;

        /// <summary>Set by the host: opens the app's settings (where permissions are granted).</summary>
        public static Action SettingsHandler { get; set; }

        public static void ShowSettingsUI() => SettingsHandler?.Invoke();
    }
}
