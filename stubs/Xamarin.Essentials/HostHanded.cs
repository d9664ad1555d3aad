// Stands in for Xamarin.Essentials Clipboard, Launcher, Share, MainThread and Accelerometer: what a
// phone would do is handed to the host through the handlers here; the main thread is Xamarin.Forms'.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }

    public static class Launcher
    {
        /// <summary>Set by the host: opens the address and says whether it could.</summary>
        public static Func<Uri, bool> Handler { get; set; }

        public static Task OpenAsync(Uri uri)
        {
            if (Handler == null || !Handler(uri))
                throw new FeatureNotSupportedException($"No application can open {uri}.");
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri) => TryOpenAsync(new Uri(uri));

        public static Task<bool> TryOpenAsync(Uri uri) => Task.FromResult(Handler?.Invoke(uri) ?? false);
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        /// <summary>Set by the host: shows the share sheet with the request.</summary>
        public static Action<ShareTextRequest> Handler { get; set; }

        public static Task RequestAsync(ShareTextRequest request)
        {
            if (Handler == null)
                throw new FeatureNotSupportedException("Sharing is not available.");
            Handler(request);
            return Task.CompletedTask;
        }
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Xamarin.Forms.Device.BeginInvokeOnMainThread(action);

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => Xamarin.Forms.Device.InvokeOnMainThreadAsync(funcTask);
    }

    public enum SensorSpeed { Default, UI, Game, Fastest }

    public static class Accelerometer
    {
        public static bool IsMonitoring { get; private set; }

        public static event EventHandler ShakeDetected;

        public static void Start(SensorSpeed sensorSpeed) => IsMonitoring = true;

        public static void Stop() => IsMonitoring = false;

        /// <summary>Called by the host when the person shakes the phone.</summary>
        public static void Shake()
        {
            if (IsMonitoring)
                ShakeDetected?.Invoke(null, EventArgs.Empty);
        }
    }
}
