namespace Daldevel.RemoteDesktopManager.Business.BaseClasses
{
  /// <summary>
  /// What the server answers to a call: whether it succeeded, and its error message if not.
  /// </summary>
  public class BaseResultEntity
  {
    public bool IsSuccess { get; set; }

    public string ErrorMessage { get; set; }
  }
}
