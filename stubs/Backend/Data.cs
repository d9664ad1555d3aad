// Part of the stand-in for the app's back ends: the in-memory state (users and tokens of the
// account API, one store per SiteId for the manager API, uploaded files), seeded from seed.json.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public class Data
{
    public readonly object Lock = new();
    public readonly int TokenLifetime;
    public readonly ConcurrentDictionary<string, (string Type, byte[] Bytes)> Files = new();
    public readonly Dictionary<string, (JsonObject User, string Code, DateTime Expires)> ResetCodes = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>Two-step log-in codes sent, by user e-mail.</summary>
    public readonly Dictionary<string, (string Code, DateTime Expires)> TwoStepCodes = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>Settings: an app whose ApplicationVersion header is below MinimumAppVersion must update;
    /// until MaintenanceUntil (UTC) every request is answered 503 "Maintenance".</summary>
    public int MinimumAppVersion;
    public DateTime MaintenanceUntil;
    readonly JsonArray users;
    readonly JsonObject allSites, sites;
    readonly Dictionary<int, Site> stores = new();
    readonly Dictionary<string, (JsonObject User, DateTime Expires)> access = new();
    readonly Dictionary<string, JsonObject> refresh = new();

    public Data(string seedJson)
    {
        var seed = JsonNode.Parse(seedJson)!.AsObject();
        users = seed["Users"]!.AsArray();
        allSites = seed["AllSites"] as JsonObject;
        sites = seed["Sites"] as JsonObject ?? new JsonObject();
        TokenLifetime = (int?)seed["TokenLifetimeSeconds"] ?? 3600;
        MinimumAppVersion = (int?)seed["MinimumAppVersion"] ?? 0;
    }

    /// <summary>A user by e-mail, phone number or user name, as typed on Login.</summary>
    public JsonObject FindUser(string credential) => users.OfType<JsonObject>().FirstOrDefault(u =>
        !string.IsNullOrWhiteSpace(credential) && new[] { "EmailAddress", "PhoneNumber", "UserName" }
            .Any(k => string.Equals(J.Str(u["User"], k), credential.Trim(), StringComparison.OrdinalIgnoreCase)));

    public JsonObject IssueTokens(JsonObject user)
    {
        lock (Lock)
        {
            var token = NewToken();
            var refreshToken = NewToken();
            access[token] = (user, DateTime.UtcNow.AddSeconds(TokenLifetime));
            refresh[refreshToken] = user;
            return new JsonObject { ["access_token"] = token, ["refresh_token"] = refreshToken, ["expires_in"] = TokenLifetime, ["token_type"] = "bearer" };
        }
    }

    public JsonObject UserByRefresh(string token)
    {
        lock (Lock) return token != null && refresh.TryGetValue(token, out var user) ? user : null;
    }

    /// <summary>The user of the request's Bearer token, or null when it is missing, unknown or expired.</summary>
    public JsonObject UserOf(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
        lock (Lock) return access.TryGetValue(header[7..].Trim(), out var entry) && entry.Expires > DateTime.UtcNow ? entry.User : null;
    }

    /// <summary>The store of a site the user has a profile on; built on first use from AllSites and the site's own part.</summary>
    public Site Site(JsonObject user, int siteId)
    {
        if (!(user["Profiles"] as JsonArray ?? new JsonArray()).Any(p => (int?)p?["SiteId"] == siteId)) return null;
        lock (Lock)
        {
            if (!stores.TryGetValue(siteId, out var site))
                stores[siteId] = site = new Site(allSites, sites[siteId.ToString()] as JsonObject);
            return site;
        }
    }

    static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}

/// <summary>One site's resources, keyed by route (lower case, without "api/"): arrays are collections, anything else a single record.</summary>
public class Site
{
    readonly Dictionary<string, JsonNode> resources = new();
    /// <summary>Who sends the request being served (set under the data lock): the user's profile id on this site and name.</summary>
    public string MyProfileId, MyName;

    public Site(params JsonObject[] parts)
    {
        foreach (var part in parts.Where(p => p != null))
            foreach (var (key, value) in part)
                resources[Norm(key)] = value?.DeepClone();
    }

    public static string Norm(string route)
    {
        route = route.Trim('/').ToLowerInvariant();
        return route.StartsWith("api/") ? route[4..] : route;
    }

    public bool Has(string route) => route != null && resources.ContainsKey(route);
    public JsonNode this[string route] => route != null && resources.TryGetValue(route, out var v) ? v : null;
    public JsonArray Arr(string route) => this[route] as JsonArray;
}
