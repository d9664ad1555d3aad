// Part of the stand-in for the app's back ends: the account API (token grants, the current user
// and their sites, password change and reset, language and subscription settings). Answers are
// the raw object; errors are {"Message": ...} with a non-200 status, as AccountRequestHelper reads them.
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace ZalleVia.Backend;

public static class Account
{
    public static async Task Handle(HttpContext ctx, Data data, string rawPath)
    {
        var request = ctx.Request;
        var path = rawPath.ToLowerInvariant();
        var route = $"{request.Method} {path}";
        var body = request.Method is "POST" or "PUT" ? await J.ReadBody(request, data) : null;
        var query = request.Query;

        if (route == "POST token")
        {
            var grant = J.Str(body, "grant_type");
            JsonObject user;
            switch (grant)
            {
                case "password":
                    user = data.FindUser(J.Str(body, "username"));
                    if (user == null || J.Str(user, "Password") != J.Str(body, "password"))
                    {
                        await Error(ctx, 400, "The e-mail address, phone number or password is incorrect.");
                        return;
                    }
                    if ((bool?)user["TwoStep"] == true && !await TwoStep(ctx, data, user)) return;
                    break;
                case "refresh_token":
                    user = data.UserByRefresh(J.Str(body, "refresh_token"));
                    if (user == null) { await Error(ctx, 400, "The session has expired. Please sign in again."); return; }
                    break;
                case "impersonation":
                    if (data.UserOf(request) == null) { ctx.Response.StatusCode = 401; return; }
                    user = data.FindUser(J.Str(body, "username"));
                    if (user == null) { await Error(ctx, 400, "No user was found with this e-mail address or phone number."); return; }
                    break;
                default:
                    await Error(ctx, 400, "Unsupported grant type.");
                    return;
            }
            await J.Send(ctx, 200, data.IssueTokens(user));
            return;
        }

        if (route == "POST user/me/password/reset")
        {
            if (string.IsNullOrEmpty(request.Headers["g-recaptcha-response"])) { await Error(ctx, 400, "The reCAPTCHA check was not passed."); return; }
            var credential = J.Str(body, "Credential");
            var user = data.FindUser(credential);
            if (user == null) { await Error(ctx, 400, "No user was found with this e-mail address or phone number."); return; }
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            lock (data.Lock) data.ResetCodes[credential.Trim()] = (user, code, DateTime.UtcNow.AddSeconds(120));
            // The code would go out by SMS or e-mail; here it is written to the console.
            Console.WriteLine($"Password reset code for {credential}: {code}");
            ctx.Response.Headers["password-reset-verification-needed"] = credential;
            ctx.Response.Headers["password-reset-verification-expiration"] = "120";
            await J.Send(ctx, 200, new JsonObject());
            return;
        }

        if (route == "PUT user/me/password/reset")
        {
            var credential = J.Str(body, "Credential")?.Trim() ?? "";
            lock (data.Lock)
            {
                if (data.ResetCodes.TryGetValue(credential, out var entry) && entry.Code == J.Str(body, "ResetCode") && entry.Expires > DateTime.UtcNow)
                {
                    entry.User["Password"] = J.Str(body, "NewPassword");
                    data.ResetCodes.Remove(credential);
                    credential = null;
                }
            }
            if (credential != null) await Error(ctx, 400, "The verification code is wrong or has expired.");
            else await J.Send(ctx, 200, new JsonObject());
            return;
        }

        var me = data.UserOf(request);
        if (me == null) { ctx.Response.StatusCode = 401; return; }
        var settings = me["Settings"] as JsonObject ?? (JsonObject)(me["Settings"] = new JsonObject());
        JsonNode reply = new JsonObject();
        string error = null;
        var status = 400;
        lock (data.Lock)
        {
            switch (route)
            {
                case "GET user/me": reply = me["User"]?.DeepClone(); break;
                case "GET user/me/profile": reply = me["Profiles"]?.DeepClone() ?? new JsonArray(); break;
                case "PUT user/me/password":
                    if (J.Str(me, "Password") != J.Str(body, "OldPassword")) error = "The current password is incorrect.";
                    else me["Password"] = J.Str(body, "NewPassword");
                    break;
                case "GET user/email-subscription-status-v2": reply = settings["EmailSubscription"]?.DeepClone() ?? 0; break;
                case "GET user/smssubscriptionstatus": reply = settings["SmsSubscription"]?.DeepClone() ?? 0; break;
                case "GET user/pushnotificationsubscriptionstatus": reply = settings["PushNotification"]?.DeepClone() ?? false; break;
                case "PUT user/updateemailsubscriptionv2": settings["EmailSubscription"] = int.Parse(query["contactPreference"]); break;
                case "PUT user/updatesmssubscription": settings["SmsSubscription"] = int.Parse(query["contactPreference"]); break;
                case "PUT user/updatepushnotificationsubscription": settings["PushNotification"] = bool.Parse(query["pushNotificationPreference"]); break;
                default:
                    // The culture keeps its case (tr-TR, en-US, uz-UZ).
                    if (route.StartsWith("PUT user/me/language/")) me["User"]!["Locale"] = rawPath[(rawPath.LastIndexOf('/') + 1)..];
                    else (status, error) = (404, $"No such resource: {request.Method} {rawPath}");
                    break;
            }
        }
        if (error != null) await Error(ctx, status, error);
        else await J.Send(ctx, 200, reply);
    }

    /// <summary>
    /// Two-step log-in: without a code (or with "email") a new code is sent (written to the console)
    /// to the phone or e-mail and the 400 challenge headers are set; a wrong or late code is refused.
    /// </summary>
    static async Task<bool> TwoStep(HttpContext ctx, Data data, JsonObject user)
    {
        var given = ctx.Request.Headers["two-step-verification-code"].ToString();
        var key = J.Str(user["User"], "EmailAddress");
        lock (data.Lock)
            if (data.TwoStepCodes.TryGetValue(key, out var sent) && sent.Code == given && sent.Expires > DateTime.UtcNow)
            {
                data.TwoStepCodes.Remove(key);
                return true;
            }
        if (given.Length > 0 && given != "email")
        {
            await Error(ctx, 400, "The verification code is wrong or has expired.");
            return false;
        }
        var byEmail = given == "email";
        var to = J.Str(user["User"], byEmail ? "EmailAddress" : "PhoneNumber");
        var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
        lock (data.Lock) data.TwoStepCodes[key] = (code, DateTime.UtcNow.AddSeconds(120));
        Console.WriteLine($"Two-step verification code for {to}: {code}");
        ctx.Response.Headers["two-step-verification-needed"] = to;
        ctx.Response.Headers["two-step-verification-expiration"] = "120";
        if (!byEmail) ctx.Response.Headers["alternative-two-step-verification-method"] = "email";
        await Error(ctx, 400, "A verification code has been sent.");
        return false;
    }

    static Task Error(HttpContext ctx, int status, string message) => J.Send(ctx, status, new JsonObject { ["Message"] = message });
}
