// Stand-in for the Mac's sign-in browser dialog, a web view (a renderer is not rebuilt). ShowDialog
// follows the address given to Open over HTTP, redirect by redirect, raising OnNavigating before each
// address and keeping the cookies it is sent in the shared cookie storage, as the web view does.
using System;
using System.Net.Http;
using System.Windows.Forms;
using Foundation;

namespace Daldevel.IdentityModel
{
    public class StandInBrowser : IBrowser, IAuthenticationDialog
    {
        private string _url;
        private bool _closed;

        public event EventHandler<Uri> OnNavigating;

        public void Open(string url)
        {
            _url = url;
            _closed = false;
        }

        public void Close()
        {
            _closed = true;
        }

        /// <summary>
        /// OK once Close is called; Cancel when a page answers without a redirect.
        /// </summary>
        public DialogResult ShowDialog()
        {
            var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = NSHttpCookieStorage.SharedStorage.Container };
            using (var client = new HttpClient(handler))
            {
                var uri = new Uri(_url);
                while (true)
                {
                    OnNavigating?.Invoke(this, uri);
                    if (_closed)
                    {
                        return DialogResult.OK;
                    }
                    var location = client.GetAsync(uri).Result.Headers.Location;
                    if (location == null)
                    {
                        return DialogResult.Cancel;
                    }
                    uri = new Uri(uri, location);
                }
            }
        }
    }
}
