// Stand-in for an SMTP server: netDumbster's fake server, printing each mail it receives.
using netDumbster.smtp;

/// <summary>
/// Starts netDumbster's fake server on the port and logs each mail's first part only, flagging
/// whether its raw data declares text/html.
/// </summary>
public static class SmtpStandIn
{
    public static SimpleSmtpServer Start(int port)
    {
        var server = SimpleSmtpServer.Start(port);
        server.MessageReceived += (_, e) =>
        {
            var part = e.Message.MessageParts[0];
            Console.WriteLine($"[smtp] from {e.Message.FromAddress} to {string.Join(", ", e.Message.ToAddresses.Select(a => a.Address))}, " +
                $"subject \"{e.Message.Subject}\", html {e.Message.Data.Contains("Content-Type: text/html")}: {part.BodyData}");
        };
        Console.WriteLine($"[smtp] listening on port {port}");
        return server;
    }
}
