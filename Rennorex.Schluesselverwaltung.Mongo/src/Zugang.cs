using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Datenbankinformationen
    /// </summary>
    public class Zugang
    {
        /// <summary>
        /// Anzahl der Rückgaben
        /// </summary>
        private long myAnzahlSaetze;

        /// <summary>
        /// Datenbankzugriff
        /// </summary>
        private MongoBase myMongoBase;

        /// <summary>
        /// Konfigurationsdatei für die Verbindung
        /// </summary>
        private string configfile;

        /// <summary>
        /// Zertifkatsdatei
        /// </summary>
        private string certfile;

        /// <summary>
        /// konstruktor; erfasst die Aufrufparameter
        /// </summary>
        /// <param name="anzahl">Anzahl der Datensätze für den Historienzugriff</param>
        /// <param name="connpath">Pfad zur Verbindungsdatei</param>
        /// <param name="certpath">Pfad für Zertifikat des Clients</param>
        /// <param name="canChangeIp">Prüfung auf Einhaltung der erlaubten IP-Adresse(n)</param>
        public Zugang(long anzahl, string connpath, string certpath, bool canChangeIp)
        {
            // canChangeIp is accepted but not stored or used.
            myAnzahlSaetze = anzahl;
            certfile = certpath;
            configfile = connpath;
        }

        /// <summary>
        /// Verbinden mit der mongo-Datenbank
        /// </summary>
        public void Verbinden()
        {
            // The record count is given both as a property and as an argument to OpenDatabase.
            myMongoBase = new MongoBase() { NumberOfDataSets = myAnzahlSaetze };  //Benutzerdaten ablegen für die Programmbenutzung
            myMongoBase.OpenDatabase(myAnzahlSaetze, configfile, certfile);
            // Registered only after OpenDatabase returns, so if opening throws, BaseSingle keeps
            // its earlier database.
            BaseSingle.SetDatabase(myMongoBase);  //Datenbankbenutzer ablegen
            // A fresh default matrix replaces any earlier one on every connect.
            BaseSingle.SetMatrix(new KundenMatrix());  //Matrixkonfiguration ablegen
        }

        /// <summary>
        /// Lesen der Details zum Programm
        /// </summary>
        /// <returns>Datenstruktur der Programmdetails</returns>
        public static ProgramDetails Details => BaseSingle.GetDetails();
    }
}
