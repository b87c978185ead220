using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Datenstruktur für die Serverkenndaten
    /// </summary>
    public static class BaseSingle
    {
        /// <summary>
        /// Schnittstelle zur Datenbank
        /// </summary>
        private static MongoBase database;

        /// <summary>
        /// Speicher für die Icons der Dateien
        /// </summary>
        private static KeyImageListCollection fileIcons;

        /// <summary>
        /// Der aktuell angemeldete Nutzer
        /// </summary>
        private static KeyUserContext myCurrentUser;

        /// <summary>
        /// IV für die Barcodegenerierung
        /// </summary>
        private static byte[] myBarcodeIV;

        /// <summary>
        /// Key für die Barcodegenerierung
        /// </summary>
        private static byte[] myBarcodeKey;

        /// <summary>
        /// Matrixkonfiguration
        /// </summary>
        private static KundenMatrix myMatrix;

        /// <summary>
        /// Lesen des angemeldeten Benutzers
        /// </summary>
        public static KeyUserContext GetCurrentUser => myCurrentUser;

        /// <summary>
        /// Rückgabe der Liste mit den Bildchen für die Dateitypen
        /// </summary>
        /// <returns>Menge der Bilder</returns>
        public static KeyImageListCollection GetFileIcons()
        {
            // Returns whatever was last set; null until SetFileIcons has been called.
            return fileIcons;
        }

        /// <summary>
        /// lesen des Datenbankzugriffs
        /// </summary>
        /// <returns>Zugriffhandler für die Datenbank</returns>
        public static MongoBase GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// Lesen der Detailinfos zum Programm
        /// </summary>
        /// <returns>Koplexstruktur der Detailinfos zum Programm</returns>
        public static ProgramDetails GetDetails()
        {
            // Throws NullReferenceException if called before SetDatabase, which Zugang.Verbinden
            // performs.
            return database.Details;
        }

        /// <summary>
        /// Lesen des IV zur Barcodegenerierung
        /// </summary>
        /// <returns>byte-Feld des IV für die Barcodegenerierung</returns>
        public static byte[] GetBarCodeIV()
        {
            // The stored array is returned as the same reference, so a caller that changes it
            // changes the shared barcode IV.
            return myBarcodeIV;
        }

        /// <summary>
        /// Lesen des Key für die Barcodegenerierung
        /// </summary>
        /// <returns>byte-Feld des Key für die Barcodegenerierung</returns>
        public static byte[] GetBarCodeKey()
        {
            return myBarcodeKey;
        }

        /// <summary>
        /// Lesen der Matrixkonfiguration
        /// </summary>
        /// <returns>Die für den Kunden maßgebliche Kennzeichen/Generationsvorschrift</returns>
        public static KundenMatrix GetMatrix()
        {
            return myMatrix;
        }

        /// <summary>
        /// Eintragen des aktuellen Users
        /// </summary>
        /// <param name="cont">Datenstruktur zum aktuell angemeldeten Benutzer</param>
        public static void SetCurrentUser(KeyUserContext cont)
        {
            // Process-wide state: every later reader sees the last user set here; there is no
            // locking between threads.
            myCurrentUser = cont;
        }

        /// <summary>
        /// Eintragen der Datei im Dateicontainer der Programmicons
        /// </summary>
        /// <param name="icons">Menge der Dateiicons</param>
        public static void SetFileIcons(KeyImageListCollection icons)
        {
            fileIcons = icons;
        }

        /// <summary>
        /// eintragen des Datenbankhandlers
        /// </summary>
        /// <param name="mongobase">Schnittstelle zur Datenbank</param>
        public static void SetDatabase(MongoBase mongobase)
        {
            database = mongobase;
        }

        /// <summary>
        /// Setzen der Matrixkonfiguration
        /// </summary>
        /// <param name="matrix">die auszulesende Konfigurationsdatei</param>
        public static void SetMatrix(KundenMatrix matrix)  //Auslesen der MAtrixinformation
        {
            myMatrix = matrix;
        }

        /// <summary>
        /// Setzen des IV der Barcodegenerierung
        /// </summary>
        /// <param name="iv">byte[]-Strom</param>
        public static void SetBarCodeIV(byte[] iv)
        {
            // The array is kept by reference and not checked for length or null.
            myBarcodeIV = iv;
        }

        /// <summary>
        /// Setzen des Key der Barcodegenerierung
        /// </summary>
        /// <param name="key">byte[]-Strom</param>
        public static void SetBarCodeKey(byte[] key)
        {
            myBarcodeKey = key;
        }
    }
}
