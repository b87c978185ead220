/*
 * The Schluesselkasten export writes these three names as its header row, in Bezeichnung,
 * Bemerkung, SyncId order.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeySchluesselkastenCsvFelder
    {
        public const string Feld1 = "schluesselkastenbezeichnung";
        public const string Feld2 = "schluesselkastenbemerkung";
        public const string Feld3 = "schluesselkastensyncid";
    }
}
