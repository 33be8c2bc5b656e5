namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// One country choice: its ISO code and its display name.
/// </summary>
public class CountryInfo
{
    public CountryInfo(string countryCode, string countryName)
    {
        CountryCode = countryCode;
        CountryName = countryName;
    }

    public string CountryCode { get; }

    public string CountryName { get; }
}
