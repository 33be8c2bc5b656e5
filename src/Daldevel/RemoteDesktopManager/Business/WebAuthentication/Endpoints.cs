/*
 * Copies the key set, issuer, authorize endpoint and token endpoint out of an OpenID Connect
 * discovery response into read-only fields, so later calls can use them without holding the
 * response.
 */
using IdentityModel.Client;
using IdentityModel.Jwk;

namespace Daldevel.RemoteDesktopManager.Business.WebAuthentication
{
    public class Endpoints
    {
        private readonly string _authorizeEndpoint;
        private readonly string _issuer;
        private readonly JsonWebKeySet _keySet;
        private readonly string _tokenEndpoint;

        /// <summary>
        /// WebAuthentication builds this only after checking the discovery response for errors. A
        /// null response would throw here.
        /// </summary>
        public Endpoints(DiscoveryDocumentResponse discovery)
        {
            _keySet = discovery.KeySet;
            _issuer = discovery.Issuer;
            _authorizeEndpoint = discovery.AuthorizeEndpoint;
            _tokenEndpoint = discovery.TokenEndpoint;
        }

        public string AuthorizeEndpoint => _authorizeEndpoint;
        public string Issuer => _issuer;
        public JsonWebKeySet KeySet => _keySet;
        public string TokenEndpoint => _tokenEndpoint;
    }
}
