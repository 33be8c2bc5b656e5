namespace Daldevel.RemoteDesktopManager.Services
{
    /// <summary>
    /// The program's shared services.
    /// </summary>
    public static class Kernel
    {
        public static LogService LogService { get; } = new LogService();
    }
}
