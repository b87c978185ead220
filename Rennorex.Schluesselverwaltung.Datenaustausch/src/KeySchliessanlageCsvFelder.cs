/*
 * Holds five CSV column names for Schliessanlage data: designation, system number, remark, sync id
 * and customer number, all prefixed "schliessanlage".
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeySchliessanlageCsvFelder
    {
        public const string Feld1 = "schliessanlagebezeichnung";
        public const string Feld2 = "schliessanlageanlagennummer";
        public const string Feld3 = "schliessanlagebemerkung";
        public const string Feld4 = "schliessanlagesyncid";
        public const string Feld5 = "schliessanlagekundennummer";
    }
}
