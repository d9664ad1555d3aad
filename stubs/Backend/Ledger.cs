// Part of the stand-in for the manager back end: the money figures, computed from the site's records.
// A resident owes, per unit and category, what the debits charge less what the collections and the
// bank movements matched to them pay; a cash box (a bank account of the overview) holds its seeded
// opening balance plus the collections into it and the movements matched on it. Before a request is
// answered these figures are written where the app reads them: the persons' balances,
// banktransaction/userbankdetail, the accounts' CashBalance, financialstatus/cash (the dashboard adds
// it up) and the balance the receipts print.
using System.Globalization;
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class Ledger
{
    static readonly CultureInfo Turkish = new("tr-TR");

    public static decimal Num(JsonNode node, string key) => decimal.TryParse(J.Str(node, key), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0;

    /// <summary>An amount as the app's texts write it: 1.250,00 TL.</summary>
    public static string Money(decimal value, string currency = "TL") => string.Format(Turkish, "{0:#,0.00} {1}", value, currency ?? "TL");

    /// <summary>A collection's lines: the units it pays for, each with its categories and the amount (Value) paid on them.</summary>
    public static List<(JsonObject Apartment, JsonObject Category)> Lines(JsonNode collection) => (collection?["ApartmentAmounts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
        .SelectMany(a => (a["Categories"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(c => (Apartment: a, Category: c))).ToList();

    static IEnumerable<JsonObject> All(Site site, string resource) => site.Arr(resource)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

    /// <summary>What each person was charged and paid, per unit and category: (person, unit, category, charged, paid).</summary>
    static IEnumerable<(string Person, string Unit, string Category, decimal Charged, decimal Paid)> Entries(Site site) =>
        All(site, "debit").Select(d => (J.Str(d, "ProfileExternalId"), J.Str(d, "ApartmentExternalId"), J.Str(d, "CategoryExternalId"), Num(d, "Total"), 0m))
        .Concat(All(site, "detaliedcollection").SelectMany(c => Lines(c).Select(l =>
            (J.Str(c, "ProfileExternalId"), J.Str(l.Apartment, "ApartmentExternalId"), J.Str(l.Category, "VoucherCategoryExternalId"), 0m, Num(l.Category, "Value")))))
        .Concat(All(site, "banktransaction").SelectMany(m => (m["Apartments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().SelectMany(a =>
            (a["Categories"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(c => (J.Str(m, "ProfileExternalId"), J.Str(a, "ExternalId"), J.Str(c, "ExternalId"), 0m, Num(c, "Amount"))))));

    static string PersonId(JsonObject person) => J.Str(person, "ProfileExternalId") ?? J.Str(person, "ExternalId");

    /// <summary>A person's units as the unit pickers list them; with no person, every unit of the site.</summary>
    public static JsonArray Units(Site site, string personId)
    {
        var person = All(site, "person").FirstOrDefault(p => personId != null && (PersonId(p) == personId || J.Str(p, "ExternalId") == personId));
        var own = (person?["Apartments"] as JsonArray ?? new JsonArray()).Select(a => J.Str(a, "ExternalId")).ToList();
        return new JsonArray(All(site, "site/apartments").Select((u, i) => (Unit: u, Id: i + 1)).Where(x => personId == null || own.Contains(J.Str(x.Unit, "ExternalId")))
            .Select(x => (JsonNode)new JsonObject { ["Id"] = x.Id, ["Key"] = x.Id, ["ExternalId"] = J.Str(x.Unit, "ExternalId"), ["Value"] = J.Str(x.Unit, "ApartmentName"), ["Name"] = J.Str(x.Unit, "ApartmentName") }).ToArray());
    }

    /// <summary>Writes the figures computed from the records into the records that show them.</summary>
    public static void Settle(Site site)
    {
        var entries = Entries(site).ToList();
        var categories = All(site, "detaliedcollection/categorylist").ToList();
        var balances = new Dictionary<string, decimal>();
        var details = site.Arr("banktransaction/userbankdetail");
        details?.Clear();
        foreach (var person in All(site, "person"))
        {
            var id = PersonId(person);
            var own = entries.Where(e => e.Person == id).ToList();
            var currency = J.Str(person, "Currency") ?? "TL";
            J.Set(person, "Debt", own.Sum(e => e.Charged));
            J.Set(person, "Due", own.Sum(e => e.Paid));
            J.Set(person, "Balance", balances[id] = own.Sum(e => e.Charged - e.Paid));
            // What the person owes per unit and category, as the collection entry and the bank matching split a payment over.
            details?.Add(new JsonObject
            {
                ["ExternalId"] = id, ["FullName"] = J.Str(person, "FullName"), ["ApartmentName"] = J.Str(person, "ApartmentsText"),
                ["Apartments"] = new JsonArray(Units(site, id).Select(u => (JsonNode)new JsonObject
                {
                    ["ApartmentId"] = u["Id"]?.DeepClone(), ["ApartmentExternalId"] = J.Str(u, "ExternalId"), ["ApartmentName"] = J.Str(u, "Name"), ["Currency"] = currency,
                    ["Categories"] = new JsonArray(categories.Select(c => (JsonNode)new JsonObject
                    {
                        ["Id"] = c["Id"]?.DeepClone(), ["VoucherCategoryExternalId"] = J.Str(c, "ExternalId"), ["Name"] = J.Str(c, "Name"), ["Currency"] = currency,
                        ["Value"] = own.Where(e => e.Unit == J.Str(u, "ExternalId") && e.Category == J.Str(c, "ExternalId")).Sum(e => e.Charged - e.Paid),
                    }).ToArray()),
                }).ToArray()),
            });
        }
        // The cash boxes: the opening balance, the collections into them and the bank movements matched on them.
        var safes = site.Arr("financialstatus/cash");
        safes?.Clear();
        foreach (var account in (site["banktransaction/overview"]?["Overview"] as JsonArray ?? new JsonArray()).Select(a => a?["BankDetail"]).OfType<JsonObject>())
        {
            var box = J.Str(account, "CashExternalId");
            var balance = Num(account, "OpeningBalance") + All(site, "detaliedcollection").Where(c => J.Str(c, "CashEntryExternalId") == box).Sum(c => Num(c, "Amount"))
                + All(site, "banktransaction").Where(m => J.Str(m, "CashExternalId") == box).Sum(m => Num(m, "Amount"));
            J.Set(account, "CashBalance", balance);
            safes?.Add(new JsonObject { ["ExternalId"] = box, ["Name"] = J.Str(account, "CashName"), ["Balance"] = balance, ["Currency"] = J.Str(account, "Currency") ?? "TL" });
        }
        // The receipts print the person's balance as the persons list shows it: 250,00 TL (B) owed, +300,00 TL (A) in credit.
        string Balance(JsonNode record) => balances.TryGetValue(J.Str(record, "ProfileExternalId") ?? "", out var b)
            ? string.Format(Turkish, b < 0 ? "{0:+#,0.00} {1} (A)" : "{0:#,0.00} {1} (B)", Math.Abs(b), J.Str(record, "Currency") ?? "TL") : null;
        foreach (var collection in All(site, "detaliedcollection"))
            if (collection["PrintData"] is JsonObject receipt) J.Set(receipt, "Balance", Balance(collection));
        foreach (var debit in All(site, "debit")) J.Set(debit, "DebitPrintDto", DebitReceipt(site, debit, Balance(debit)));
    }

    /// <summary>The receipt of a debit (GET api/debit/{id} carries it; saving answers with it).</summary>
    static JsonObject DebitReceipt(Site site, JsonObject debit, string balance)
    {
        var currency = J.Str(debit, "Currency") ?? "TL";
        string Day(string key) => DateTime.TryParse(J.Str(debit, key), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.ToString("dd.MM.yyyy") : null;
        return new JsonObject
        {
            ["SiteName"] = J.Str(site["site/detail"]?["SiteInfoDto"], "Name"), ["Date"] = Day("Date"), ["DueDate"] = Day("DueDate"),
            ["FiscalQuarter"] = J.Str(debit, "FiscalQuarterName"), ["ProfileName"] = J.Str(debit, "ProfileName"), ["ApartmentName"] = J.Str(debit, "ApartmentName"),
            ["CategoryName"] = J.Str(debit, "CategoryName"), ["Description"] = J.Str(debit, "Description"),
            ["ExpenseItem"] = new JsonArray((debit["ExpenseItem"] as JsonArray ?? new JsonArray()).Select(e => (JsonNode)new JsonObject { ["Name"] = J.Str(e, "Name"), ["Value"] = Money(Num(e, "Amount"), currency) }).ToArray()),
            ["SubTotal"] = Money(Num(debit, "SubTotal"), currency), ["VatTotal"] = Money(Num(debit, "VatTotal"), currency), ["Total"] = Money(Num(debit, "Total"), currency),
            ["CompensationTotal"] = Money(Num(debit, "CompensationTotal"), currency), ["HasCompensation"] = J.Str(debit, "CompensationApply") is "true" or "True",
            ["UsingVat"] = J.Str(site["site/usevat"], "UsingVat") is "true" or "True", ["Balance"] = balance,
            ["UpdateDate"] = Day("SavedDate"), ["UpdateUser"] = J.Str(debit, "SavedBy"),
        };
    }
}
