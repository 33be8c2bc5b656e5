using Daldevel.IdentityModel;

namespace Daldevel.Cloud.ApiWrapper;

/// <summary>
/// The signed-in user and the tokens a web sign-in returned.
/// </summary>
public class DaldevelLoginCredentials
{
    /// <summary>
    /// Each argument is stored as given, with no checks, so any property is null if the caller
    /// passed null.
    /// </summary>
    public DaldevelLoginCredentials(string name, string accessToken, string refreshToken, string email, DaldevelAuthenticationContext context)
    {
        Name = name;
        AccessToken = accessToken;
        RefreshToken = refreshToken;
        Email = email;
        Context = context;
    }

    public string Name { get; }

    public string AccessToken { get; }

    public string RefreshToken { get; }

    public string Email { get; }

    public DaldevelAuthenticationContext Context { get; }
}
