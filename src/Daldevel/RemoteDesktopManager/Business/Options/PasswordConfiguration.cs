namespace Daldevel.RemoteDesktopManager.Business.Options
{
  /// <summary>
  /// The data source's password rules.
  /// </summary>
  public class PasswordConfiguration
  {
    public int MinimumLength { get; set; }

    public bool RequireDigit { get; set; }
  }
}
