using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Daldevel.IdentityModel;
using Daldevel.RemoteDesktopManager.Business.WebAuthentication;
using IdentityModel;
using IdentityModel.Client;
using JwtValidation;
using Microsoft.IdentityModel.Tokens;
using Xunit;
using JsonWebKey = IdentityModel.Jwk.JsonWebKey;
using JsonWebKeySet = IdentityModel.Jwk.JsonWebKeySet;

namespace RemoteDesktopManager.Tests
{
    public class WebAuthenticationTests
    {
        private static DaldevelAuthenticationContext Context()
        {
            return new DaldevelAuthenticationContext
            {
                Authority = StandIns.Address + "/idp",
                ClientID = "test-client",
                RedirectUri = StandIns.Address + "/idp/callback",
                Scope = new[] { "openid", "profile", "email" },
                Browser = new StandInBrowser()
            };
        }

        [Fact]
        public void SignsInThroughTheDialogThenSilentlyWithItsCookies()
        {
            var context = Context();
            var authentication = new WebAuthentication(context);

            var credentials = authentication.Authenticate();
            // The expected name differs from the server's built-in default, so the Idp:UserName
            // setting must be in force.
            Assert.Equal("Ada Lovelace", credentials.Name);
            Assert.Equal("ada@example.test", credentials.Email);
            Assert.NotEmpty(credentials.AccessToken);

            // Without a browser only the silent sign-in can succeed; a forced prompt always takes the dialog.
            context.Browser = null;
            Assert.Equal("Ada Lovelace", authentication.Authenticate().Name);
            context.ForcePrompt = true;
            Assert.Null(authentication.Authenticate());
        }

        [Fact]
        public void RefreshesTheTokensOrGivesEmptyStringsWhenRefused()
        {
            var authentication = new WebAuthentication(Context());
            var credentials = authentication.Authenticate();

            // The tuple is (refresh token, access token), in that order.
            var (refreshToken, accessToken) = authentication.RefreshToken(credentials.RefreshToken);
            Assert.NotEmpty(accessToken);
            Assert.NotEqual(credentials.AccessToken, accessToken);
            Assert.NotEmpty(refreshToken);
            // A refused refresh gives two empty strings, not null or an exception.
            Assert.Equal(("", ""), authentication.RefreshToken("unknown-token"));
        }

        [Fact]
        public async Task IdTokenValidatorRefusesUnsafeAlgorithmsMissingClaimsAndOtherIssuers()
        {
            var discovery = await new HttpClient().GetDiscoveryDocumentAsync(StandIns.Address + "/idp");
            var rsa = RSA.Create(2048);
            var parameters = rsa.ExportParameters(false);
            // The discovered key set is swapped for a local RSA key so the test can sign tokens
            // that the validator accepts.
            discovery.KeySet = new JsonWebKeySet();
            discovery.KeySet.Keys.Add(new JsonWebKey { Kty = "RSA", Kid = "test", E = Base64Url.Encode(parameters.Exponent), N = Base64Url.Encode(parameters.Modulus) });
            var endpoints = new Endpoints(discovery);
            var rs256 = new SigningCredentials(new RsaSecurityKey(rsa) { KeyId = "test" }, SecurityAlgorithms.RsaSha256);
            var claims = new[] { new Claim("tid", "tenant"), new Claim("name", "Ada") };
            string Token(string issuer, SigningCredentials credentials, params Claim[] tokenClaims) =>
                new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(issuer, "test-client", tokenClaims, null, DateTime.UtcNow.AddHours(1), credentials));

            Assert.Equal("Ada", IdTokenValidator.TryCreateFromIdToken(Token(discovery.Issuer, rs256, claims), "test-client", endpoints).GetClaimValue("name"));
            // The refusals, in order, are an unsigned token, an HS256 one, one without tid, one
            // from another issuer, and text that is not a JWT. Each gives null rather than
            // throwing.
            Assert.Null(IdTokenValidator.TryCreateFromIdToken(Token(discovery.Issuer, null, claims), "test-client", endpoints));
            var hs256 = new SigningCredentials(new SymmetricSecurityKey(new byte[32]), SecurityAlgorithms.HmacSha256);
            Assert.Null(IdTokenValidator.TryCreateFromIdToken(Token(discovery.Issuer, hs256, claims), "test-client", endpoints));
            Assert.Null(IdTokenValidator.TryCreateFromIdToken(Token(discovery.Issuer, rs256, claims[1]), "test-client", endpoints));
            Assert.Null(IdTokenValidator.TryCreateFromIdToken(Token("http://127.0.0.2/idp", rs256, claims), "test-client", endpoints));
            Assert.Null(IdTokenValidator.TryCreateFromIdToken("not a token", "test-client", endpoints));
        }
    }
}
