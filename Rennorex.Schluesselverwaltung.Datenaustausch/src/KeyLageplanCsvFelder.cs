/*
 * Holds four CSV column names for Lageplan data, including one for the plan's file name.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyLageplanCsvFelder
    {
        public const string Feld1 = "lageplanbezeichnung";
        public const string Feld2 = "lageplandateiname";
        public const string Feld3 = "lageplanbemerkung";
        public const string Feld4 = "lageplansyncid";
    }
}
