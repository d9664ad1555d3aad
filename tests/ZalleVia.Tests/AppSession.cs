using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZalleVia.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleVia.Tests
{
    /// <summary>
    /// The back-end replacement and the app in the host, started once for the test run; each job
    /// test begins with a fresh install (Login) and works the screen as a person does.
    /// </summary>
    public static class AppSession
    {
        static readonly Lazy<AppHost> host = new Lazy<AppHost>(() =>
        {
            var server = ZalleVia.Backend.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().GetAwaiter().GetResult();
            Backend = (ZalleVia.Backend.Data)server.Services.GetService(typeof(ZalleVia.Backend.Data));
            HostHttpHandler.Backend = server.Urls.First();
            Environment.SetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR", System.IO.Directory.CreateTempSubdirectory("zallevia-tests-").FullName);
            var app = AppHost.StartApp();
            // Shorter than a person needs: what the app shows later is awaited with WaitFor.
            app.QuietMilliseconds = 500;
            return app;
        });

        public static string Screen { get; private set; }

        /// <summary>The back end's state and settings (users, site stores, maintenance, minimum app version).</summary>
        public static ZalleVia.Backend.Data Backend { get; private set; }

        /// <summary>Closes the app and opens it again, keeping what it stored (preferences, caches).</summary>
        public static string Relaunch()
        {
            host.Value.Restart(freshInstall: false);
            return Screen = host.Value.Show();
        }

        /// <summary>A fresh install, on the Login page.</summary>
        public static string Start()
        {
            if (host.IsValueCreated) host.Value.Restart();
            return Screen = host.Value.Show();
        }

        public static string Do(string command) => Screen = host.Value.Do(command);

        /// <summary>Looks at the screen again until it shows the text (work the app does later, such as a
        /// popup after a delay), for at most 15 s.</summary>
        public static string WaitFor(string text)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!Screen.Contains(text) && watch.Elapsed.TotalSeconds < 15)
                Screen = host.Value.Show();
            Assert.True(Screen.Contains(text), $"\"{text}\" never showed:\n{Screen}");
            return Screen;
        }

        /// <summary>The number of the first element whose line holds the text.</summary>
        public static int Find(string text)
        {
            var match = Regex.Matches(Screen, @"^\s*#(\d+) (.*)$", RegexOptions.Multiline)
                .FirstOrDefault(m => m.Groups[2].Value.Contains(text));
            Assert.True(match != null, $"no element \"{text}\" on the screen:\n{Screen}");
            return int.Parse(match.Groups[1].Value);
        }

        public static string Tap(string text) => Do($"tap {Find(text)}");

        public static string Type(string text, string value) => Do($"type {Find(text)} {value}");

        /// <summary>Logs in as the seeded manager and returns the main page.</summary>
        public static string LogIn()
        {
            Start();
            Type("E-posta veya Cep Telefonu", "manager@velledor.example");
            Type("Şifre", "Velledor.2024");
            return Tap("Giriş Yap");
        }
    }
}
