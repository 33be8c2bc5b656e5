// Signs in to a sign-in service (by default the stand-in of stubs/Servers), signs in again silently
// with the cookies the first sign-in left, then refreshes the token.
using System;
using Daldevel.IdentityModel;
using Daldevel.RemoteDesktopManager.Business.WebAuthentication;

string authority = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/idp";
var context = new DaldevelAuthenticationContext
{
    Authority = authority,
    ClientID = "example-client",
    RedirectUri = authority + "/callback",
    Scope = new[] { "openid", "profile", "email", "offline_access" },
    Browser = new StandInBrowser()
};
var authentication = new WebAuthentication(context);

var credentials = authentication.Authenticate();
Console.WriteLine(credentials == null ? "Sign-in failed." : $"Signed in: {credentials.Name} <{credentials.Email}>");

context.Browser = null;
var again = authentication.Authenticate();
Console.WriteLine(again == null ? "Silent sign-in failed." : $"Signed in again silently: {again.Name}");

var (refreshToken, accessToken) = authentication.RefreshToken((again ?? credentials)?.RefreshToken);
Console.WriteLine(accessToken != "" && refreshToken != "" ? "Token refreshed: new access and refresh tokens." : "Token refresh refused.");
