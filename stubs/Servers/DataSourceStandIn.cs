// Stand-in for the data source's web API server: it keeps what each call sends in memory and answers
// with the result entity: the saved item's ID for a save, and an error result for the end of a
// connection log entry whose start it never received.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

public static class DataSourceStandIn
{
    private static readonly ConcurrentDictionary<string, bool> StartedLogEntries = new();

    /// <summary>
    /// The last body received, by path under /rdms/api/.
    /// </summary>
    public static readonly ConcurrentDictionary<string, JsonNode> Received = new();

    public static void MapDataSource(this WebApplication app)
    {
        app.MapPost("/rdms/api/{**path}", async (string path, HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            Console.WriteLine($"[data source] {path}: {body?.ToJsonString()}");
            string id = path.StartsWith("attachments/") ? path["attachments/".Length..]
                : (body as JsonObject)?["ID"]?.ToString() ?? Guid.NewGuid().ToString();
            if (path == "connection-log")
            {
                StartedLogEntries[id] = true;
            }
            else if (path == "connection-log/end" && !StartedLogEntries.ContainsKey(id))
            {
                return Results.Json(new { IsSuccess = false, ErrorMessage = $"No connection log entry {id} was started." });
            }
            Received[path] = body;
            return Results.Json(new { IsSuccess = true, ID = id });
        });
    }
}
