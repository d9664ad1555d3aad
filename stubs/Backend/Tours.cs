// Part of the stand-in for the manager back end: the security-tour routes the generic store cannot
// serve as they come. A control list is listed by the name its form calls Title, and its questions
// and answers get ids; a route's detail carries each point's control list; starting a tour builds it
// from the route, its points (NFC code, QR text) and their lists, with the notes for a point that
// can't be read in the user's language; finishing it records the outcome in the tour list
// (securitytourlist): each visit of a point has its own id, answers, note, photos and times.
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class Tours
{
    /// <summary>The answer of a tour route, or null to let the generic store go on (with the body as amended here).</summary>
    public static (JsonNode, string)? Route(Site site, JsonObject user, string method, string path, JsonNode body)
    {
        var seg = path.Split('/');
        if (seg is ["control-lists"] && method is "POST" or "PUT" && body is JsonObject list)
        {
            J.Set(list, "Name", J.Str(list, "Title"));
            foreach (var question in Items(list, "ControlQuestions"))
            {
                NewId(question);
                foreach (var answer in Items(question, "Answers")) NewId(answer);
            }
            return null;
        }
        if (method == "GET" && seg is ["tourroutes", var routeId, "detail"])
            return Find(site, "tourroutes", routeId)?.DeepClone() is JsonObject route ? (WithLists(site, route), null) : (null, "The record was not found.");
        if (method == "POST" && seg is ["securitytours"]) return Start(site, user, J.Str(body, "securityPointExternaId"));
        if (method == "PUT" && seg is ["securitytours"]) return Finish(site, body as JsonObject);
        if (method == "PUT" && seg is ["securitytours", var tourId, "controlpoints", "images"])
        {
            var point = Items(Find(site, "securitytourlist", tourId), "TimeLine").FirstOrDefault(x => J.Str(x, "ControlPointExternalId") == J.Str(body, "ExternalId"));
            if (point == null) return (null, "The record was not found.");
            J.Set(point, "ImageUrls", body["ImageUrls"]?.DeepClone());
            return (tourId, null);
        }
        // One visit of a point, as its detail shows it: the tour's runner and route with the visit.
        if (method == "GET" && seg is ["securitytourlist", var visitId, "controlpointsdetail"])
        {
            var tour = site.Arr("securitytourlist")?.OfType<JsonObject>().FirstOrDefault(t => Items(t, "TimeLine").Any(v => J.Str(v, "ExternalId") == visitId));
            if (Items(tour, "TimeLine").FirstOrDefault(v => J.Str(v, "ExternalId") == visitId)?.DeepClone() is not JsonObject visit) return (null, "The record was not found.");
            J.Set(visit, "EmployeeName", J.Str(tour, "EmployeeName"));
            J.Set(visit, "TourName", J.Str(tour, "TourName"));
            return (visit, null);
        }
        return null;
    }

    static IEnumerable<JsonObject> Items(JsonNode o, string key) =>
        (o as JsonObject)?.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value is JsonArray a ? a.OfType<JsonObject>().ToList() : Enumerable.Empty<JsonObject>();

    static void NewId(JsonObject o)
    {
        if (string.IsNullOrEmpty(J.Str(o, "ExternalId")) || J.Str(o, "ExternalId") == Guid.Empty.ToString()) J.Set(o, "ExternalId", Guid.NewGuid().ToString());
    }

    static JsonObject Find(Site site, string resource, string id) =>
        site.Arr(resource)?.OfType<JsonObject>().FirstOrDefault(x => string.Equals(J.Str(x, "ExternalId"), id, StringComparison.OrdinalIgnoreCase));

    /// <summary>The route with each point's control list (sent as ControlListExternalId on create, as ControlList on update).</summary>
    static JsonObject WithLists(Site site, JsonObject route)
    {
        foreach (var point in Items(route, "ControlPoints"))
            J.Set(point, "ControlList", Find(site, "control-lists", J.Str(point, "ControlListExternalId") ?? J.Str(point["ControlList"], "ExternalId"))?.DeepClone());
        return route;
    }

    static (JsonNode, string) Start(Site site, JsonObject user, string routeId)
    {
        if (Find(site, "tourroutes", routeId)?.DeepClone() is not JsonObject route) return (null, "The record was not found.");
        var now = DateTime.Now;
        // The notes offered for a point that can't be read, in the user's language (Turkish when there are none in it).
        var notes = site["securitytours/notes"];
        var language = J.Str(user["User"], "Locale")?.Split('-')[0] ?? "tr";
        var tour = new JsonObject
        {
            ["ExternalId"] = Guid.NewGuid().ToString(), ["RouteExternalId"] = routeId, ["Name"] = J.Str(route, "Name"),
            ["Interval"] = route["Interval"]?.DeepClone(), ["Description"] = J.Str(route, "Description"),
            ["IsForceCamera"] = route["IsForceCamera"]?.DeepClone(), ["StartTime"] = now.ToString("s"),
            ["Notes"] = (notes?[language] ?? notes?["tr"])?.DeepClone(),
            ["ControlPoints"] = new JsonArray(Items(WithLists(site, route), "ControlPoints").Select(p =>
            {
                var saved = Find(site, "controlpoints", J.Str(p, "ExternalId"));
                return (JsonNode)new JsonObject
                {
                    ["ExternalId"] = J.Str(p, "ExternalId"), ["Name"] = J.Str(saved, "Name") ?? J.Str(p, "Name"), ["Status"] = 0,
                    ["ControlListExternalId"] = J.Str(p["ControlList"], "ExternalId"),
                    ["NfcCode"] = J.Str(saved?["Nfc"], "NfcCode"), ["QrData"] = J.Str(saved, "QrCode"),
                    ["ControlQuestions"] = p["ControlList"]?["ControlQuestions"]?.DeepClone(),
                };
            }).ToArray()),
        };
        site.Arr("securitytourlist")?.Add(new JsonObject
        {
            ["ExternalId"] = J.Str(tour, "ExternalId"), ["TourRouteExternalId"] = routeId, ["TourName"] = J.Str(route, "Name"),
            ["StartDate"] = now.ToString("s"), ["State"] = 3, ["HasUnreadedPoint"] = false,
            ["EmployeeExternalId"] = site.MyProfileId,
            ["EmployeeName"] = site.MyName,
        });
        return (tour, null);
    }

    /// <summary>
    /// The finished tour: its end, state (complete when every point was read) and time line, one visit a point
    /// in the order of arrival with the point's name on its row (a point read by QR is read); answers the time it took.
    /// </summary>
    static (JsonNode, string) Finish(Site site, JsonObject form)
    {
        var tour = Find(site, "securitytourlist", J.Str(form, "ExternalId"));
        if (tour == null) return (null, "The record was not found.");
        var points = Items(form, "ControlPoints").Where(p => Find(site, "controlpoints", J.Str(p, "ExternalId")) != null).ToList();
        var missing = points.Any(p => J.Str(p, "Status") is not ("1" or "7"));
        var now = DateTime.Now;
        J.Set(tour, "EndDate", now.ToString("s"));
        J.Set(tour, "State", missing ? 2 : 1);
        J.Set(tour, "HasUnreadedPoint", missing);
        J.Set(tour, "Description", J.Str(form, "Note"));
        var questions = (site.Arr("control-lists") ?? new JsonArray()).SelectMany(l => Items(l, "ControlQuestions")).ToList();
        J.Set(tour, "TimeLine", new JsonArray(points.OrderBy(p => DateTime.TryParse(J.Str(p, "ArrivalTime"), out var at) ? at : DateTime.MaxValue).Select(p =>
        {
            var name = J.Str(Find(site, "controlpoints", J.Str(p, "ExternalId")), "Name");
            var read = J.Str(p, "Status") is "1" or "7";
            var arrival = DateTime.TryParse(J.Str(p, "ArrivalTime"), out var at) ? at : (DateTime?)null;
            return (JsonNode)new JsonObject
            {
                ["ExternalId"] = Guid.NewGuid().ToString(), ["ControlPointExternalId"] = J.Str(p, "ExternalId"), ["Name"] = name, ["ControlPointStates"] = name,
                ["Status"] = read ? 1 : p["Status"]?.DeepClone(), ["ArrivalTime"] = p["ArrivalTime"]?.DeepClone(), ["State"] = read ? 1 : 2,
                ["ArrivalTimeStr"] = arrival?.ToString("HH:mm") ?? "-", ["CreateTimeStr"] = now.ToString("dd.MM.yyyy HH:mm"), ["SecurityDescription"] = J.Str(p, "Note"),
                ["QuestionResponses"] = new JsonArray(Items(p, "ControlQuestions").Select(answered =>
                {
                    var question = questions.FirstOrDefault(q => J.Str(q, "ExternalId") == J.Str(answered, "ExternalId"));
                    var chosen = Items(answered, "Answers").Where(a => J.Str(a, "IsSelected") is "true" or "True").Select(a => J.Str(a, "ExternalId")).ToList();
                    return (JsonNode)new JsonObject
                    {
                        ["Question"] = J.Str(question, "Title"), ["IsRequired"] = question?["IsRequired"]?.DeepClone(),
                        ["Answer"] = string.Join(", ", Items(question, "Answers").Where(a => chosen.Contains(J.Str(a, "ExternalId"))).Select(a => J.Str(a, "Title"))),
                    };
                }).ToArray()),
            };
        }).ToArray()));
        var took = now - DateTime.Parse(J.Str(tour, "StartDate"));
        return ($"{(int)took.TotalHours:00}:{took.Minutes:00}", null);
    }
}
