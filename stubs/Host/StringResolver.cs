// Stand-in for the host's hidden-string resolver. The real one decodes the program's hidden strings;
// this build decodes none, so each call returns the number it is given, as text.
namespace Daldevel.RemoteDesktopManager.LocalizedStrings
{
    public static class StringResolver
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
