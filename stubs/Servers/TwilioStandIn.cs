// Stand-in for Twilio's REST API, its Messages resource only: it checks the account's basic
// authentication, answers a missing To, From or Body with Twilio's error shape, and otherwise keeps and
// prints the message and answers it as queued.
using System.Collections.Concurrent;
using System.Text;

public static class TwilioStandIn
{
    private static readonly Dictionary<string, (int Code, string Message)> RequiredFields = new()
    {
        ["To"] = (21604, "A 'To' phone number is required."),
        ["From"] = (21603, "A 'From' phone number is required."),
        ["Body"] = (21602, "Message body is required.")
    };

    /// <summary>
    /// The messages received, by sid.
    /// </summary>
    public static readonly ConcurrentDictionary<string, IFormCollection> Messages = new();

    public static void MapTwilio(this WebApplication app)
    {
        app.MapPost("/2010-04-01/Accounts/{accountSid}/Messages.json", async (string accountSid, HttpRequest request) =>
        {
            string authorization = request.Headers.Authorization.ToString();
            if (!authorization.StartsWith("Basic ") ||
                Encoding.UTF8.GetString(Convert.FromBase64String(authorization[6..])).Split(':')[0] != accountSid)
            {
                return Error(20003, "Authenticate", 401);
            }
            var form = await request.ReadFormAsync();
            foreach (var field in RequiredFields)
            {
                if (string.IsNullOrEmpty(form[field.Key]))
                {
                    return Error(field.Value.Code, field.Value.Message, 400);
                }
            }
            string sid = "SM" + Guid.NewGuid().ToString("N");
            Messages[sid] = form;
            Console.WriteLine($"[twilio] {sid} from {form["From"]} to {form["To"]}: {form["Body"]}");
            return Results.Json(new { sid, account_sid = accountSid, to = form["To"].ToString(), from = form["From"].ToString(), body = form["Body"].ToString(), status = "queued" },
                statusCode: 201);
        });
    }

    private static IResult Error(int code, string message, int status)
    {
        return Results.Json(new { code, message, status }, statusCode: status);
    }
}
