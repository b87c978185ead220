/*
 * Holds four CSV column names for Tuer data: designation, short designation, remark and sync id.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyTuerCsvFelder
    {
        public const string Feld1 = "tuerbezeichnung";
        public const string Feld2 = "tuerkurzbezeichnung";
        public const string Feld3 = "tuerbemerkung";
        public const string Feld4 = "tuersyncid";
    }
}
