// Stand-in for the payment provider (https://pay.velledor.example/), the billing service whose page
// the card terminal shows. The manager API opens a payment of a person's open debt (person/paymentLink);
// GET pos/{paymentId} is its page, and a card posted there ({cardNumber, cardDate, cardFullName}) pays it.
// A well-formed card number (13 to 19 digits passing the Luhn check) is accepted, an empty or malformed
// one refused; no bank is asked. Paying records the collection for the person, carrying the payment id,
// over the units and categories owed (the ledger then takes it off what the person owes), issued by the user who
// asked for the link, into the site's bank account marked CardPayments in the seed. The answer is what the page passes to the app:
// {Result: "PaymentSuccess" or "PaymentFail", Message}.
using System.Globalization;
using System.Net;
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class Payments
{
    sealed class Payment
    {
        public Site Site;
        public JsonObject Person;
        public JsonArray Lines;
        public decimal Amount;
        public bool Paid;
        public string Issuer;
    }

    static readonly Dictionary<string, Payment> payments = new();

    /// <summary>A new payment of the person's open debt, asked for by the user named (called under the data lock, the figures settled); the address of its page.</summary>
    public static string Open(Site site, JsonObject person, string issuer)
    {
        var id = Guid.NewGuid().ToString();
        // What the person owes, per unit and category (as the ledger lists it): the lines the payment pays.
        var owed = site.Arr("banktransaction/userbankdetail")?.OfType<JsonObject>().FirstOrDefault(d => J.Str(d, "ExternalId") == (J.Str(person, "ProfileExternalId") ?? J.Str(person, "ExternalId")));
        var lines = new JsonArray((owed?["Apartments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(a => (JsonObject)a.DeepClone()).ToArray());
        foreach (var unit in lines.OfType<JsonObject>())
            foreach (var category in (unit["Categories"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Where(c => Ledger.Num(c, "Value") <= 0).ToList())
                ((JsonArray)unit["Categories"]).Remove(category);
        payments[id] = new Payment { Site = site, Person = person, Lines = lines, Issuer = issuer, Amount = Ledger.Lines(new JsonObject { ["ApartmentAmounts"] = lines.DeepClone() }).Sum(l => Ledger.Num(l.Category, "Value")) };
        return $"https://pay.velledor.example/pos/{id}";
    }

    public static async Task Handle(HttpContext ctx, Data data, string path)
    {
        var id = path.Split('/') is ["pos", var part] ? part : "";
        Payment payment;
        lock (data.Lock) payments.TryGetValue(id, out payment);
        if (payment == null) { ctx.Response.StatusCode = 404; return; }
        var currency = J.Str(payment.Person, "Currency") ?? "TL";
        if (ctx.Request.Method == "GET")
        {
            ctx.Response.ContentType = "text/html; charset=utf-8";
            await ctx.Response.WriteAsync($"<html><body><h1>{WebUtility.HtmlEncode(J.Str(payment.Site["site/detail"]?["SiteInfoDto"], "Name"))}</h1>" +
                $"<p>{WebUtility.HtmlEncode(J.Str(payment.Person, "FullName"))}</p><p>{payment.Amount.ToString("0.00", CultureInfo.InvariantCulture)} {currency}</p>" +
                $"<p>{(payment.Paid ? "Paid." : "Hold the card to the reader.")}</p></body></html>");
            return;
        }
        var card = await J.ReadBody(ctx.Request, data);
        string refused;
        lock (data.Lock)
        {
            refused = !WellFormed(J.Str(card, "cardNumber")) ? "The card number is not valid."
                : payment.Paid ? "This payment is already paid."
                : payment.Amount <= 0 ? "There is nothing to pay." : null;
            if (refused == null)
            {
                payment.Paid = true;
                // The collection pays the lines owed when the link was made, issued by who asked for the link, into the site's
                // account for card payments; the ledger then lowers what the person owes and raises that account's balance.
                var account = (payment.Site["banktransaction/overview"]?["Overview"] as JsonArray ?? new JsonArray()).Select(a => a?["BankDetail"]).FirstOrDefault(a => J.Str(a, "CardPayments") is "true" or "True");
                Manager.Do(payment.Site, "create", "detaliedcollection", null, new(), new JsonObject
                {
                    ["ProfileExternalId"] = J.Str(payment.Person, "ProfileExternalId"), ["PayExternalId"] = id, ["SavedBy"] = payment.Issuer, ["CashEntryExternalId"] = J.Str(account, "CashExternalId"),
                    ["CollectionDate"] = DateTime.Now.ToString("s"), ["Currency"] = currency, ["ApartmentAmounts"] = payment.Lines.DeepClone(), ["Description"] = "Card payment",
                });
            }
        }
        await J.Send(ctx, 200, new JsonObject { ["Result"] = refused == null ? "PaymentSuccess" : "PaymentFail", ["Message"] = refused ?? "The payment is approved." });
    }

    /// <summary>13 to 19 digits whose Luhn check digit is right.</summary>
    static bool WellFormed(string number)
    {
        if (number == null || number.Length is < 13 or > 19 || !number.All(char.IsAsciiDigit)) return false;
        var sum = 0;
        for (var i = 0; i < number.Length; i++)
        {
            var digit = number[number.Length - 1 - i] - '0';
            sum += i % 2 == 1 ? (digit * 2 > 9 ? digit * 2 - 9 : digit * 2) : digit;
        }
        return sum % 10 == 0;
    }
}
