namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// What sending a two-factor code by SMS needs of a user's settings.
/// </summary>
public class TwoFactorInfo
{
    public string PhoneNumber { get; set; }

    public string ValidationCode { get; set; }
}
