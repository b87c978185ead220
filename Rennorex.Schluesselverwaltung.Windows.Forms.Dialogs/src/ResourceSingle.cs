/*
 * Holds a single LanguageSupport shared across this assembly; GetLanguageSupport returns null
 * until SetLanguageSupport runs, and each call replaces the instance.
 */
namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    internal static class ResourceSingle
    {
        private static LanguageSupport myLanguageSupport;

        internal static LanguageSupport GetLanguageSupport()
        {
            return ResourceSingle.myLanguageSupport;
        }

        internal static void SetLanguageSupport(LanguageSupport language)
        {
            myLanguageSupport = language;
        }
    }
}
