/*
 * Reads cylinder returns from the Mongo layer, either all of them or only those of one person, and
 * returns the collection, or null on failure. Each public method clears the static LastError,
 * creates a new MongoKeyZylinderRueckgabe and subscribes Daten_ErrorFired, so errors raised during
 * the query replace LastError. A null result is logged under the declaring type's name before null
 * is returned. LastError is static, so every call in the process shares it.
 */
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für Zylinderrückgaben
    /// </summary>
    public static class DatenbankKeyZylinderRueckgabe
    {
        /// <summary>
        /// Fehlerobjekt
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Übernimmt den gemeldeten Fehler als LastError
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // The reference is replaced rather than copied, so a later RemoveLastError zeroes the
            // fields of this same event object.
            LastError = e;
        }

        /// <summary>
        /// Setzt den LastError auf 0
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Gibt alle Zylinderrückgaben einer Person zurück
        /// </summary>
        /// <param name="person"></param>
        /// <returns>KeyZylinderRueckgabeCollection, null wenn Fehler</returns>
        public static KeyZylinderRueckgabeCollection AlleZylinderRueckgabenEinerPerson(KeyPerson person)
        {
            // Wurden die Eingaben ordentlich gemacht?
            if (person == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Person ist null.");
                // This early return comes before RemoveLastError, so LastError still holds
                // whatever an earlier call left there.
                return null;
            }

            RemoveLastError();
            MongoKeyZylinderRueckgabe myZylinderRueckgabe = new MongoKeyZylinderRueckgabe();
            // The handler is subscribed before the query, so errors raised during the query reach
            // LastError.
            myZylinderRueckgabe.ErrorFired += Daten_ErrorFired;

            var result = myZylinderRueckgabe.AlleZylinderRueckgabenEinerPerson(person);
            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Abfrage ist ungültig.");
                // Logs the person's Id as a second entry, which ties the failed query to that
                // person.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person.Id);
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gibt alle Zylinderrückgaben zurück
        /// </summary>
        /// <returns>KeyZylinderRueckgabeCollection, null wenn Fehler</returns>
        public static KeyZylinderRueckgabeCollection AlleZylinderRueckgaben()
        {
            RemoveLastError();
            MongoKeyZylinderRueckgabe myZylinderRueckgabe = new MongoKeyZylinderRueckgabe();
            myZylinderRueckgabe.ErrorFired += Daten_ErrorFired;

            // When this returns null, only the generic message is logged, because there is no
            // person to name.
            var result = myZylinderRueckgabe.AlleZylinderRueckgaben();
            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Abfrage ist ungültig.");
                return null;
            }

            return result;
        }
    }
}
