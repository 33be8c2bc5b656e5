using Daldevel.RemoteDesktopManager.Managers;

namespace Daldevel.RemoteDesktopManager.Kernel
{
  /// <summary>
  /// Profiling messages, written to the debug log only when Level reaches the message's level.
  /// </summary>
  public static class ProfileService
  {
    public static ProfilerLevel Level { get; set; } = ProfilerLevel.None;

    public static void LogDebug(string message, ProfilerLevel level)
    {
      if (Level >= level)
      {
        LogManager.LogDebug(message);
      }
    }
  }
}
