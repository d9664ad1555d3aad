// Part of the stand-in for the manager back end: account statements (of a person, of a current
// account) and collection receipts, built as small PDF files with PdfPig from the site's records.
// The file is kept in the server's files and answered as an address on this server itself
// (http://127.0.0.1:PORT/managerapi/files/...), which the app downloads with a plain HttpClient.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace ZalleVia.Backend;

public static class Statements
{
    static readonly CultureInfo Money = new("tr-TR");
    /// <summary>DejaVu Sans (Debian's fonts-dejavu-core) writes Turkish letters; without it Helvetica writes them without their marks.</summary>
    const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

    record Move(DateTime Date, string Text, decimal Plus, decimal Minus);

    /// <summary>The answer of a statement or receipt route, or null when the path is none of them. self is this server's address.</summary>
    public static (JsonNode, string)? Route(Data data, Site site, string self, string method, string path, Dictionary<string, string> query, JsonNode body)
    {
        if (method == "POST" && path == "detaliedcollection/reporturl")
        {
            // A collection's receipt link (what the share sheet sends).
            var paid = site.Arr("detaliedcollection")?.OfType<JsonObject>().FirstOrDefault(c => Is(c, J.Str(body, "collectionExternalId"), "ExternalId", "CollectionExternalId"));
            if (paid == null) return (null, "The record was not found.");
            return (new JsonObject { ["Url"] = Keep(data, self, $"receipt-{J.Str(paid, "ExternalId")}.pdf", Receipt(site, paid)) }, null);
        }
        if (method != "GET" || path is not ("person/statementurl" or "currentaccount/statementurl")) return null;
        var id = query.GetValueOrDefault("profileExternalId");
        var from = Day(query.GetValueOrDefault("startDate")) ?? DateTime.MinValue;
        var to = Day(query.GetValueOrDefault("endDate"))?.AddDays(1) ?? DateTime.MaxValue;
        string title, name, plus, minus, currency;
        List<Move> moves;
        if (path.StartsWith("person"))
        {
            // A person's debits and collections; the balance is what they owe.
            var person = site.Arr("person")?.OfType<JsonObject>().FirstOrDefault(p => Is(p, id, "ExternalId", "ProfileExternalId"));
            if (person == null) return (null, "The record was not found.");
            bool Theirs(JsonObject x) => Is(person, J.Str(x, "ProfileExternalId"), "ExternalId", "ProfileExternalId");
            moves = Records(site, "debit").Where(Theirs).Select(d => new Move(Day(J.Str(d, "Date")) ?? default, Join("Debit", J.Str(d, "Description")), Amount(d, "Total"), 0))
                .Concat(Records(site, "detaliedcollection").Where(Theirs).Select(c => new Move(Day(J.Str(c, "CollectionDate")) ?? default,
                    Join("Collection", J.Str(c, "DocumentNumber"), J.Str(c, "Description")), 0, Amount(c, "Amount")))).ToList();
            (title, name, plus, minus, currency) = ("Account statement", $"{J.Str(person, "FullName")} ({J.Str(person, "ApartmentsText")})", "Debit", "Collection", J.Str(person, "Currency") ?? "TL");
            id = J.Str(person, "ExternalId");
        }
        else
        {
            // A current account's seeded movements; the balance is Due less Debt, as the account's Balance.
            var account = site.Arr("currentaccount")?.OfType<JsonObject>().FirstOrDefault(a => Is(a, id, "ExternalId"));
            if (account == null) return (null, "The record was not found.");
            moves = Records(site, "currentaccount/movements").Where(m => Is(account, J.Str(m, "CurrentAccountExternalId"), "ExternalId"))
                .Select(m => new Move(Day(J.Str(m, "Date")) ?? default, J.Str(m, "Description"), Amount(m, "Due"), Amount(m, "Debt"))).ToList();
            (title, name, plus, minus, currency) = ("Current account statement", $"{J.Str(account, "CurrentAccountTitle")} ({J.Str(account, "CurrentAccountCode")})", "Due", "Debt", J.Str(account, "Currency") ?? "TL");
        }
        var inRange = moves.Where(m => m.Date >= from && m.Date < to).OrderBy(m => m.Date).ToList();
        // No movement in the range: no statement (the app says so).
        if (inRange.Count == 0) return (new JsonObject { ["Url"] = null, ["ProfileExternalId"] = id }, null);
        var opening = moves.Where(m => m.Date < from).Sum(m => m.Plus - m.Minus);
        var lines = new List<string[]> { new[] { "Date", "Description", plus, minus, "Balance" } };
        var balance = opening;
        foreach (var m in inRange)
        {
            balance += m.Plus - m.Minus;
            lines.Add(new[] { m.Date.ToLocalTime().ToString("dd.MM.yyyy"), m.Text, m.Plus == 0 ? "" : Text(m.Plus), m.Minus == 0 ? "" : Text(m.Minus), Text(balance) });
        }
        lines.Add(new[] { "", "Totals", Text(inRange.Sum(m => m.Plus)), Text(inRange.Sum(m => m.Minus)), "" });
        var range = $"{(from == DateTime.MinValue ? "" : from.ToLocalTime().ToString("dd.MM.yyyy"))} - {(to == DateTime.MaxValue ? "" : to.AddDays(-1).ToLocalTime().ToString("dd.MM.yyyy"))}";
        var pdf = Pdf(new[] { title, J.Str(site["site/detail"]?["SiteInfoDto"], "Name"), name, range, $"Opening balance: {Text(opening)} {currency}" },
            new double[] { 50, 115, 330, 410, 490 }, lines, $"Closing balance: {Text(balance)} {currency}");
        return (new JsonObject { ["Url"] = Keep(data, self, $"statement-{id}-{from.ToLocalTime():yyyyMMdd}-{to.AddDays(-1).ToLocalTime():yyyyMMdd}.pdf", pdf), ["ProfileExternalId"] = id }, null);
    }

    /// <summary>A collection's receipt: the site, the payer, the document, the apartments' categories and the total.</summary>
    static byte[] Receipt(Site site, JsonObject paid)
    {
        var print = paid["PrintData"] as JsonObject;
        var lines = new List<string[]> { new[] { "Apartment", "Category", "Amount" } };
        foreach (var apartment in (print?["Apartments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            foreach (var category in (apartment["Categories"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                lines.Add(new[] { J.Str(apartment, "Name"), J.Str(category, "Name"), Text(Amount(category, "Value")) });
        var currency = J.Str(paid, "Currency") ?? "TL";
        return Pdf(new[] { "Collection receipt", J.Str(site["site/detail"]?["SiteInfoDto"], "Name"), $"Received from: {J.Str(paid, "ProfileName")}",
            $"Date: {Day(J.Str(paid, "CollectionDate"))?.ToLocalTime():dd.MM.yyyy}  Document no: {J.Str(paid, "DocumentNumber")}", J.Str(paid, "Description") },
            new double[] { 50, 200, 400 }, lines, $"Total: {Text(Amount(paid, "Amount"))} {currency}");
    }

    /// <summary>A page (or more) of heading lines, a table whose first row is its head, and a closing line.</summary>
    static byte[] Pdf(IEnumerable<string> heading, double[] columns, List<string[]> table, string closing)
    {
        using var builder = new PdfDocumentBuilder();
        var unicode = File.Exists(FontFile);
        var font = unicode ? builder.AddTrueTypeFont(File.ReadAllBytes(FontFile)) : builder.AddStandard14Font(UglyToad.PdfPig.Fonts.Standard14Fonts.Standard14Font.Helvetica);
        string Plain(string s) => unicode ? s : new string(s.Replace('ı', 'i').Normalize(NormalizationForm.FormD).Where(c => c < 128).ToArray());
        PdfPageBuilder page = null;
        double y = 0;
        void Write(double x, string text, double size = 10)
        {
            if (page == null || y < 50) (page, y) = (builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4), 790);
            if (!string.IsNullOrEmpty(text)) page.AddText(Plain(text), size, new PdfPoint(x, y), font);
        }
        var first = true;
        foreach (var line in heading.Where(h => !string.IsNullOrEmpty(h)))
        {
            Write(50, line, first ? 14 : 10);
            y -= first ? 22 : 15;
            first = false;
        }
        y -= 10;
        foreach (var row in table)
        {
            for (var i = 0; i < row.Length; i++)
                Write(columns[i], row[i]?.Length > 38 ? row[i][..38] : row[i]);
            y -= 15;
        }
        y -= 10;
        Write(50, closing, 12);
        return builder.Build();
    }

    static string Keep(Data data, string self, string name, byte[] pdf)
    {
        data.Files[name] = ("application/pdf", pdf);
        return $"{self}/managerapi/files/{name}";
    }

    static string Join(params string[] parts) => string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)));

    static IEnumerable<JsonObject> Records(Site site, string resource) => site.Arr(resource)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

    static bool Is(JsonObject record, string id, params string[] keys) => !string.IsNullOrEmpty(id) && keys.Any(k => string.Equals(J.Str(record, k), id, StringComparison.OrdinalIgnoreCase));

    /// <summary>A date as an instant (UTC), read as the generic store's date filter reads it.</summary>
    static DateTime? Day(string value) => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var d) ? d : null;

    static decimal Amount(JsonObject record, string key) => decimal.TryParse(J.Str(record, key), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0;

    static string Text(decimal value) => value.ToString("#,0.00", Money);
}
