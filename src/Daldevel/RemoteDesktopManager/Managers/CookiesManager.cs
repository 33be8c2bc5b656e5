using Foundation;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class CookiesManager
    {
        /// <summary>
        /// The cookies that the shared cookie storage holds for the address.
        /// </summary>
        public static NSHttpCookie[] GetCookies(NSUrl url)
        {
            return NSHttpCookieStorage.SharedStorage.CookiesForUrl(url);
        }
    }
}
