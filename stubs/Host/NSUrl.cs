// Stand-in for macOS Foundation's NSUrl: only what CookiesManager and the stand-in browser use.
using System;

namespace Foundation
{
    public class NSUrl
    {
        public NSUrl(string urlString)
        {
            AbsoluteString = new Uri(urlString).AbsoluteUri;
        }

        public string AbsoluteString { get; }
    }
}
