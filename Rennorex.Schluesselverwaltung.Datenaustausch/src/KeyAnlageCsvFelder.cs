/*
 * Holds four CSV column names for Anlage data, each prefixed with "anlage".
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyAnlageCsvFelder
    {
        public const string Feld1 = "anlagebezeichnung";
        public const string Feld2 = "anlagekurzbezeichnung";
        public const string Feld3 = "anlagebemerkung";
        public const string Feld4 = "anlagesyncid";
    }
}
