using System;

namespace Daldevel.RemoteDesktopManager.Managers
{
    /// <summary>
    /// The debug log, written to standard error.
    /// </summary>
    public static class LogManager
    {
        public static void LogDebug(Exception exception)
        {
            LogDebug(exception.ToString());
        }

        public static void LogDebug(string message)
        {
            Console.Error.WriteLine($"[debug] {message}");
        }
    }
}
