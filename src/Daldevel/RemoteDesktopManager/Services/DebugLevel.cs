namespace Daldevel.RemoteDesktopManager.Services
{
    public enum DebugLevel
    {
        /// <summary>
        /// This is the only level, so callers have no other value to pass.
        /// </summary>
        Low
    }
}
