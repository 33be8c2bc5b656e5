// Stand-in for macOS Foundation's shared cookie storage, which the Mac web view fills. It keeps the
// cookies in a CookieContainer that the stand-in browser uses for its requests.
using System;
using System.Linq;
using System.Net;

namespace Foundation
{
    public class NSHttpCookieStorage
    {
        public static NSHttpCookieStorage SharedStorage { get; } = new NSHttpCookieStorage();

        public CookieContainer Container { get; } = new CookieContainer();

        public NSHttpCookie[] CookiesForUrl(NSUrl url)
        {
            return Container.GetCookies(new Uri(url.AbsoluteString)).Select(cookie => new NSHttpCookie(cookie)).ToArray();
        }
    }
}
