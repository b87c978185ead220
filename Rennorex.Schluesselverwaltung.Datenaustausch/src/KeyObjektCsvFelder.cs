/*
 * Holds five CSV column names for Objekt data: designation, short designation, remark, sync id and
 * objekttyp.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyObjektCsvFelder
    {
        public const string Feld1 = "objektbezeichnung";
        public const string Feld2 = "objektkurzbezeichnung";
        public const string Feld3 = "objektbemerkung";
        public const string Feld4 = "objektsyncid";
        public const string Feld5 = "objekttyp";
    }
}
