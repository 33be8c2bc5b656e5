using System.Net;

namespace Daldevel.IdentityModel;

/// <summary>
/// What a caller sets up for a web sign-in: the sign-in service, this client, and the browser to
/// show when the sign-in can't be done silently.
/// </summary>
public class DaldevelAuthenticationContext
{
    public string Authority { get; set; }

    public string ClientID { get; set; }

    public string RedirectUri { get; set; }

    public string[] Scope { get; set; }

    public bool ForcePrompt { get; set; }

    public IWebProxy WebProxy { get; set; }

    public IBrowser Browser { get; set; }
}
