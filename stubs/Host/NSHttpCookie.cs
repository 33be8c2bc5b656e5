// Stand-in for macOS Foundation's NSHttpCookie: a stored cookie's name and value.
using System.Net;

namespace Foundation
{
    public class NSHttpCookie
    {
        public NSHttpCookie(Cookie cookie)
        {
            Name = cookie.Name;
            Value = cookie.Value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
