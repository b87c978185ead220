/*
 * Eleven names, prefixed "schluessel", that ImportFromCsv passes to GetRecord, one per
 * KeySchluessel property it fills.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Konstante Werte für die Spaltennamen
    /// </summary>
    public static class KeySchluesselCsvFelder
    {
        public const string Feld1 = "schluesselart";
        /// <summary>
        /// ImportFromCsv treats this column as true when it is empty or equals "true" in any
        /// casing.
        /// </summary>
        public const string Feld2 = "schluesselausleihbar";
        public const string Feld3 = "schluesselbemerkung";
        public const string Feld4 = "schluesselbestand";
        public const string Feld5 = "schluesselbezeichnung";
        public const string Feld6 = "schluesselpraegung";
        public const string Feld7 = "schluesselleihfrist";
        public const string Feld8 = "schluesselsuffix";
        public const string Feld9 = "schluesselsyncid";
        public const string Feld10 = "schluesseltyp";
        public const string Feld11 = "schluesselnummer";
    }
}
