// Stand-in for the Android head's start: runs the ZalleVia app in a console and takes a person's
// commands from standard input (see the README). Without the setting ZALLEVIA_BACKEND it starts the
// back-end replacement here first, on 127.0.0.1 and the port ZALLEVIA_BACKEND_PORT (default 5080).
using System;
using System.IO;
using System.Linq;
using ZalleVia.Host;

if (Environment.GetEnvironmentVariable("ZALLEVIA_HOST_TRACE") == "1")
    AppDomain.CurrentDomain.FirstChanceException += (s, e) => Console.Error.WriteLine("[exception] " + e.Exception.GetType().Name + ": " + e.Exception.Message);
// The back end below keeps its data in memory, so each start begins as a fresh install too.
if (Environment.GetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR") == null)
    Environment.SetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR", Directory.CreateTempSubdirectory("zallevia-").FullName);
if (Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND") == null)
{
    var server = ZalleVia.Backend.Server.Build(new[] { "--Logging:LogLevel:Microsoft.Hosting.Lifetime=Warning" });
    await server.StartAsync();
    HostHttpHandler.Backend = server.Urls.First();
}
var host = AppHost.StartApp();
Console.Write(host.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    if (line.Trim().Length == 0) continue;
    try { Console.Write(host.Do(line)); }
    catch (Exception e) { Console.WriteLine("! " + e.GetBaseException().Message); }
}
