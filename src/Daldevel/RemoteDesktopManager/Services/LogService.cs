using Daldevel.RemoteDesktopManager.Managers;

namespace Daldevel.RemoteDesktopManager.Services
{
    public class LogService
    {
        public void LogDebug(string message, DebugLevel level)
        {
            LogManager.LogDebug(message);
        }
    }
}
