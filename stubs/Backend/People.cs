// Part of the stand-in for the manager back end: the person and communication routes the generic
// store cannot serve as they come (invitation, statement e-mail, disconnecting a user, approving or
// rejecting a connection request, a person's units, previewing and sending a templated message).
// There is no SMS or e-mail service here: what would be sent is kept in the site's "sent" list.
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class People
{
    /// <summary>The answer (data, error, message) of a person or communication route, or null to let the generic store go on.</summary>
    public static (JsonNode, string, string)? Route(Site site, JsonObject user, string method, string path, Dictionary<string, string> query, JsonNode body)
    {
        var persons = site.Arr("person");
        JsonObject Person(string id) => persons?.OfType<JsonObject>().FirstOrDefault(p => !string.IsNullOrEmpty(id) &&
            (string.Equals(J.Str(p, "ProfileExternalId"), id, StringComparison.OrdinalIgnoreCase) || string.Equals(J.Str(p, "ExternalId"), id, StringComparison.OrdinalIgnoreCase)));
        if (method == "GET" && path == "person/paymentlink")
        {
            // The payment page is the payment provider's, for the person's debt, asked for by the user (the statement is in Statements).
            var person = Person(query.GetValueOrDefault("profileExternalId"));
            if (person == null) return (null, "The record was not found.", null);
            return (Payments.Open(site, person, J.Str(user["User"], "Fullname")), null, null);
        }
        // A person's units, as a unit picker offers them once the person is chosen (an employee, sent as an empty id, may pick any).
        if (method == "GET" && path == "ticket/apartments" && Person(query.GetValueOrDefault("externalId")) is { } resident)
            return (new JsonArray(site.Arr(path).OfType<JsonObject>().Where(u => (resident["Apartments"] as JsonArray ?? new JsonArray()).Any(a => J.Str(a, "ExternalId") == J.Str(u, "ExternalId")))
                .Select(u => u.DeepClone()).ToArray()), null, null);
        // Persons with no connected user, as the person picker of an approval asks (the list goes on in the generic store).
        if (method == "GET" && path == "person/list" && query.Remove("onlyNotConnected", out var only) && only == "True") query["Status"] = "1";
        // A vehicle as saved (POST vehicles, PUT vehicles/{id}) also carries what its list and detail show (an empty
        // object for what was not chosen); the store goes on.
        if (body is JsonObject vehicle && (method == "POST" && path == "vehicles" || method == "PUT" && path.Split('/') is ["vehicles", _]))
        {
            JsonObject By(string resource, string key) => site.Arr(resource)?.OfType<JsonObject>().FirstOrDefault(x => J.Str(vehicle, key) is { } v && string.Equals(J.Str(x, key == "TypeId" || key == "FuelTypeId" ? "Id" : "ExternalId"), v, StringComparison.OrdinalIgnoreCase))?.DeepClone() as JsonObject ?? new JsonObject();
            var owner = Person(J.Str(vehicle, "OwnerExternalId"));
            var staff = site.Arr("personnel")?.OfType<JsonObject>().FirstOrDefault(p => J.Str(p, "ExternalId") == J.Str(vehicle, "OwnerExternalId"));
            var ownerName = J.Str(owner, "FullName") ?? J.Str(staff, "PersonnelFullName");
            J.Set(vehicle, "OwnerName", ownerName);
            J.Set(vehicle, "Owner", ownerName == null ? null : new JsonObject { ["ExternalId"] = J.Str(vehicle, "OwnerExternalId"), ["FullName"] = ownerName, ["Phone"] = J.Str(owner ?? staff, "Phone"), ["ApartmentsText"] = J.Str(owner, "ApartmentsText") });
            var unit = site.Arr("site/apartments")?.OfType<JsonObject>().FirstOrDefault(a => J.Str(a, "ExternalId") == J.Str(vehicle, "ApartmentExternalId"));
            J.Set(vehicle, "Apartment", unit?.DeepClone() ?? new JsonObject());
            J.Set(vehicle, "Type", By("vehicles/types", "TypeId"));
            J.Set(vehicle, "FuelType", By("vehicles/fuel-types", "FuelTypeId"));
            var brand = By("vehicles/brands", "BrandExternalId");
            var model = By("vehicles/models", "ModelExternalId");
            J.Set(vehicle, "Brand", brand);
            J.Set(vehicle, "Model", model);
            J.Set(vehicle, "FullModelName", string.Join(" ", new[] { J.Str(brand, "Name"), J.Str(model, "Name") }.Where(n => n != null)));
            if (method == "POST" && !J.Has(vehicle, "IsActive")) J.Set(vehicle, "IsActive", true);
            return null;
        }
        if (method != "POST") return null;
        switch (path)
        {
            case "person/sendinvite":
            {
                var person = Person(J.Str(body, "profileExternalId"));
                var to = J.Str(body, "information");
                if (person == null) return (null, "The record was not found.", null);
                if (J.Str(body, "updateUserInformation") is "true" or "True") J.Set(person, to?.Contains('@') == true ? "Email" : "Phone", to);
                return Sent(site, "Invitation", to, $"{J.Str(person, "FullName")}, you are invited to the Velledor app.");
            }
            case "person/sendstatement":
            {
                var person = Person(J.Str(body, "ProfileExternalId"));
                if (person == null) return (null, "The record was not found.", null);
                return Sent(site, "Statement", J.Str(body, "Email"), $"Account statement of {J.Str(person, "FullName")} {query.GetValueOrDefault("startDate")} - {query.GetValueOrDefault("endDate")}");
            }
            case "person/disconnect":
            {
                var person = Person((body as JsonValue)?.ToString());
                if (person == null) return (null, "The record was not found.", null);
                J.Set(person, "Status", 1);
                J.Set(person, "ConnectedUser", null);
                return (J.Str(person, "ExternalId"), null, null);
            }
            case "person/pending":
            {
                // Type 1 approves the request: onto an existing person (the request goes) or as a new person with the chosen
                // unit and user type; either way the request's user becomes the connected user. Type 0 rejects a request, or removes a connected user.
                var request = Person(J.Str(body, "CurrentProfileExternalId"));
                if (request == null) return (null, "The record was not found.", null);
                var target = Person(J.Str(body, "TargetProfileExternalId"));
                if (J.Str(body, "Type") != "1")
                {
                    if (J.Str(request, "IsPending") is "true" or "True") persons.Remove(request);
                    else { J.Set(request, "Status", 1); J.Set(request, "ConnectedUser", null); }
                    return (J.Str(request, "ExternalId"), null, null);
                }
                if (target == null) return (null, "The record was not found.", null);
                J.Set(target, "ConnectedUser", new JsonObject { ["Fullname"] = J.Str(request, "FullName"), ["UserName"] = J.Str(request, "Email"), ["EmailAddress"] = J.Str(request, "Email"), ["PhoneNumber"] = J.Str(request, "Phone") });
                if (target != request) persons.Remove(request);
                else if (site.Arr("site/apartments")?.OfType<JsonObject>().FirstOrDefault(a => J.Str(a, "ExternalId") == J.Str(body, "TargetApartmentExternalId")) is { } unit)
                {
                    J.Set(target, "ApartmentsText", J.Str(unit, "ApartmentName"));
                    J.Set(target, "Apartments", new JsonArray(new JsonObject { ["ExternalId"] = J.Str(unit, "ExternalId"), ["Name"] = J.Str(unit, "ApartmentName") }));
                }
                J.Set(target, "Status", 2);
                J.Set(target, "IsPending", false);
                J.Set(target, "ProfileTypeId", body?["ProfileTypeId"]?.DeepClone());
                // A new person's user type, as chosen (connecting onto an existing person chooses none).
                if (target == request) J.Set(target, "ProfileType", J.Str(site.Arr("person/profiletypes")?.OfType<JsonObject>().FirstOrDefault(t => J.Str(t, "Id") == J.Str(body, "ProfileTypeId")), "Name"));
                return (J.Str(target, "ExternalId"), null, null);
            }
            case "communication/preview":
            case "communication/send":
            {
                var template = site.Arr("communication/templates")?.OfType<JsonObject>().FirstOrDefault(t =>
                    J.Str(t, "ExternalId") == J.Str(body, "TemplateExternalId") && J.Str(t, "Type") == J.Str(body, "CommunicationTypeId"));
                if (template == null) return (null, "The template was not found.", null);
                // The receiver type says who it goes to: one person (10), one staff member (8) or a group.
                var person = J.Str(body, "ReceiverTypeId") == "10" ? Person(J.Str(body, "ProfileExternalId")) : null;
                var staff = J.Str(body, "ReceiverTypeId") == "8" ? site.Arr("personnel")?.OfType<JsonObject>().FirstOrDefault(p => J.Str(p, "ExternalId") == J.Str(body, "PersonnelExternalId")) : null;
                var receiver = site.Arr("communication/receivertypes")?.OfType<JsonObject>().FirstOrDefault(r => J.Str(r, "Id") == J.Str(body, "ReceiverTypeId"));
                var name = J.Str(person, "FullName") ?? J.Str(staff, "PersonnelFullName") ?? J.Str(receiver, "Name");
                var text = (J.Str(template, "Text") ?? "").Replace("{Message}", J.Str(body, "Message")).Replace("{Name}", name);
                if (path.EndsWith("preview")) return (text, null, null);
                var email = J.Str(body, "CommunicationTypeId") == "2";
                return Sent(site, email ? "E-mail" : "SMS", (email ? J.Str(person, "Email") ?? J.Str(staff, "Email") : J.Str(person, "Phone") ?? J.Str(staff, "Phone")) ?? name, text);
            }
        }
        return null;
    }

    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Site, JsonArray> Outbox = new();

    /// <summary>Keeps what would be sent; the answer's message is the one the app shows.</summary>
    static (JsonNode, string, string)? Sent(Site site, string kind, string to, string text)
    {
        Outbox.GetValue(site, _ => new JsonArray()).Add(new JsonObject { ["Kind"] = kind, ["To"] = to, ["Text"] = text, ["Date"] = DateTime.UtcNow });
        return (text, null, $"{kind} sent to {to}.");
    }
}
