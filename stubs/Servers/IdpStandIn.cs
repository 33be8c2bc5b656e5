// Stand-in for the sign-in service, an OpenID Connect provider under /idp. It has no login page: it
// signs in the user its settings name (Idp:UserName, Idp:Email), but speaks the real protocol:
// discovery, the JWKS of an RSA key made at start, authorize with PKCE, and token for
// authorization_code and refresh_token. /idp/callback is a plain page that can serve as redirect URI.
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.IdentityModel.Tokens;

public static class IdpStandIn
{
    public static void MapIdp(this WebApplication app)
    {
        var signingKey = new RsaSecurityKey(RSA.Create(2048)) { KeyId = NewToken() };
        string tenantId = Guid.NewGuid().ToString();
        string userName = app.Configuration["Idp:UserName"] ?? "Jane Doe";
        string email = app.Configuration["Idp:Email"] ?? "jane.doe@example.test";
        var codes = new ConcurrentDictionary<string, (string ClientId, string Challenge, string Nonce)>();
        var refreshTokens = new ConcurrentDictionary<string, string>();
        string Issuer(HttpRequest request) => $"{request.Scheme}://{request.Host}/idp";

        app.MapGet("/idp/.well-known/openid-configuration", (HttpRequest request) => Results.Json(new Dictionary<string, object>
        {
            ["issuer"] = Issuer(request),
            ["authorization_endpoint"] = Issuer(request) + "/authorize",
            ["token_endpoint"] = Issuer(request) + "/token",
            ["jwks_uri"] = Issuer(request) + "/jwks",
            ["response_types_supported"] = new[] { "code", "code id_token" },
            ["grant_types_supported"] = new[] { "authorization_code", "refresh_token" },
            ["code_challenge_methods_supported"] = new[] { "S256" },
            ["id_token_signing_alg_values_supported"] = new[] { "RS256" }
        }));

        app.MapGet("/idp/jwks", () =>
        {
            var key = signingKey.Rsa.ExportParameters(false);
            return Results.Json(new
            {
                keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = signingKey.KeyId, n = Base64UrlEncoder.Encode(key.Modulus), e = Base64UrlEncoder.Encode(key.Exponent) } }
            });
        });

        app.MapGet("/idp/authorize", (HttpContext context) =>
        {
            var query = context.Request.Query;
            string code = NewToken();
            codes[code] = (query["client_id"], query["code_challenge"], query["nonce"]);
            bool silent = context.Request.Cookies.ContainsKey("idp_session");
            Console.WriteLine($"[idp] authorize {query["client_id"]}: {userName} signed in{(silent ? " by session cookie" : "")}");
            context.Response.Cookies.Append("idp_session", NewToken(), new CookieOptions { Path = "/idp", HttpOnly = true });
            string redirect = QueryHelpers.AddQueryString(query["redirect_uri"], "code", code);
            return Results.Redirect(query.ContainsKey("state") ? QueryHelpers.AddQueryString(redirect, "state", query["state"]) : redirect);
        });

        app.MapGet("/idp/callback", () => Results.Text("Signed in; this window can be closed."));

        app.MapPost("/idp/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string clientId;
            string nonce = null;
            if (form["grant_type"] == "authorization_code")
            {
                string challenge = Base64UrlEncoder.Encode(SHA256.HashData(Encoding.UTF8.GetBytes(form["code_verifier"].ToString())));
                // Neither client_id nor redirect_uri is compared with the authorize request here.
                // In OAuth 2.0, a provider refuses a code redeemed by another client or with
                // another redirect URI.
                if (!codes.TryRemove(form["code"].ToString(), out var grant) || grant.Challenge != challenge)
                {
                    return Error("invalid_grant");
                }
                clientId = grant.ClientId;
                nonce = grant.Nonce;
            }
            else if (form["grant_type"] != "refresh_token" || !refreshTokens.TryRemove(form["refresh_token"].ToString(), out clientId))
            {
                return Error("invalid_grant");
            }
            Console.WriteLine($"[idp] token ({form["grant_type"]}) for {clientId}");
            // There is no sub or iat claim, although OpenID Connect requires both in every ID
            // token.
            var claims = new List<Claim> { new("tid", tenantId), new("name", userName), new("email", email) };
            if (nonce != null)
            {
                claims.Add(new Claim("nonce", nonce));
            }
            var idToken = new JwtSecurityToken(Issuer(request), clientId, claims, null, DateTime.UtcNow.AddHours(1),
                new SigningCredentials(signingKey, SecurityAlgorithms.RsaSha256));
            string refreshToken = NewToken();
            refreshTokens[refreshToken] = clientId;
            return Results.Json(new
            {
                access_token = NewToken(),
                token_type = "Bearer",
                expires_in = 3600,
                refresh_token = refreshToken,
                id_token = new JwtSecurityTokenHandler().WriteToken(idToken)
            });
        });
    }

    private static IResult Error(string error)
    {
        return Results.Json(new { error }, statusCode: 400);
    }

    private static string NewToken()
    {
        return Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));
    }
}
