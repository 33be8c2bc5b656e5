// The stand-in servers: the sign-in service (/idp), Twilio's Messages API, the data source's web API
// (/rdms) and, on the port of the Smtp:Port setting, an SMTP server.
var app = StandInServers.Build(args);
using var smtp = SmtpStandIn.Start(int.Parse(app.Configuration["Smtp:Port"] ?? "2525"));
app.Run();
