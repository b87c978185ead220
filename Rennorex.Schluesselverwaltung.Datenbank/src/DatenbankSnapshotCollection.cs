using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für Snapshot
    /// </summary>
    public class DatenbankSnapshotCollection
    {
        /// <summary>
        /// Fehlerobjekt
        /// </summary>
        public KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Fehlercode
        /// </summary>
        public int Fehlercode { get; set; }

        /// <summary>
        /// Übernimmt den gemeldeten Fehler als LastError und Fehlercode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Fehlercode mirrors the code of the last reported error; RemoveLastError does not
            // reset it, so it keeps an old code until a new error arrives.
            LastError = e;
            Fehlercode = e.FehlerCode;
        }

        /// <summary>
        /// Setzt den LastError auf 0
        /// </summary>
        private void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Erstellt eine Snapshot mit entsprechendem Dateinamen
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool DoCollectionSnapshot(string fileName)
        {
            Collection2Json coll2json = new Collection2Json();
            coll2json.ErrorFired += Daten_ErrorFired;
            RemoveLastError();
            // The handler is attached before the call so errors raised during zip creation are
            // captured; the fixed text is stored as the snapshot description.
            return coll2json.CreateZipFileCompleteAsync(fileName, "Automatisiert über Testing erstellt");
        }

        /// <summary>
        /// Lädt eine Snapshotdatei in die Datenbank
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool RestoreCollectionSnapshot(string fileName)
        {
            Collection2Json coll2json = new Collection2Json();
            coll2json.ErrorFired += Daten_ErrorFired;
            RemoveLastError();
            // The second argument is passed as false for every restore made through this class.
            return coll2json.LoadZipFileComplete(fileName, false);
        }
    }
}
