/*
 * Holds four CSV column names for Liegenschaft data, all prefixed "liegenschaft" so they differ
 * from other entities' columns.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyLiegenschaftCsvFelder
    {
        public const string Feld1 = "liegenschaftbezeichnung";
        public const string Feld2 = "liegenschaftkurzbezeichnung";
        public const string Feld3 = "liegenschaftbemerkung";
        public const string Feld4 = "liegenschaftsyncid";

    }

}
