/*
 * Reads key returns, either all of them or those of one person, through a store object created
 * fresh for each call. Errors come back as a null collection with a log entry naming this class.
 * Whatever the store raises through its error event is kept in the shared LastError field, which
 * each call clears first.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeySchluesselRueckgabe
    {
        /// <summary>
        /// This field is separate from the loan class's error field, because each wrapper class
        /// declares its own static LastError.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Method remove the last error
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Method to get Schluesselrueckgaben from a person
        /// </summary>
        public static KeySchluesselRueckgabeCollection AlleSchluesselRueckgabenEinerPerson(KeyPerson person)
        {
            // The check runs before RemoveLastError, so a null person returns early without
            // touching LastError.
            if (person is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselRueckgabe daten = new MongoKeySchluesselRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;

            KeySchluesselRueckgabeCollection schl = daten.AlleSchluesselRueckgabenEinerPerson(person);
            // Null means the query failed. Both the message and the person's Id are logged to show
            // which lookup broke, and an empty collection counts as a valid result.
            if (schl is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person.Id);
                return null;
            }

            return schl;
        }

        /// <summary>
        /// Method to Get a List of Schluesselrueckgaben
        /// </summary>
        public static KeySchluesselRueckgabeCollection AlleSchluesselRueckgaben()
        {
            RemoveLastError();

            MongoKeySchluesselRueckgabe daten = new MongoKeySchluesselRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            KeySchluesselRueckgabeCollection col = daten.AlleSchluesselRueckgaben();
            // Same contract as the per-person variant: null after logging on failure, otherwise
            // the store's collection unchanged.
            if (col is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                return null;
            }

            return col;
        }

    }
}
