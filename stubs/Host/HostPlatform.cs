// Stand-in for the Android platform under Xamarin.Forms: the main-thread loop, timers, tickers,
// named sizes and device facts that the renderer would supply. Text only, no drawing.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZalleVia.Host
{
    /// <summary>The app's main thread: one loop that runs posted work in order.</summary>
    public sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int busy;
        public Thread Thread { get; }
        public Action<Exception> OnError = e => Console.Error.WriteLine("! " + e);

        public MainLoop()
        {
            Thread = new Thread(Run) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { OnError(e); }
                finally { Interlocked.Decrement(ref busy); }
            }
        }

        public void Enqueue(Action action)
        {
            Interlocked.Increment(ref busy);
            queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) d(state);
            else Invoke(() => { d(state); return 0; });
        }

        public bool IsIdle => Volatile.Read(ref busy) == 0;

        /// <summary>Runs a function on the main thread and waits for its value.</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (Thread.CurrentThread == Thread) return func();
            var done = new TaskCompletionSource<T>();
            Enqueue(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }
    }

    sealed class HostTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;
        public HostTicker(MainLoop loop) { this.loop = loop; }
        protected override void EnableTimer() => timer = new Timer(_ => loop.Enqueue(() => SendSignals()), null, 0, 16);
        protected override void DisableTimer() { timer?.Dispose(); timer = null; }
    }

    sealed class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels and a scaling factor of 3, which gives 360 by
        /// 640 units on every run; Forms on Android reads these figures from the device's display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class HostSystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// The dictionary is empty, so none of the system styles that Forms on Android supplies
        /// from here exist in this host.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The app's private storage (Forms keeps its image cache there): a folder under the temp folder.</summary>
    sealed class HostStorage : IIsolatedStorageFile
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "zallevia-host");
        static string Full(string path) => Path.Combine(Root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    public sealed class HostPlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        public HostPlatformServices(MainLoop loop) { this.loop = loop; }
        public static Action<Uri> UriOpened = uri => Console.WriteLine("[open] " + uri);

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        /// <summary>
        /// The theme is always Light, where Forms on Android follows the device's night mode
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => loop.Enqueue(action);
        public Ticker CreateTicker() => new HostTicker(loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: case NamedSize.Title: return 20;
                case NamedSize.Header: return 24;
                default: return 14;
            }
        }
        public Color GetNamedColor(string name) => Color.Default;
        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient(HostHttpHandler.Create()))
                return new MemoryStream(await client.GetByteArrayAsync(uri));
        }
        public IIsolatedStorageFile GetUserStoreForApplication() => new HostStorage();
        public void OpenUriAction(Uri uri) => UriOpened(uri);
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!callback()) timer.Dispose();
                else timer.Change(interval, Timeout.InfiniteTimeSpan);
            }), null, interval, Timeout.InfiniteTimeSpan);
        }
        public void QuitApplication() => Environment.Exit(0);
        /// <summary>
        /// No native view is measured here: every size is the constraint capped at 100 by 20,
        /// whereas Forms on Android measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
    }
}
