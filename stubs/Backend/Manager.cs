// Part of the stand-in for the app's back ends: the manager API ("managerapi", routes under api/).
// Every answer is HTTP 200 with {Success, Data, Message, Action}. One generic store per SiteId
// serves the plain list/get/create/update/delete/lookup routes; the few routes of another shape
// are mapped onto it in Aliases, and the dashboard counters are computed from it.
using System.Globalization;
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class Manager
{
    const int PageSize = 20;
    static readonly string[] PageKeys = { "page", "pageNumber", "pageId" };
    static readonly string[] SearchKeys = { "searchText", "search", "text" };
    static readonly string[] BaseIds = { "ExternalId", "Id", "Guid" };
    static readonly string[] FromKeys = { "start", "startDate" }, ToKeys = { "end", "endDate" };

    /// <summary>Record ids that some resources send under another name.</summary>
    static readonly Dictionary<string, string> OtherIds = new()
    {
        ["ticket"] = "TicketExternalId", ["person"] = "ProfileExternalId",
        ["detaliedcollection"] = "CollectionExternalId", ["banktransaction"] = "BankTransactionExternalId",
    };

    /// <summary>Resources whose create/update answer with the stored record (TicketDto, receipts) instead of its id.</summary>
    static readonly string[] RecordReplies = { "ticket", "debit", "detaliedcollection" };

    /// <summary>
    /// Routes not of the plain shape (list at C, record at C/{id}): pattern, resource, operation.
    /// A "get" without {id} in the pattern takes the id from its ...ExternalId query value.
    /// </summary>
    static readonly (string Pattern, string Resource, string Op)[] Aliases =
    {
        ("fault/list", "fault", "list"), ("maintenance/list", "maintenance", "list"), ("audit/list", "audit", "list"),
        ("person/list", "person", "list"), ("ticket/person", "person", "list"), ("debit/list", "debit", "list"),
        ("ticket/filter", "ticket", "list"),
        ("personnel/unauthorizelist", "personnel", "list"), ("securitytourlist/personnel", "personnel", "list"),
        ("currentaccount/getcurrentaccountlist", "currentaccount", "list"),
        ("detaliedcollection/getdetaliedcollectionlist", "detaliedcollection", "list"),
        ("detaliedcollection/getbycollectionexternalid", "detaliedcollection", "get"),
        ("maintenance/v2/{id}", "maintenance", "get"), ("maintenance/devicev2/{id}", "maintenance/device", "get"),
        ("maintenance/devicecreate", "maintenance/device", "create"),
        ("tourroutes/{id}/detail", "tourroutes", "get"), ("securitytourlist/{id}/securitytourlistdetail", "securitytourlist", "get"),
        ("audit/form", "audit/auditformlist", "get"),
        ("ticket/completed", "ticket", "get"), ("ticket/uncompleted", "ticket", "get"),
        ("personnel/byexternalid", "personnel", "get"), ("reservation/byexternalid", "reservation", "get"),
        ("specialoffer/detailv2", "specialoffer/campaings", "get"),
        ("specialoffer/formdatav2", "specialoffer/formdatav2", "get"),
        ("banktransaction/userbankdetail", "banktransaction/userbankdetail", "get"), ("detaliedcollection/userbankdetail", "banktransaction/userbankdetail", "get"),
    };

    public static async Task Handle(HttpContext ctx, Data data, string rawPath)
    {
        var request = ctx.Request;
        var path = Site.Norm(rawPath);
        if (request.Method == "GET" && path.StartsWith("files/") && data.Files.TryGetValue(path[6..], out var file))
        {
            ctx.Response.ContentType = file.Type;
            await ctx.Response.Body.WriteAsync(file.Bytes);
            return;
        }
        // The client's error log comes without a token; it is accepted and dropped.
        if (path == "errorlog") { await Reply(ctx, null, null); return; }
        // Forced update: the app's version is below the seeded minimum (no token needed: the unavailable page checks it before log-in).
        if (path == "settings/forceupdate")
        {
            await Reply(ctx, int.TryParse(request.Headers["ApplicationVersion"], out var version) && version < data.MinimumAppVersion, null);
            return;
        }
        var user = data.UserOf(request);
        if (user == null) { ctx.Response.StatusCode = 401; await Reply(ctx, null, "Authorization has been denied for this request."); return; }
        // Push-token register/unregister: there is no push service here.
        if (path is "auth/token/add" or "auth/token/update") { await Reply(ctx, null, null); return; }
        if (!int.TryParse(request.Headers["SiteId"], out var siteId) || data.Site(user, siteId) is not { } site)
        {
            await Reply(ctx, null, "No site is chosen, or the user has no profile on this site.");
            return;
        }
        // The e-mail or phone of a profile (the user's own or a person's), for task reminders.
        if (path is "tasks/email" or "tasks/phonenumber")
        {
            var profileId = request.Query["externalId"].ToString();
            var own = (user["Profiles"] as JsonArray ?? new JsonArray()).Any(p => J.Str(p, "ProfileGuid") == profileId);
            JsonNode person;
            lock (data.Lock) person = own ? user["User"] : site.Arr("person")?.OfType<JsonObject>().FirstOrDefault(p => J.Str(p, "ExternalId") == profileId);
            await Reply(ctx, J.Str(person, path == "tasks/email" ? (own ? "EmailAddress" : "Email") : (own ? "PhoneNumber" : "Phone")), null);
            return;
        }
        var body = request.Method is "POST" or "PUT" ? await J.ReadBody(request, data) : null;
        // Who saves a debit or a collection: its receipt prints the name.
        if (body is JsonObject saved && path.Split('/')[0] is "debit" or "detaliedcollection") J.Set(saved, "SavedBy", J.Str(user["User"], "Fullname"));
        var query = request.Query.Where(q => !string.IsNullOrEmpty(q.Value) && !q.Key.Equals("api-version", StringComparison.OrdinalIgnoreCase))
            .ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase);
        JsonNode reply;
        string error;
        (JsonNode, string, string)? people;
        // Statements and receipts: PDF files on this server, built from the records.
        (JsonNode, string)? document;
        lock (data.Lock)
        {
            Ledger.Settle(site);
            document = Statements.Route(data, site, $"{request.Scheme}://127.0.0.1:{ctx.Connection.LocalPort}", request.Method, path, query, body);
        }
        if (document is var (documentData, documentError)) { await Reply(ctx, documentData, documentError); return; }
        lock (data.Lock) people = People.Route(site, user, request.Method, path, query, body);
        if (people is var (peopleData, peopleError, message))
        {
            await J.Send(ctx, 200, new JsonObject { ["Success"] = peopleError == null, ["Data"] = peopleData, ["Message"] = peopleError ?? message, ["Action"] = null });
            return;
        }
        // An "only mine" flag (isOnlyAssigned, isOnlyCreatedByMe) asks, when True, for the records of the user's profile on this site.
        var myProfileId = J.Str((user["Profiles"] as JsonArray)?.FirstOrDefault(p => (int?)p?["SiteId"] == siteId), "ProfileGuid");
        foreach (var key in query.Keys.Where(k => k.StartsWith("isOnly", StringComparison.OrdinalIgnoreCase)).ToList())
            if (query[key] == "True") query[key] = myProfileId; else query.Remove(key);
        lock (data.Lock)
        {
            (site.MyProfileId, site.MyName) = (myProfileId, J.Str(user["User"], "Fullname"));
            // The tour routes know the user: a tour is started by them, with notes in their language.
            (reply, error) = Tours.Route(site, user, request.Method, path, body) ?? Route(site, request.Method, path, query, body);
        }
        // Deleting all of an account's movements answers with the message the app shows.
        await Reply(ctx, reply, error, path == "banktransaction/all-delete" ? "The bank movements were deleted." : null);
    }

    /// <summary>The envelope; data must be a node of its own (a copy, not a stored record).</summary>
    static Task Reply(HttpContext ctx, JsonNode data, string error, string message = null) => J.Send(ctx, ctx.Response.StatusCode,
        new JsonObject { ["Success"] = error == null, ["Data"] = data, ["Message"] = error ?? message, ["Action"] = null });

    static (JsonNode, string) Route(Site site, string method, string path, Dictionary<string, string> query, JsonNode body)
    {
        if (method == "GET" && path == "dashboard") return (Dashboard(site), null);
        if (method == "POST" && path is "banktransaction/approved" or "banktransaction/delete" or "banktransaction/all-delete") return BankMovements(site, path, body);
        if (method == "POST" && path == "specialoffer/applied-to-campaignv2") return JoinCampaign(site, body);
        // The collections a card payment made (payExternalId: the id in its payment link).
        if (method == "GET" && path == "detaliedcollection/getbytransactionexternalid")
            return (new JsonArray(site.Arr("detaliedcollection").OfType<JsonObject>().Where(c => J.Str(c, "PayExternalId") is { } paid
                && string.Equals(paid, query.GetValueOrDefault("payExternalId"), StringComparison.OrdinalIgnoreCase)).Select(c => c.DeepClone()).ToArray()), null);
        // Income and expense distributions: the seeded monthly amounts of the last Month months (3 unless sent), summed by label.
        if (method == "GET" && path is "financialstatus/incomedistribution" or "financialstatus/expensedistribution" && site.Arr(path) is { } amounts)
            return (new JsonArray(amounts.OfType<JsonObject>().Where(x => (int?)x["MonthsAgo"] < (int.TryParse(query.GetValueOrDefault("Month"), out var months) ? months : 3))
                .GroupBy(x => J.Str(x, "Label")).Select(g => (JsonNode)new JsonObject { ["Label"] = g.Key, ["Value"] = g.Sum(x => (double)x["Value"]!) }).ToArray()), null);
        // The unit pickers: the person's units (every unit of the site without a person).
        if (method == "GET" && path == "person/apartment") return (Ledger.Units(site, query.GetValueOrDefault("profileExternalId")), null);
        if (method == "POST" && path is "ticket/note" or "ticket/message" || method == "GET" && path == "ticket/messages") return TicketTalk(site, path, query, body);
        // The open tickets nobody is assigned to, a page at a time.
        if (method == "GET" && path == "ticket/getnotassigned")
            return (new JsonArray(site.Arr("ticket").OfType<JsonObject>().Where(Unassigned).Skip((int.TryParse(query.GetValueOrDefault("page"), out var from) ? from : 0) * PageSize)
                .Take(PageSize).Select(x => x.DeepClone()).ToArray()), null);
        // Campaign type 2 is "All": every type.
        if (path == "specialoffer/campaings" && query.GetValueOrDefault("type") == "2") query.Remove("type");
        // An outgoing parcel holds its resident as the sender (QueryFields maps the person to the receiver, as an incoming one holds it).
        if (path == "shipments/outgoings" && query.Remove("personExternalId", out var sender)) query["SenderExternalId"] = sender;
        var seg = path.Split('/');
        // The models of a vehicle brand: GET vehicles/models/{brandId}.
        if (method == "GET" && seg is ["vehicles", "models", var brand]) return Do(site, "list", "vehicles/models", null, new() { ["BrandExternalId"] = brand }, null);
        // The sub types of a fault type and the second sub types of a sub type: GET ticket/faultSubTypes/{faultTypeId},
        // ticket/faultSecondSubTypes/{faultTypeId}/{subTypeId}; each lists under its parent's id.
        if (method == "GET" && seg is ["ticket", "faultsubtypes" or "faultsecondsubtypes", _, ..])
            return Do(site, "list", $"ticket/{seg[1]}", null, new() { ["ParentExternalId"] = seg[^1] }, null);
        // The meters of a unit: GET meter/{apartmentId}.
        if (method == "GET" && seg is ["meter", var unit] && !site.Has(path)) return Do(site, "list", "meter", null, new() { ["ApartmentExternalId"] = unit }, null);
        if (seg is ["audit", var audit, "form", var form] && method == "GET" || seg is ["audit", "auditformquestion", var _] && method == "POST") return AuditForm(site, seg, body);
        if (seg is ["reservation", "approve" or "reject" or "next" or "previous"]) return Reservation(site, seg[1], query, body);
        // A visitor's status follows from its times as it is answered: left (3) once the exit has passed, else waiting (2) until the entry, else entered (1).
        if (seg[0] == "visitors")
            foreach (var visitor in site.Arr("visitors")?.OfType<JsonObject>() ?? [])
                J.Set(visitor, "Status", DateTime.TryParse(J.Str(visitor, "ExitDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var exit) && exit <= DateTime.Now ? 3
                    : DateTime.TryParse(J.Str(visitor, "EntranceDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var entry) && entry > DateTime.Now ? 2 : 1);
        // Sending a visitor the QR entry code: the record keeps the number it went to.
        if (method == "POST" && seg is ["visitors", var visitorId, "qr"])
            return Find(site.Arr("visitors"), "visitors", visitorId) is { } visitor ? (J.Str(visitor, "ExternalId"), Sent(visitor)) : (null, "The record was not found.");
        foreach (var (pattern, resource, op) in Aliases)
            if (Match(pattern, seg, out var id) && (op == "create" ? method == "POST" : method == "GET"))
                return Do(site, op, resource, id ?? query.FirstOrDefault(q => q.Key.EndsWith("ExternalId", StringComparison.OrdinalIgnoreCase)).Value, query, body);

        if (seg.Length > 1 && seg[^1] == "v2") seg = seg[..^1];   // ticket/create/v2, ticket/update/v2
        var whole = string.Join('/', seg);
        var parent = seg.Length > 1 ? string.Join('/', seg[..^1]) : null;
        var last = seg[^1];
        switch (method)
        {
            case "GET":
                // GET on the device list's externalId resolves a scanned QR code to a device id, as the NFC look-up does.
                if (whole == "maintenance/device/externalid")
                    return (Find(site.Arr(parent), parent, null, query.GetValueOrDefault("externalId")) is { } byQr ? J.Str(byQr, "ExternalId") : "", null);
                if (site.Has(whole)) return site[whole] is JsonArray ? Do(site, "list", whole, null, query, body) : (site[whole]?.DeepClone(), null);
                if (last == "count" && site.Arr(parent) != null) return (Filter(site.Arr(parent), query).Count(), null);
                if (site.Arr(parent) != null) return Do(site, "get", parent, last, query, body);
                break;
            case "POST":
                // POST C/create, C/update, C/delete (id in the query or as a bare JSON string), C/delete/{id}.
                if (last is "create" or "update" or "delete" && site.Arr(parent) != null)
                    return Do(site, last, parent, last == "delete" ? query.Values.FirstOrDefault() ?? (body as JsonValue)?.ToString() : null, query, body);
                if (seg.Length > 2 && seg[^2] == "delete" && site.Arr(string.Join('/', seg[..^2])) != null)
                    return Do(site, "delete", string.Join('/', seg[..^2]), last, query, body);
                // POST on the device list resolves an NFC tag to a device id.
                if (whole == "maintenance/device" && J.Str(body, "tagSignature") is { } tag)
                    return (Find(site.Arr(whole), whole, null, tag) is { } device ? J.Str(device, "ExternalId") : "", null);
                if (site.Arr(whole) != null) return Do(site, "create", whole, null, query, body);
                break;
            case "PUT":
                if (site.Arr(whole) != null) return Do(site, "update", whole, null, query, body);
                if (site.Arr(parent) != null) return Do(site, "update", parent, last, query, body);
                break;
            case "DELETE":
                if (site.Arr(parent) != null) return Do(site, "delete", parent, last, query, body);
                break;
        }
        return (null, $"No such resource: {method} api/{path}");
    }

    static bool Match(string pattern, string[] seg, out string id)
    {
        id = null;
        var parts = pattern.Split('/');
        if (parts.Length != seg.Length) return false;
        for (var i = 0; i < parts.Length; i++)
        {
            if (parts[i] == "{id}") id = seg[i];
            else if (parts[i] != seg[i]) return false;
        }
        return true;
    }

    internal static (JsonNode, string) Do(Site site, string op, string resource, string id, Dictionary<string, string> query, JsonNode body)
    {
        var items = site.Arr(resource);
        if (items == null) return (null, $"No such resource: api/{resource}");
        switch (op)
        {
            case "list":
                var found = Filter(items, query);
                var pageKey = PageKeys.FirstOrDefault(query.ContainsKey);
                if (pageKey != null && int.TryParse(query[pageKey], out var page)) found = found.Skip(page * PageSize).Take(PageSize);
                return (new JsonArray(found.Select(x => x.DeepClone()).ToArray()), null);
            case "create":
                var record = body as JsonObject ?? new JsonObject();
                var externalId = J.Str(record, "ExternalId");
                if (string.IsNullOrEmpty(externalId) || Guid.TryParse(externalId, out var g) && g == Guid.Empty)
                    J.Set(record, "ExternalId", externalId = Guid.NewGuid().ToString());
                if (OtherIds.TryGetValue(resource, out var other)) J.Set(record, other, externalId);
                if (!int.TryParse(J.Str(record, "Id"), out var n) || n == 0)
                    J.Set(record, "Id", items.OfType<JsonObject>().Select(x => int.TryParse(J.Str(x, "Id"), out var v) ? v : 0).DefaultIfEmpty().Max() + 1);
                Derive(site, resource, record);
                items.Add(record);
                return (Answer(site, resource, record), null);
        }
        var target = Find(items, resource, id ?? IdKeys(resource).Select(k => J.Str(body, k)).FirstOrDefault(v => !string.IsNullOrEmpty(v)));
        if (target == null) return (null, "The record was not found.");
        switch (op)
        {
            case "get": return (target.DeepClone(), null);
            case "delete":
                items.Remove(target);
                return (J.Str(target, "ExternalId"), null);
            default: // update
                foreach (var (key, value) in (body as JsonObject)?.ToList() ?? new())
                    if (!IdKeys(resource).Contains(key, StringComparer.OrdinalIgnoreCase)) J.Set(target, key, value?.DeepClone());
                Derive(site, resource, target, true);
                return (Answer(site, resource, target), null);
        }
    }

    /// <summary>What saving answers: a debit or a collection its receipt (with the figures that follow from it), a ticket the record, else the id.</summary>
    static JsonNode Answer(Site site, string resource, JsonObject record)
    {
        Ledger.Settle(site);
        return resource switch
        {
            "debit" => record["DebitPrintDto"]?.DeepClone(), "detaliedcollection" => record["PrintData"]?.DeepClone(),
            _ => RecordReplies.Contains(resource) ? record.DeepClone() : J.Str(record, "ExternalId"),
        };
    }

    static string[] IdKeys(string resource) => OtherIds.TryGetValue(resource, out var other) ? BaseIds.Append(other).ToArray() : BaseIds;

    /// <summary>The record with this id; with anyValue, the first record with that value in any top-level property.</summary>
    static JsonObject Find(JsonArray items, string resource, string id, string anyValue = null) => items.OfType<JsonObject>().FirstOrDefault(x =>
        anyValue != null ? x.Any(p => p.Value is JsonValue v && string.Equals(v.ToString(), anyValue, StringComparison.OrdinalIgnoreCase))
            : id != null && IdKeys(resource).Any(k => string.Equals(J.Str(x, k), id, StringComparison.OrdinalIgnoreCase)));

    /// <summary>Query keys that name a record's field otherwise (query key → record field), used by Filter.</summary>
    static readonly Dictionary<string, string> QueryFields = new(StringComparer.OrdinalIgnoreCase)
    {
        ["stateId"] = "State", ["personExternalId"] = "ReceiverExternalId",
        ["isOnlyAssigned"] = "AssignedProfileExternalId", ["isOnlyCreatedByMe"] = "CreatedByProfileExternalId",
        ["cashExternalId"] = "CashEntryExternalId", ["personnelExternalId"] = "PersonelExternalId",
    };

    /// <summary>
    /// Query filters: searchText/search/text match any text property; any other value must equal
    /// the record's property of that name (QueryFields maps other names; an item kept as an object
    /// matches by its Id), when the record has one; X...Start/X...End bound the record's date X.
    /// "only..."/"has..." flags filter only when True; empty values, page numbers and the record's own id are not filters.
    /// </summary>
    static IEnumerable<JsonObject> Filter(JsonArray items, Dictionary<string, string> query) => items.OfType<JsonObject>().Where(x => query.All(q =>
    {
        var key = QueryFields.GetValueOrDefault(q.Key, q.Key);
        var start = key.EndsWith("Start", StringComparison.OrdinalIgnoreCase);
        var field = start ? key[..^5] : key.EndsWith("End", StringComparison.OrdinalIgnoreCase) ? key[..^3] : null;
        if (field != null && J.Has(x, field))
            return !DateTime.TryParse(q.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var bound)
                || !DateTime.TryParse(J.Str(x, field), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var at)
                || (start ? at >= bound : at < bound.AddDays(1));
        if (PageKeys.Contains(q.Key, StringComparer.OrdinalIgnoreCase) || BaseIds.Contains(q.Key, StringComparer.OrdinalIgnoreCase)) return true;
        if (SearchKeys.Contains(q.Key, StringComparer.OrdinalIgnoreCase))
            return x.Any(p => p.Value is JsonValue v && v.ToString().Contains(q.Value, StringComparison.OrdinalIgnoreCase));
        // A date range (start/end, startDate/endDate) bounds the record's first ...Date property (the end day included).
        if (FromKeys.Contains(q.Key, StringComparer.OrdinalIgnoreCase) || ToKeys.Contains(q.Key, StringComparer.OrdinalIgnoreCase))
            return !DateTime.TryParse(q.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var limit)
                || x.Where(p => p.Key.EndsWith("Date", StringComparison.OrdinalIgnoreCase)).Select(p => DateTime.TryParse(p.Value?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var d) ? d : (DateTime?)null).FirstOrDefault(d => d != null) is not { } date
                || (FromKeys.Contains(q.Key, StringComparer.OrdinalIgnoreCase) ? date >= limit : date < limit.AddDays(1));
        if ((q.Key.StartsWith("only", StringComparison.OrdinalIgnoreCase) || q.Key.StartsWith("has", StringComparison.OrdinalIgnoreCase)) && q.Value == "False") return true;
        var value = x.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value;
        return !J.Has(x, key) || string.Equals(value is JsonObject item ? J.Str(item, "Id") : value?.ToString(), q.Value, StringComparison.OrdinalIgnoreCase);
    }));

    /// <summary>
    /// Unmatched bank movements are the rows of the overview's accounts: approving, deleting or
    /// deleting them all takes them out (an approved one is kept in banktransaction); the answer is the ids taken out.
    /// </summary>
    static (JsonNode, string) BankMovements(Site site, string path, JsonNode body)
    {
        var ids = body is JsonArray list ? list.Select(x => x?.ToString()).ToList() : new List<string> { J.Str(body, "ExternalId") ?? body?.ToString() };
        var removed = new JsonArray();
        foreach (var account in (site["banktransaction/overview"]?["Overview"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            if (account["BankTransactions"] is JsonArray rows)
                foreach (var row in rows.OfType<JsonObject>().Where(r => ids.Contains(J.Str(r, "BankTransactionExternalId"))).ToList())
                {
                    rows.Remove(row);
                    removed.Add(J.Str(row, "BankTransactionExternalId"));
                    // The approved one keeps its split, the account (cash box) it came in on and its amount.
                    if (path.EndsWith("approved") && body.DeepClone() is JsonObject matched)
                    {
                        J.Set(matched, "CashExternalId", J.Str(account["BankDetail"], "CashExternalId"));
                        J.Set(matched, "Amount", row["Amount"]?.DeepClone());
                        site.Arr("banktransaction")?.Add(matched);
                    }
                }
        if (removed.Count == 0) return (null, "The record was not found.");
        return (removed, null);
    }

    /// <summary>Joining a campaign: it becomes used (status 1) and, with the sent form, goes to the applied campaigns and comes back (its promo code).</summary>
    static (JsonNode, string) JoinCampaign(Site site, JsonNode form)
    {
        var campaign = site.Arr("specialoffer/campaings")?.OfType<JsonObject>().FirstOrDefault(c => J.Str(c, "ExternalId") == J.Str(form, "ExternalId"));
        if (campaign == null) return (null, "The record was not found.");
        J.Set(campaign, "Status", 1);
        var applied = (JsonObject)campaign.DeepClone();
        J.Set(applied, "Form", form.DeepClone());
        site.Arr("specialoffer/applied-campaigns")?.Add(applied);
        return (applied.DeepClone(), null);
    }

    /// <summary>A ticket's notes and its messages with the requester, kept on the ticket record.</summary>
    static (JsonNode, string) TicketTalk(Site site, string path, Dictionary<string, string> query, JsonNode body)
    {
        var id = path == "ticket/messages" ? query.GetValueOrDefault("externalId") : J.Str(body, "TicketExternalId");
        var ticket = site.Arr("ticket")?.OfType<JsonObject>().FirstOrDefault(t => J.Str(t, "TicketExternalId") == id);
        if (ticket == null) return (null, "The record was not found.");
        var key = path == "ticket/note" ? "Notes" : "Messages";
        if (ticket[key] is not JsonArray list) J.Set(ticket, key, list = new JsonArray());
        if (path == "ticket/messages")
            return (new JsonObject
            {
                ["Ticket"] = new JsonObject { ["TicketExternalId"] = id, ["Date"] = ticket["CreatedDate"]?.DeepClone(), ["Subject"] = J.Str(ticket, "Title"), ["Status"] = ticket["Status"]?.DeepClone() },
                ["Messages"] = list.DeepClone(),
            }, null);
        var added = path == "ticket/note" ? (body?["Notes"] as JsonArray ?? new JsonArray()).Select(n => n?.DeepClone()).OfType<JsonObject>().ToList()
            : new List<JsonObject> { new() { ["Message"] = J.Str(body, "Message"), ["IsMine"] = true } };
        foreach (var item in added)
        {
            J.Set(item, path == "ticket/note" ? "NoteExternalId" : "ExternalId", Guid.NewGuid().ToString());
            J.Set(item, "Date", DateTime.Now.ToString("s"));
            J.Set(item, "IsNew", false);
            list.Add(item);
        }
        return (id, null);
    }

    /// <summary>
    /// What the server fills in on saving a carried-out maintenance: done now, with its device and checklist as the lists and
    /// detail show them, by the user unless it was an order assigned to someone; it is applied to the device's fault records, open or completed.
    /// </summary>
    static void DeriveMaintenance(Site site, JsonObject maintenance)
    {
        DeriveFault(site, maintenance);
        var checklist = site.Arr("maintenance/checklist")?.OfType<JsonObject>().FirstOrDefault(c => J.Str(c, "ExternalId") == J.Str(maintenance, "CheckListExternalId"));
        if (checklist != null)
        {
            J.Set(maintenance, "PlanName", J.Str(checklist, "Name"));
            J.Set(maintenance, "MaintenanceInstructionText", J.Str(checklist, "MaintenanceInstructions"));
            J.Set(maintenance, "ListOfMaterials", J.Str(checklist, "ListOfMaterials"));
        }
        J.Set(maintenance, "MaintenanceDate", DateTime.Now.ToString("s"));
        J.Set(maintenance, "IsCompleted", true);
        if (!J.Has(maintenance, "AssignedProfileExternalId"))
        {
            J.Set(maintenance, "AssignedProfileExternalId", site.MyProfileId);
            J.Set(maintenance, "PersonalName", site.MyName);
        }
        foreach (var fault in site.Arr("fault")?.OfType<JsonObject>().Where(f => J.Str(f, "DeviceExternalId") == J.Str(maintenance, "DeviceExternalId")) ?? [])
        {
            if (fault["AppliedMaintenance"] is not JsonArray applied) J.Set(fault, "AppliedMaintenance", applied = new JsonArray());
            if (!applied.Any(a => J.Str(a, "ExternalId") == J.Str(maintenance, "ExternalId")))
                applied.Add(new JsonObject { ["ExternalId"] = J.Str(maintenance, "ExternalId"), ["Date"] = J.Str(maintenance, "MaintenanceDate"), ["PersonalName"] = J.Str(maintenance, "PersonalName") });
        }
    }

    /// <summary>What the server fills in on saving a fault record: its device as the list and detail show it.</summary>
    static void DeriveFault(Site site, JsonObject fault)
    {
        var device = site.Arr("maintenance/device")?.OfType<JsonObject>().FirstOrDefault(d => J.Str(d, "ExternalId") == J.Str(fault, "DeviceExternalId"));
        if (device != null)
        {
            J.Set(fault, "DeviceName", J.Str(device, "Name"));
            J.Set(fault, "DeviceDetail", new JsonObject
            {
                ["ExternalId"] = J.Str(device, "ExternalId"), ["Name"] = J.Str(device, "Name"), ["SerialNumber"] = J.Str(device, "SerialNumber"),
                ["BrandName"] = J.Str(device["Brand"], "Name"), ["Model"] = J.Str(device, "Model"),
            });
        }
    }

    /// <summary>What the server fills in on saving a device: the chosen brand, type, group, status and personnel as the detail shows them.</summary>
    static void DeriveDevice(Site site, JsonObject device)
    {
        JsonNode Item(string list, string key, string value) => string.IsNullOrEmpty(value) ? null
            : site.Arr(list)?.OfType<JsonObject>().FirstOrDefault(x => J.Str(x, key) == value)?.DeepClone();
        J.Set(device, "Brand", Item("maintenance/devicebrand/list", "ExternalId", J.Str(device, "BrandExternalId")));
        J.Set(device, "Type", Item("maintenance/devicetype/list", "ExternalId", J.Str(device, "TypeExternalId")));
        J.Set(device, "DeviceGroup", Item("maintenance/devicegroup", "ExternalId", J.Str(device, "DeviceGroupExternalId")));
        J.Set(device, "Status", Item("maintenance/devicestatus", "Id", J.Str(device, "StatusId")));
        var personnel = Item("personnel", "ExternalId", J.Str(device, "PersonnelExternalId"));
        // The paired tag's signature at the top level, where the NFC look-up (POST maintenance/device) finds it.
        J.Set(device, "TagSignature", J.Str(device["TagInfo"], "TagSignature"));
        J.Set(device, "Personnel", personnel == null ? null : new JsonObject
            { ["ExternalId"] = J.Str(personnel, "ExternalId"), ["Name"] = J.Str(personnel, "PersonnelFullName"), ["Value"] = J.Str(personnel, "PersonnelFullName") });
    }

    /// <summary>What the server fills in on saving a ticket: the status, dates and names the lists and details show.</summary>
    static void DeriveTicket(Site site, JsonObject ticket)
    {
        string Name(string list, string id) => string.IsNullOrEmpty(id) ? null : site.Arr(list)?.OfType<JsonObject>().FirstOrDefault(x => J.Str(x, "ExternalId") == id) is { } x
            ? J.Str(x, "Name") ?? J.Str(x, "FullName") ?? J.Str(x, "PersonnelFullName") : null;
        var status = int.TryParse(J.Str(ticket, "StatusId"), out var s) ? s : 1;
        J.Set(ticket, "Status", status);
        J.Set(ticket, "IsCompleted", status is 4 or 5);
        if (J.Str(ticket, "CreatedDate") == null) { J.Set(ticket, "CreatedDate", DateTime.Now.ToString("s")); J.Set(ticket, "CreatedAt", DateTime.Now.ToString("s")); }
        J.Set(ticket, "CompletedDate", status is 4 or 5 ? J.Str(ticket, "CompletedDate") ?? DateTime.Now.ToString("s") : null);
        J.Set(ticket, "ApartmentName", Name("ticket/apartments", J.Str(ticket, "ApartmentExternalId")));
        J.Set(ticket, "UserFullName", Name("person", J.Str(ticket, "UserExternalId")));
        J.Set(ticket, "AssignedPersonel", Name("personnel", J.Str(ticket, "PersonelExternalId")));
        J.Set(ticket, "PersonnelName", J.Str(ticket, "AssignedPersonel"));
        J.Set(ticket, "DepartmentName", Name("ticket/departments", J.Str(ticket, "DepartmentExternalId")));
        J.Set(ticket, "FaultType", Name("ticket/faulttypes", J.Str(ticket, "FaultExternalId")));
        J.Set(ticket, "SubFaultType", Name("ticket/faultsubtypes", J.Str(ticket, "TicketSubTypeExternalId")));
        J.Set(ticket, "SecondSubFaultType", Name("ticket/faultsecondsubtypes", J.Str(ticket, "TicketSecondSubTypeExternalId")));
        J.Set(ticket, "TicketType", J.Str(site.Arr("ticket/types")?.OfType<JsonObject>().FirstOrDefault(t => J.Str(t, "Id") == J.Str(ticket, "TicketTypeId")), "Name"));
    }

    /// <summary>What the server fills in on saving a debit or a collection: the person's name, the amount and the date the lists show.</summary>
    static void Derive(Site site, string resource, JsonObject record, bool update = false)
    {
        if (resource == "ticket") { DeriveTicket(site, record); return; }
        if (resource == "maintenance/device") { DeriveDevice(site, record); return; }
        if (resource == "fault")
        {
            // Done when its status is Completed (5); its creator, for "only created by me".
            DeriveFault(site, record);
            J.Set(record, "IsCompleted", J.Str(record, "Status") == "5");
            if (!J.Has(record, "CreatedByProfileExternalId")) J.Set(record, "CreatedByProfileExternalId", site.MyProfileId);
            return;
        }
        if (resource == "maintenance") { DeriveMaintenance(site, record); return; }
        if (resource == "audit")
        {
            J.Set(record, "FormName", J.Str(Find(site.Arr("audit/auditformlist"), resource, J.Str(record, "FormExternalId")), "Name"));
            J.Set(record, "SupervisorName", J.Str(Find(site.Arr("personnel"), resource, J.Str(record, "SupervisorExternalId")), "PersonnelFullName"));
        }
        if (resource == "meter/reading")
        {
            // The meter's type and serial number, and who read it.
            var meter = Find(site.Arr("meter") ?? new JsonArray(), "meter", J.Str(record, "MeterExternalId"));
            J.Set(record, "TypeName", J.Str(meter, "TypeName"));
            J.Set(record, "SerialNumber", J.Str(meter, "SerialNumber"));
            if (!J.Has(record, "PersonnelName")) J.Set(record, "PersonnelName", site.MyName);
        }
        if (resource == "poolvalue")
        {
            // The list row: the pool's name, the number of values measured and who measured them.
            J.Set(record, "FacilityName", J.Str(Find(site.Arr("poolvalue/facilities"), resource, J.Str(record, "FacilityExternalId")), "Name"));
            J.Set(record, "MeasurementCount", (record["Parameter"] as JsonArray ?? new JsonArray()).Count(p => !string.IsNullOrEmpty(J.Str(p, "Value"))));
            if (!J.Has(record, "MeasurerName")) J.Set(record, "MeasurerName", site.MyName);
        }
        if (resource == "visitors")
        {
            // The detail shape (chosen items as objects) and the list row; this site offers QR entry codes.
            JsonNode Item(string list, string key) => site.Arr(list)?.OfType<JsonObject>().FirstOrDefault(x => J.Str(x, "ExternalId") == J.Str(record, key))?.DeepClone();
            J.Set(record, "EntranceCard", Item("visitors/entrance-cards", "EntranceCardExternalId"));
            J.Set(record, "AuthorityGroup", Item("visitors/authority-groups", "AuthorityGroupExternalId"));
            J.Set(record, "RelatedPerson", Item("person", "RelatedPersonExternalId"));
            J.Set(record, "RelatedApartment", Item("site/apartments", "RelatedApartmentExternalId"));
            J.Set(record, "VehicleBrand", Item("vehicles/brands", "VehicleBrandExternalId"));
            J.Set(record, "VehicleModel", Item("vehicles/models", "VehicleModelExternalId"));
            J.Set(record, "ExitWarning", new JsonObject { ["Id"] = record["ExitWarningId"]?.DeepClone() ?? 0 });
            J.Set(record, "DrivingLicenceNumber", J.Str(record, "DrivingLicenseNumber"));
            J.Set(record, "ApartmentName", J.Str(record["RelatedApartment"], "ApartmentName"));
            J.Set(record, "Date", record["EntranceDate"]?.DeepClone());
            J.Set(record, "IsQrAvailable", true);
        }
        if (resource is "shipments/incomings" or "shipments/outgoings")
        {
            // The list row: the resident (or the other person typed) the parcel is for or from, its date, type and status.
            var (personKey, otherKey, dateKey) = resource.EndsWith("incomings") ? ("ReceiverExternalId", "OtherReceiver", "IncomingDate") : ("SenderExternalId", "OtherSender", "OutgoingDate");
            var resident = site.Arr("person")?.OfType<JsonObject>().FirstOrDefault(p => J.Str(p, "ExternalId") == J.Str(record, personKey));
            if (resident != null) J.Set(record, personKey.Replace("ExternalId", "Name"), J.Str(resident, "FullName"));
            J.Set(record, "FullName", J.Str(resident, "FullName") ?? J.Str(record, otherKey));
            J.Set(record, "Date", record[dateKey]?.DeepClone());
            J.Set(record, "Type", record["TypeId"]?.DeepClone());
            J.Set(record, "Status", record["StatusId"]?.DeepClone());
        }
        if (resource is not ("debit" or "detaliedcollection")) return;
        var person = site.Arr("person")?.OfType<JsonObject>().FirstOrDefault(p => J.Str(p, "ProfileExternalId") == J.Str(record, "ProfileExternalId"));
        if (person != null) J.Set(record, "ProfileName", J.Str(person, "FullName"));
        J.Set(record, "Currency", J.Str(record, "Currency") ?? "TL");
        J.Set(record, "SavedDate", DateTime.Now.ToString("s"));
        if (resource == "debit") { J.Set(record, "Amount", record["Total"]?.DeepClone()); return; }
        var lines = Ledger.Lines(record);
        // An update keeps the amount, unit and category sent: where they differ from the lines, the collection becomes that one line.
        if (update && lines.Count > 0 && (Ledger.Num(record, "Amount") != lines.Sum(l => Ledger.Num(l.Category, "Value"))
            || J.Str(record, "ApartmentExternalId") != J.Str(lines[0].Apartment, "ApartmentExternalId") || J.Str(record, "CategoryExternalId") != J.Str(lines[0].Category, "VoucherCategoryExternalId")))
        {
            J.Set(record, "ApartmentAmounts", new JsonArray(new JsonObject
            {
                ["ApartmentExternalId"] = J.Str(record, "ApartmentExternalId"), ["ApartmentName"] = J.Str(Find(site.Arr("site/apartments"), "site/apartments", J.Str(record, "ApartmentExternalId")), "ApartmentName"),
                ["Categories"] = new JsonArray(new JsonObject { ["VoucherCategoryExternalId"] = J.Str(record, "CategoryExternalId"), ["Value"] = Ledger.Num(record, "Amount"),
                    ["Name"] = J.Str(Find(site.Arr("detaliedcollection/categorylist"), "detaliedcollection/categorylist", J.Str(record, "CategoryExternalId")), "Name") }),
            }));
            lines = Ledger.Lines(record);
        }
        else if (lines.Count > 0)
        {
            J.Set(record, "Amount", lines.Sum(l => Ledger.Num(l.Category, "Value")));
            J.Set(record, "ApartmentExternalId", J.Str(lines[0].Apartment, "ApartmentExternalId"));
            J.Set(record, "CategoryExternalId", J.Str(lines[0].Category, "VoucherCategoryExternalId"));
        }
        J.Set(record, "Date", record["CollectionDate"]?.DeepClone());
        J.Set(record, "Total", J.Str(record, "Amount"));
        // The receipt the printer prints.
        J.Set(record, "PrintData", new JsonObject
        {
            ["CollectionExternalId"] = J.Str(record, "ExternalId"), ["SiteName"] = J.Str(site["site/detail"]?["SiteInfoDto"], "Name"), ["DocumentType"] = "TAHSİLAT MAKBUZU",
            ["CreatedDate"] = DateTime.Now.ToString("dd.MM.yyyy"), ["CreatedBy"] = J.Str(record, "SavedBy"),
            ["DocumentDate"] = DateTime.TryParse(J.Str(record, "CollectionDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) ? day.ToString("dd.MM.yyyy") : null, ["UserName"] = J.Str(record, "ProfileName"), ["DocumentNumber"] = J.Str(record, "DocumentNumber"),
            ["Total"] = Ledger.Money(Ledger.Num(record, "Amount"), J.Str(record, "Currency")), ["Description"] = J.Str(record, "Description"),
            ["Apartments"] = new JsonArray(lines.GroupBy(l => l.Apartment).Select(a => (JsonNode)new JsonObject
            {
                ["Name"] = J.Str(a.Key, "ApartmentName"),
                ["Categories"] = new JsonArray(a.Select(l => (JsonNode)new JsonObject { ["Name"] = J.Str(l.Category, "Name"), ["Value"] = Ledger.Money(Ledger.Num(l.Category, "Value"), J.Str(record, "Currency")) }).ToArray()),
            }).ToArray()),
        });
    }

    /// <summary>
    /// An audit's form to fill (GET audit/{id}/form/{formId}), named by the audit's subject: its questions as last saved, else the form's own;
    /// POST audit/auditformquestion/{id} keeps the answers and the result on the audit record.
    /// </summary>
    static (JsonNode, string) AuditForm(Site site, string[] seg, JsonNode body)
    {
        var audit = Find(site.Arr("audit"), "audit", seg[2] == "form" ? seg[1] : seg[2]);
        if (audit == null) return (null, "The record was not found.");
        if (seg[2] != "form")
        {
            J.Set(audit, "AuditFormQuestions", body?["AuditFormQuestions"]?.DeepClone());
            J.Set(audit, "Result", body?["Result"]?.DeepClone());
            return (J.Str(audit, "ExternalId"), null);
        }
        var form = Find(site.Arr("audit/auditformlist"), "audit/auditformlist", seg[3]);
        if (form == null) return (null, "The record was not found.");
        return (new JsonObject
        {
            ["ExternalId"] = J.Str(audit, "ExternalId"), ["Name"] = J.Str(audit, "Subject") ?? J.Str(form, "Name"), ["Date"] = audit["Date"]?.DeepClone(),
            ["Result"] = audit["Result"]?.DeepClone() ?? 0, ["AuditFormQuestions"] = (audit["AuditFormQuestions"] ?? form["AuditFormQuestions"])?.DeepClone(),
        }, null);
    }

    /// <summary>
    /// Approving or rejecting a reservation (its id as a bare JSON string) ends its pending state and answers the
    /// message templates offered to the resident; next/previous step through the list the reservation is in.
    /// </summary>
    static (JsonNode, string) Reservation(Site site, string op, Dictionary<string, string> query, JsonNode body)
    {
        var items = site.Arr("reservation");
        if (op is "next" or "previous")
        {
            // The one just decided keeps its place, so its neighbours are found after approving or rejecting it.
            var current = query.GetValueOrDefault("currentReservationExternalId");
            var matching = Filter(items, query).ToList();
            var list = items.OfType<JsonObject>().Where(x => J.Str(x, "ExternalId") == current || matching.Contains(x)).ToList();
            var at = list.FindIndex(x => J.Str(x, "ExternalId") == current);
            var to = at < 0 ? -1 : op == "next" ? at + 1 : at - 1;
            return (to >= 0 && to < list.Count ? list[to].DeepClone() : null, null);
        }
        var reservation = Find(items, "reservation", (body as JsonValue)?.ToString());
        if (reservation == null) return (null, "The record was not found.");
        J.Set(reservation, "Status", op == "approve" ? 1 : 2);
        J.Set(reservation, "StatusText", op == "approve" ? "Approved" : "Rejected");
        // A rejected one is in neither list: the lists are the pending ones and the approved ones.
        J.Set(reservation, "IsPending", op == "approve" ? false : null);
        return (site["reservation/messages"]?.DeepClone(), null);
    }

    static string Sent(JsonObject visitor) { J.Set(visitor, "QrSentTo", J.Str(visitor, "PhoneNumber")); return null; }

    /// <summary>A ticket nobody is assigned to that is neither completed nor rejected.</summary>
    static bool Unassigned(JsonObject ticket) => string.IsNullOrEmpty(J.Str(ticket, "PersonelExternalId")) && J.Str(ticket, "IsCompleted") is not ("true" or "True");

    /// <summary>The dashboard counters, counted from the site's records.</summary>
    static JsonObject Dashboard(Site site)
    {
        int Count(string resource, Func<JsonObject, bool> where) => site.Arr(resource)?.OfType<JsonObject>().Count(where) ?? 0;
        bool True(JsonNode x, string key) => J.Str(x, key) is "true" or "True";
        return new JsonObject
        {
            ["CashBalance"] = site.Arr("financialstatus/cash")?.OfType<JsonObject>()
                .Sum(x => decimal.TryParse(J.Str(x, "Balance"), NumberStyles.Any, CultureInfo.InvariantCulture, out var b) ? b : 0) ?? 0,
            ["CashBalanceCurrency"] = J.Str(site["site/usevat"], "Currency") ?? "TL",
            ["HasPermission"] = True(site["auth/securitygroup"], "ViewBalance"),
            ["InvoiceCount"] = Count("unpaidinvoice", _ => true),
            ["UnassignedTicketCount"] = Count("ticket", Unassigned),
            ["PendingUserCount"] = Count("person", x => True(x, "IsPending")),
            ["PendingReservationCount"] = Count("reservation", x => J.Str(x, "Status") is null or "0" or "Pending"),
            ["NotificationCount"] = Count("notifications/in-app", _ => true),
        };
    }
}
