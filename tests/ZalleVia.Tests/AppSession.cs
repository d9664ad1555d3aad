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

        static readonly Regex Numbered = new Regex(@"^\s*#(\d+) (.*)$", RegexOptions.Multiline);

        /// <summary>The numbers of the elements whose line holds the text, top to bottom.</summary>
        static int[] Numbers(string text)
        {
            var numbers = Numbered.Matches(Screen).Where(m => m.Groups[2].Value.Contains(text)).Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.True(numbers.Length > 0, $"no element \"{text}\" on the screen:\n{Screen}");
            return numbers;
        }

        /// <summary>The number of the first element whose line holds the text.</summary>
        public static int Find(string text) => Numbers(text)[0];

        /// <summary>The number of the n-th element (from 1) whose line holds the text.</summary>
        public static int Nth(string text, int n) => Numbers(text)[n - 1];

        public static string Tap(string text) => Do($"tap {Find(text)}");

        /// <summary>Taps the last element whose line holds the text (a popup's button over the page's).</summary>
        public static string TapLast(string text) => Do($"tap {Numbers(text)[^1]}");

        public static string Type(string text, string value) => Do($"type {Find(text)} {value}");

        public static string Pick(string options, string item) => Do($"pick {Find(options)} {item}");

        /// <summary>The first numbered element from the line on (step 1 down, -1 up) whose line holds what.</summary>
        static int Element(int line, int step, string what = "")
        {
            var lines = Screen.Split('\n');
            for (var i = line; i >= 0 && i < lines.Length; i += step)
            {
                var m = Numbered.Match(lines[i]);
                if (m.Success && m.Groups[2].Value.Contains(what)) return int.Parse(m.Groups[1].Value);
            }
            throw new Xunit.Sdk.XunitException($"no element \"{what}\" from line {line}:\n{Screen}");
        }

        /// <summary>The first line holding the text; for a row, not an entry that only echoes what was typed.</summary>
        static int LineOf(string text, bool shown = false)
        {
            var at = Array.FindIndex(Screen.Split('\n'), l => l.Contains(text) && !(shown && Regex.IsMatch(l, @"^\s*#\d+ (Entry|Editor) ")));
            Assert.True(at >= 0, $"no \"{text}\" on the screen:\n{Screen}");
            return at;
        }

        /// <summary>The number of the first element after the line holding the text whose line holds what (a field under its caption).</summary>
        public static int After(string text, string what = "") => Element(LineOf(text) + 1, 1, what);

        public static string TapAfter(string text) => Do($"tap {After(text)}");

        /// <summary>The number of the element that shows the text: the last one listed up to the line holding it (a list row and its lines).</summary>
        public static int Row(string text) => Element(LineOf(text, shown: true), -1);

        /// <summary>Waits for the text and taps the element (a list row, a menu entry) that shows it.</summary>
        public static string TapRow(string text)
        {
            WaitFor(text);
            return Do($"tap {Row(text)}");
        }

        /// <summary>Logs in and opens the menu's entries in turn (a group, then its entry).</summary>
        public static void OpenMenu(params string[] items)
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Menü\"");
            foreach (var item in items) TapRow(item);
        }

        /// <summary>Logs in as the seeded manager and returns the main page.</summary>
        public static string LogIn()
        {
            Start();
            Type("E-posta veya Cep Telefonu", "manager@velledor.example");
            Type("Şifre", "Velledor.2024");
            return Tap("Giriş Yap");
        }

        /// <summary>Logs in and opens the person's row on the persons tab.</summary>
        public static void OpenPerson(string name)
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("\"Kişiler\"");
            TapRow(name);
            WaitFor("[ConnectedPersonDetail]");
        }
    }
}
