// Stands in for the app's two back ends: the account API (token, user, sites, password, settings)
// and the manager API ("managerapi", everything under api/...). The host forwards
// https://account.velledor.example/X to /account/X and https://managerapi.velledor.example/X to
// /managerapi/X on this server, and the payment provider's pages (Payments.cs) to /pay/X. Data lives in
// memory, seeded from seed.json.
using System.Text.RegularExpressions;

ZalleVia.Backend.Server.Build(args).Run();

namespace ZalleVia.Backend
{
    public static class Server
    {
        /// <summary>
        /// The server, not yet started. Address: --urls or ASPNETCORE_URLS, else 127.0.0.1 on
        /// ZALLEVIA_BACKEND_PORT (default 5080). Seed: seedPath, else ZALLEVIA_BACKEND_SEED, else
        /// seed.json beside the program. ZALLEVIA_BACKEND_LOG=1 prints each request. The Data is a service.
        /// </summary>
        public static WebApplication Build(string[] args, string seedPath = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls($"http://127.0.0.1:{Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND_PORT") ?? "5080"}");
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

            seedPath ??= Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND_SEED") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            var data = new Data(File.ReadAllText(seedPath));
            var log = Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND_LOG") == "1";
            // ZALLEVIA_BACKEND_MAINTENANCE=N: the back ends are under maintenance for N seconds from the start.
            if (int.TryParse(Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND_MAINTENANCE"), out var downSeconds))
                data.MaintenanceUntil = DateTime.UtcNow.AddSeconds(downSeconds);
            builder.Services.AddSingleton(data);

            var app = builder.Build();
            app.Run(async ctx =>
            {
                // "//" is collapsed: the app builds some routes as https://host//verificationcode.
                var path = Regex.Replace(ctx.Request.Path.Value ?? "", "/{2,}", "/").Trim('/');
                var slash = path.IndexOf('/');
                var api = slash < 0 ? path : path[..slash];
                var rest = slash < 0 ? "" : path[(slash + 1)..];
                if (log) Console.WriteLine($"{ctx.Request.Method} /{path}{ctx.Request.QueryString}");
                if (data.MaintenanceUntil > DateTime.UtcNow)
                {
                    ctx.Response.StatusCode = 503;
                    await ctx.Response.WriteAsync("Maintenance: the service is being updated.");
                    return;
                }
                if (api.Equals("account", StringComparison.OrdinalIgnoreCase)) await Account.Handle(ctx, data, rest);
                else if (api.Equals("managerapi", StringComparison.OrdinalIgnoreCase)) await Manager.Handle(ctx, data, rest);
                else if (api.Equals("pay", StringComparison.OrdinalIgnoreCase)) await Payments.Handle(ctx, data, rest);
                else ctx.Response.StatusCode = 404;
            });
            return app;
        }
    }
}
