using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Hosting;
using Xunit;

// Tests swap the console's writers to read what the stand-ins and the debug log print.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RemoteDesktopManager.Tests
{
    /// <summary>
    /// Starts the HTTP stand-ins of stubs/Servers in-process once, on a free loopback port.
    /// </summary>
    internal static class StandIns
    {
        private static readonly Lazy<string> _address = new Lazy<string>(() =>
        {
            var app = StandInServers.Build(new[] { "--urls", "http://127.0.0.1:0", "--Idp:UserName=Ada Lovelace", "--Idp:Email=ada@example.test" });
            app.Start();
            return app.Urls.First();
        });

        public static string Address => _address.Value;

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs the action and returns what it wrote to standard output and standard error.
        /// </summary>
        public static (string Output, string Error) Capture(Action action)
        {
            TextWriter output = Console.Out, error = Console.Error;
            var capturedOutput = new StringWriter();
            var capturedError = new StringWriter();
            Console.SetOut(capturedOutput);
            Console.SetError(capturedError);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetError(error);
            }
            return (capturedOutput.ToString(), capturedError.ToString());
        }
    }
}
