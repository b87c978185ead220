/*
 * Holds three CSV column names for Schluesselgruppe data: designation, remark and sync id.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeySchluesselgruppeCsvFelder
    {
        public const string Feld1 = "schluesselgruppebezeichnung";
        public const string Feld2 = "schluesselgruppebemerkung";
        public const string Feld3 = "schluesselgruppesyncid";
    }
}
