/*
 * Validates an OpenID Connect ID token and wraps the resulting claims. TryCreateFromIdToken parses
 * the JWT and rejects "none" and any algorithm other than RS256, RS384 or RS512. It then checks
 * signature, issuer, audience and lifetime against RSA keys from the discovery key set, and
 * finally requires a fixed list of claims. Every failure returns null instead of throwing. A
 * successful instance exposes the principal and the algorithm, and GetClaimValue reads claims from
 * that principal.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using Daldevel.RemoteDesktopManager.Business.WebAuthentication;
using IdentityModel;
using IdentityModel.Jwk;
using Microsoft.IdentityModel.Tokens;
using RSAParameters = System.Security.Cryptography.RSAParameters;
using JsonWebKeySet = IdentityModel.Jwk.JsonWebKeySet;

namespace JwtValidation
{
    class IdTokenValidator
    {
        private readonly string _Algorithm;
        private readonly ClaimsPrincipal _User;

        private IdTokenValidator(ClaimsPrincipal user, string algorithm)
        {
            _User = user;
            _Algorithm = algorithm;
        }

        static IdTokenValidator()
        {
            // Built once in the static constructor. The HashSet compares exactly, so "rs256" is
            // rejected.
            var validSignatureAlgorithms = new HashSet<string>();
            validSignatureAlgorithms.Add("RS256");
            validSignatureAlgorithms.Add("RS384");
            validSignatureAlgorithms.Add("RS512");
            ValidSignatureAlgorithms = validSignatureAlgorithms;
        }

        public string Algorithm
        {
            get { return this._Algorithm; }
        }

        public ClaimsPrincipal User
        {
            get { return this._User; }
        }

        private static ICollection<string> ValidSignatureAlgorithms { get; set; }

        public static IdTokenValidator TryCreateFromIdToken(string jwt, string audience, Endpoints webAuthenticationEndpoints)
        {
            var jwtHandler = new JwtSecurityTokenHandler();
            // Clearing the map keeps short JWT claim names such as "name" and "tid" instead of
            // long ClaimTypes URIs, which is what MissingClaimErrorMessage and GetClaimValue look
            // up.
            jwtHandler.InboundClaimTypeMap.Clear();

            // Audience, lifetime and signed-token checks stay at their default of on. With a
            // five-minute skew, a token whose exp is 10:00 still passes at 10:04 but fails at
            // 10:06.
            var validationParameters = new TokenValidationParameters
            {
                ValidIssuer = webAuthenticationEndpoints.Issuer,
                ValidAudience = audience,
                ValidateIssuer = true,
                NameClaimType = "name",
                RoleClaimType = "role",
                ClockSkew = TimeSpan.FromMinutes(5)
            };

            JwtSecurityToken jwtToken;
            try
            {
                // ReadJwtToken only parses without checking the signature. A null or malformed
                // token throws and becomes null here.
                jwtToken = jwtHandler.ReadJwtToken(jwt);
            }
            catch (Exception)
            {
                return null;
            }

            var algorithm = jwtToken.Header.Alg;

            if (string.Equals(algorithm, "none"))
            {
                return null;
            }

            if (!ValidSignatureAlgorithms.Contains(algorithm))
            {
                return null;
            }

            ClaimsPrincipal claimsPrincipal;
            try
            {
                // Signature, issuer, audience or lifetime failures throw inside ValidateToken and
                // become null here.
                claimsPrincipal = ValidateToken(jwt, jwtHandler, validationParameters, webAuthenticationEndpoints.KeySet);
            }
            catch (Exception)
            {
                return null;
            }

            var errorMessage = MissingClaimErrorMessage(claimsPrincipal);
            // Only a missing message counts as success. The message text itself is dropped.
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                return new IdTokenValidator(claimsPrincipal, algorithm);
            }

            return null;
        }

        /// <summary>
        ///     Tries to return the value of a claim
        /// </summary>
        /// <param name="name">Name of claim</param>
        /// <returns>value of claim, null if the claim was not found</returns>
        public string GetClaimValue(string name)
        {
            // Matches claim type exactly and returns the first match's value.
            return _User?.Claims?.FirstOrDefault((claim) => claim.Type == name)?.Value;
        }

        /// <summary>
        /// Checks the names in list order and reports the first one absent. For example, a token
        /// lacking only tid yields "expected type tid in token but it was not present".
        /// </summary>
        private static string MissingClaimErrorMessage(ClaimsPrincipal claimsPrincipal)
        {
            var requiredClaimTypes = new List<string>();
            requiredClaimTypes.Add("tid");
            requiredClaimTypes.Add("aud");
            requiredClaimTypes.Add("iss");
            requiredClaimTypes.Add("aud");
            requiredClaimTypes.Add("name");
            foreach (var requiredClaimType in requiredClaimTypes)
            {
                if (claimsPrincipal.FindFirst(requiredClaimType) == null)
                {
                    return string.Format("expected type {0} in token but it was not present", requiredClaimType);
                }
            }

            return null;
        }

        /// <summary>
        ///     Validate the a key with the security token handler
        /// </summary>
        /// <remarks>
        ///     If the signature is not valid the method `ValidateToken` will throw
        /// </remarks>
        /// <param name="jwt">jwt token to validate</param>
        /// <param name="securityTokenHandler">JwtSecurityTokenHandler object used to call `ValidateToken`</param>
        /// <param name="tokenValidationParameters">TokenValidationParameters used to call <c>`ValidateToken</c></param>
        /// <param name="keySet">jwt key set to validate the jwt with</param>
        /// <returns>Claims principal returned by `ValidateToken`</returns>
        private static ClaimsPrincipal ValidateToken(string jwt, JwtSecurityTokenHandler securityTokenHandler,
            TokenValidationParameters tokenValidationParameters, JsonWebKeySet keySet)
        {
            // RequireSignedTokens defaults to true, so with the parameters built in
            // TryCreateFromIdToken this branch runs.
            if (tokenValidationParameters.RequireSignedTokens)
            {
                List<SecurityKey> keys = new List<SecurityKey>();
                foreach (var key in keySet.Keys)
                {
                    // Only keys with both an exponent and a modulus are used, and of those only
                    // ones marked for signing or with no use given.
                    if (!(string.IsNullOrWhiteSpace(key.E) || string.IsNullOrWhiteSpace(key.N)))
                    {
                        if (!(key.Use == "sig" || key.Use == null))
                        {
                            continue;
                        }

                        // Both values are base64url big-endian integers, which is the byte order
                        // RSAParameters expects.
                        var exponent = Base64Url.Decode(key.E);
                        var modulus = Base64Url.Decode(key.N);

                        var rsaParameters = new RSAParameters
                        {
                            Exponent = exponent,
                            Modulus = modulus
                        };

                        var rsaSecurityKey = new RsaSecurityKey(rsaParameters);
                        // Copying kid lets the handler pick the key named in the token header.
                        rsaSecurityKey.KeyId = key.Kid;
                        keys.Add(rsaSecurityKey);
                    }
                }

                // Replaces any signing keys already set. If no usable key was found, signature
                // validation fails and throws.
                tokenValidationParameters.IssuerSigningKeys = keys;
            }

            return securityTokenHandler.ValidateToken(jwt, tokenValidationParameters, out _);
        }
    }
}
