namespace Daldevel.RemoteDesktopManager.Kernel
{
  public enum ProfilerLevel
  {
    None,
    /// <summary>
    /// Verbose is the level at which the web API client's POST lines appear in the log.
    /// </summary>
    Verbose
  }
}
