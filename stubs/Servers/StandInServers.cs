// Builds the HTTP stand-ins on one web application, so tests can start them in-process.
public static class StandInServers
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        app.MapIdp();
        app.MapTwilio();
        app.MapDataSource();
        return app;
    }
}
