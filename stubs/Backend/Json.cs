// Part of the stand-in for the app's back ends: reading request bodies (JSON, form-encoded and
// multipart with "images" file parts) into JSON nodes, and small JSON helpers.
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ZalleVia.Backend;

public static class J
{
    static readonly JsonSerializerOptions Output = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly string PublicUrl = Environment.GetEnvironmentVariable("ZALLEVIA_MANAGER_PUBLIC_URL") ?? "https://managerapi.velledor.example/";

    /// <summary>A property's value as text, found case-insensitively (the app sends some bodies in camelCase).</summary>
    public static string Str(JsonNode node, string key) =>
        node is JsonObject o ? o.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value?.ToString() : null;

    public static bool Has(JsonObject o, string key) => o.Any(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase));

    /// <summary>Sets a property, replacing one of the same name in any case.</summary>
    public static void Set(JsonObject o, string key, JsonNode value)
    {
        var old = o.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Key;
        if (old != null) o.Remove(old);
        o[key] = value;
    }

    public static async Task Send(HttpContext ctx, int status, JsonNode body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(body?.ToJsonString(Output) ?? "null");
    }

    /// <summary>
    /// The request body as JSON. Form bodies become an object: "A.B" and "List[i].B" names nest,
    /// True/False become booleans, tr-TR dates become ISO dates. Images ("images" file parts, or
    /// base64 ImageBytes in JSON) are kept in memory and listed under ImageUrls as {Key, Url}.
    /// </summary>
    public static async Task<JsonNode> ReadBody(HttpRequest request, Data data)
    {
        if (request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            var o = new JsonObject();
            foreach (var (key, value) in form) SetPath(o, key, Scalar(value.ToString()));
            var keys = (o["Images"] ?? o["ImageBytes"]) as JsonArray;
            var i = 0;
            foreach (var file in form.Files)
            {
                using var stream = new MemoryStream();
                await file.CopyToAsync(stream);
                AddImage(o, data, Str(keys?.ElementAtOrDefault(i++), "Key") ?? file.FileName, file.FileName, stream.ToArray(), file.ContentType);
            }
            if (form.Files.Count > 0) { o.Remove("Images"); o.Remove("ImageBytes"); }
            return o;
        }
        var text = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
        var node = string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        if (node is JsonObject json && json["ImageBytes"] is JsonArray images)
        {
            foreach (var image in images.OfType<JsonObject>().Where(x => !string.IsNullOrEmpty(Str(x, "ImageByte"))))
                AddImage(json, data, Str(image, "Key"), "image.jpg", Convert.FromBase64String(Str(image, "ImageByte")), "image/jpeg");
            json.Remove("ImageBytes");
        }
        return node;
    }

    static void AddImage(JsonObject o, Data data, string key, string fileName, byte[] bytes, string type)
    {
        var name = Guid.NewGuid().ToString("N") + Path.GetExtension(fileName);
        data.Files[name] = (string.IsNullOrEmpty(type) ? "application/octet-stream" : type, bytes);
        if (o["ImageUrls"] is not JsonArray urls) o["ImageUrls"] = urls = new JsonArray();
        urls.Add(new JsonObject { ["Key"] = key ?? name, ["Url"] = PublicUrl + "files/" + name });
    }

    static JsonNode Scalar(string value)
    {
        if (bool.TryParse(value, out var b)) return b;
        if (DateTime.TryParseExact(value, "dd.MM.yyyy HH:mm:ss", new CultureInfo("tr-TR"), DateTimeStyles.None, out var date))
            return date.ToString("yyyy-MM-ddTHH:mm:ss");
        // A form field holds a decimal as the phone writes it (tr-TR: "123,5").
        if (Regex.IsMatch(value, @"^-?\d+,\d+$")) return decimal.Parse(value, new CultureInfo("tr-TR"));
        return value;
    }

    static void SetPath(JsonObject root, string path, JsonNode value)
    {
        JsonNode current = root;
        var parts = path.Split('.');
        for (var n = 0; n < parts.Length; n++)
        {
            var m = Regex.Match(parts[n], @"^(.*?)(?:\[(\d+)\])?$");
            var name = m.Groups[1].Value;
            var last = n == parts.Length - 1;
            var obj = (JsonObject)current;
            if (!m.Groups[2].Success)
            {
                if (last) { obj[name] = value; return; }
                current = obj[name] as JsonObject ?? (JsonNode)(obj[name] = new JsonObject());
                continue;
            }
            var index = int.Parse(m.Groups[2].Value);
            if (obj[name] is not JsonArray list) obj[name] = list = new JsonArray();
            while (list.Count <= index) list.Add(new JsonObject());
            if (last) { list[index] = value; return; }
            current = list[index];
        }
    }
}
