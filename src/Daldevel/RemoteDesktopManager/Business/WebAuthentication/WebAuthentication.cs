/*
 * Signs a user in with the OpenID Connect authorization code flow with PKCE, and refreshes tokens.
 * Authenticate fetches discovery, copies stored cookies for the authorize endpoint into a
 * CookieContainer and tries a silent authorize request with them. When that cannot work, it falls
 * back to a browser dialog. Both paths end in CreateLoginCredentialsFromUrl, which trades the code
 * and its PKCE verifier for tokens and validates the ID token through IdTokenValidator. Every HTTP
 * call blocks on Result and goes through CreateHttpClient, which applies the context's proxy and
 * any cookies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Daldevel.Cloud.ApiWrapper;
using Daldevel.IdentityModel;
using Daldevel.RemoteDesktopManager.Managers;
using Daldevel.RemoteDesktopManager.Services;
using Foundation;
using IdentityModel;
using IdentityModel.Client;
using JwtValidation;
using Environment = System.Environment;
using Exception = System.Exception;

namespace Daldevel.RemoteDesktopManager.Business.WebAuthentication;

public class WebAuthentication
{
    private readonly DaldevelAuthenticationContext _authenticationContext;

    public WebAuthentication(DaldevelAuthenticationContext context)
    {
        _authenticationContext = context;
    }

    private DaldevelAuthenticationContext AuthenticationContext => _authenticationContext;

    public DaldevelLoginCredentials Authenticate()
    {
        Endpoints webAuthenticationEndpoints = GetDiscoveryEndpoint();
        CookieContainer container = GetAuthenticationCookies(webAuthenticationEndpoints.AuthorizeEndpoint);
        // No cookies for the authorize endpoint means a silent request has no session to reuse. A
        // forced prompt must show the login page. Either case goes straight to the dialog.
        if (container.Count == 0 || AuthenticationContext.ForcePrompt)
        {
            return RequestWebAuthenticationDialog(webAuthenticationEndpoints);
        }
        // Each attempt makes its own verifier. Its SHA-256 hash goes into the URL and the raw
        // value goes into the token exchange, so the two must stay paired.
        string proofKeyForCodeExchange = GenerateProofKeyForCodeExchangeKey();
        string nextRequestUrl = RequestUrl(webAuthenticationEndpoints, proofKeyForCodeExchange);

        using var httpClient = CreateHttpClient(container);
        // The handler follows redirects by default, so RequestMessage.RequestUri is the last URL
        // reached. Landing on the redirect URI is taken as a silent sign-in that produced a code.
        var response = httpClient.GetAsync(new Uri(nextRequestUrl)).Result;
        string responseUrl = response.RequestMessage.RequestUri.ToString();
        if (!response.IsSuccessStatusCode || !responseUrl.Contains(AuthenticationContext.RedirectUri))
        {
            return RequestWebAuthenticationDialog(webAuthenticationEndpoints);
        }

        return CreateLoginCredentialsFromUrl(responseUrl, webAuthenticationEndpoints, proofKeyForCodeExchange);
    }

    /// <summary>
    /// Returns the new refresh and access tokens. An error response or a thrown exception gives two
    /// empty strings, never null. Discovery runs outside the try, so a discovery failure still
    /// throws to the caller.
    /// </summary>
    public (string refreshToken, string accessToken) RefreshToken(string token)
    {
        var endpoints = GetDiscoveryEndpoint();
        using var httpClient = CreateHttpClient();
        try
        {
            var tokenResponse = httpClient.RequestRefreshTokenAsync(new RefreshTokenRequest
            {
                Address = endpoints.TokenEndpoint,
                ClientId = AuthenticationContext.ClientID,
                ClientCredentialStyle = ClientCredentialStyle.PostBody,
                RefreshToken = token,
                Parameters = new Dictionary<string, string>()
            }).Result;
            return !tokenResponse.IsError ? (tokenResponse.RefreshToken, tokenResponse.AccessToken) : ("", "");
        }
        catch (Exception ex)
        {
            LogManager.LogDebug(ex);
            return ("", "");
        }
    }

    /// <summary>
    /// A handler is used only when there is a proxy or cookies to carry. For example, RefreshToken
    /// with no proxy gets a plain HttpClient, while a silent Authenticate behind a proxy gets one
    /// handler with both.
    /// </summary>
    private HttpClient CreateHttpClient(CookieContainer cookies = null)
    {
        bool useHandler = false;

        HttpClientHandler requestHandler = new HttpClientHandler();

        if (AuthenticationContext.WebProxy != null)
        {
            useHandler = true;
            requestHandler.Proxy = AuthenticationContext.WebProxy;
            requestHandler.UseProxy = true;
        }

        if (cookies != null)
        {
            useHandler = true;
            requestHandler.CookieContainer = cookies;
        }

        if (!useHandler)
        {
            return new HttpClient();
        }

        return new HttpClient(requestHandler);
    }

    private string GenerateProofKeyForCodeExchangeKey()
    {
        // Random value used as the PKCE code verifier.
        return CryptoRandom.CreateUniqueId(32);
    }

    /// <summary>
    /// Discovery is fetched on every call. Any error in the response becomes a plain Exception with
    /// no message.
    /// </summary>
    private Endpoints GetDiscoveryEndpoint()
    {
        using var httpClient = CreateHttpClient();

        var discoveryResponse = httpClient.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
        {
            Address = AuthenticationContext.Authority,
            Policy = new DiscoveryPolicy()
        }).Result;

        if (discoveryResponse.IsError)
        {
            throw new Exception();
        }

        return new Endpoints(discoveryResponse);
    }

    private DaldevelLoginCredentials CreateLoginCredentialsFromUrl(string responseUrl, Endpoints webAuthenticationEndpoints,
        string proofKeyForCodeExchange)
    {
        // AuthorizeResponse reads the code out of the URL the browser or silent request ended on.
        var response = new AuthorizeResponse(responseUrl);
        using var httpClient = CreateHttpClient();

        var responseToken = httpClient.RequestAuthorizationCodeTokenAsync(new AuthorizationCodeTokenRequest
        {
            Address = webAuthenticationEndpoints.TokenEndpoint,
            ClientId = AuthenticationContext.ClientID,
            ClientCredentialStyle = ClientCredentialStyle.PostBody,
            Code = response.Code,
            RedirectUri = AuthenticationContext.RedirectUri,
            CodeVerifier = proofKeyForCodeExchange,
            Parameters = new Dictionary<string, string>()
        }).Result;

        // The client ID is the expected audience. If the token exchange failed, the identity token
        // is missing and the validator returns null, so the caller gets null credentials.
        var user = IdTokenValidator.TryCreateFromIdToken(responseToken.IdentityToken, AuthenticationContext.ClientID, webAuthenticationEndpoints);
        return user == null
            ? null
            : new DaldevelLoginCredentials(user.GetClaimValue("name"), responseToken.AccessToken, responseToken.RefreshToken,
                user.GetClaimValue("email"), AuthenticationContext);
    }

    private string RequestUrl(Endpoints webAuthenticationEndpoints, string proofKeyForCodeExchange)
    {
        string sha256Challenge;
        using (var sha256 = SHA256.Create())
        {
            // S256 challenge: UTF-8 bytes of the verifier, SHA-256 hashed, then base64url-encoded.
            sha256Challenge = Base64Url.Encode(sha256.ComputeHash(Encoding.UTF8.GetBytes(proofKeyForCodeExchange)));
        }

        // Index initializers assign, so the later scope entry replaces the random one. The URL
        // carries the context scopes joined with commas.
        var parameters = new Dictionary<string, string>
        {
            ["response_type"] = "id_token code",
            ["scope"] = CryptoRandom.CreateUniqueId(16),
            ["nonce"] = CryptoRandom.CreateUniqueId(16),
            ["code_challenge"] = sha256Challenge,
            ["code_challenge_method"] = "S256",
            ["client_id"] = AuthenticationContext.ClientID,
            ["scope"] = string.Join(",", AuthenticationContext.Scope),
            ["redirect_uri"] = AuthenticationContext.RedirectUri
        };
        
        if (AuthenticationContext.ForcePrompt)
        {
            // Asks the server to show its login page even when a session exists.
            parameters.Add("prompt", "login");
        }

        return new RequestUrl(webAuthenticationEndpoints.AuthorizeEndpoint).Create(parameters);
    }

    /// <summary>
    /// Returns null when the context has no browser or the dialog does not end with OK. The
    /// navigation handler is attached before Open, so even the first navigation is seen. It
    /// captures the first URL containing the redirect URI and closes the browser, which ends
    /// ShowDialog.
    /// </summary>
    private DaldevelLoginCredentials RequestWebAuthenticationDialog(Endpoints webAuthenticationEndpoints)
    {
            var proofKeyForCodeExchange = GenerateProofKeyForCodeExchangeKey();
            var url = RequestUrl(webAuthenticationEndpoints, proofKeyForCodeExchange);
            var browser =  AuthenticationContext.Browser;
            if (browser == null)
            {
                return null;
            }
            var responseUrl = string.Empty;

            browser.OnNavigating += (_, uri) =>
            {
                if (!uri.ToString().Contains(AuthenticationContext.RedirectUri))
                {
                    return;
                }
                responseUrl = uri.ToString();
                browser.Close();
            };

            browser.Open(url);

            // The browser must also implement IAuthenticationDialog, or this cast throws.
            var result = ((IAuthenticationDialog)browser).ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                return CreateLoginCredentialsFromUrl(responseUrl, webAuthenticationEndpoints, proofKeyForCodeExchange);
            }

            return null;
    }

    private CookieContainer GetAuthenticationCookies(string authorizeEndpoint)
    {
        var cookieContainer = new CookieContainer();
        // Cookies come from the Foundation cookie store for the authorize endpoint URL.
        var cookies = CookiesManager.GetCookies(new NSUrl(authorizeEndpoint));
        if (cookies.Any())
        {
            // SetCookies parses a comma-separated header, so each cookie is written as name=value
            // and joined with commas. All of them are scoped to the authorize endpoint URI.
            var cookiesString = string.Join(',', cookies.Select(s => $"{s.Name}={s.Value}"));
            cookieContainer.SetCookies(new Uri(authorizeEndpoint), cookiesString);
        }

        return cookieContainer;
    }
}
