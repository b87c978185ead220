/*
 * Holds ten CSV column names for Zylinder data, prefixed "zylinder": lendability, remark, special
 * features, stock, designation, colouring, two lengths, sync id and type, in Feld1 to Feld10
 * order.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public static class KeyZylinderCsvFelder
    {
        public const string Feld1 = "zylinderausleihbar";
        public const string Feld2 = "zylinderbemerkung";
        public const string Feld3 = "zylinderbesonderheiten";
        public const string Feld4 = "zylinderbestand";
        public const string Feld5 = "zylinderbezeichnung";
        public const string Feld6 = "zylinderfaerbung";
        public const string Feld7 = "zylinderlaenge1";
        public const string Feld8 = "zylinderlaenge2";
        public const string Feld9 = "zylindersyncid";
        public const string Feld10 = "zylindertyp";
    }

}
