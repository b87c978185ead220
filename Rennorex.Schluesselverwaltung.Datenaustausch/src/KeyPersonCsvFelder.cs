/*
 * Fourteen lowercase names, prefixed "person", cover department, salutation, contact details,
 * personnel number, sync id, two name lines and a postal address.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Konstante Werte für die Spaltennamen
    /// </summary>
    public static class KeyPersonCsvFelder
    {
        public const string Feld1 = "personabteilung";
        public const string Feld2 = "personanrede";
        public const string Feld3 = "personemail";
        public const string Feld4 = "personhandy";
        public const string Feld5 = "personpersonalnummer";
        public const string Feld6 = "persontelefon";
        public const string Feld7 = "personsyncid";
        /// <summary>
        /// Numbering doesn't follow a name-then-address order: the name lines are Feld8 and Feld9,
        /// and the address runs Feld10 to Feld14.
        /// </summary>
        public const string Feld8 = "personname1";
        public const string Feld9 = "personname2";
        public const string Feld10 = "personadresse1";
        public const string Feld11 = "personadresse2";
        public const string Feld12 = "personplz";
        public const string Feld13 = "personort";
        public const string Feld14 = "personland";
    }
   
}
