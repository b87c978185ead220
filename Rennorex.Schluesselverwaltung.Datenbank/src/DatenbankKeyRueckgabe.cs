/*
 * Static access layer for return records, built on the Mongo data classes. Each database method
 * creates a new data object and subscribes Daten_ErrorFired, so errors raised by that object end
 * up in the shared static LastError. Most methods clear LastError first, which lets a caller read
 * it after the call, and SchreibeRueckgabe uses it for its own result. Read and write methods
 * check their input, log problems through LogMain and report failure as null or false. The two
 * barcode helpers keep generating codes until one is not found in the loan store.
 */
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyRueckgabe
    {
        /// <summary>
        /// Shared by all methods and all callers of this static class; it holds the last error
        /// reported by any subscribed data object, or code 0 with empty text after a reset.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// liefert einen einmaligen Barcode für eine neue Schlüssel-Rückgabe
        /// </summary>
        public static string CreateUniqueBarcodeForSchluesselRueckgabe()
        {
            // Loops until a generated code is not in use: each pass makes a candidate and asks the
            // loan store for records with that barcode. Example: if the first candidate is found,
            // a second one is generated and checked. A null or empty result ends the loop, and
            // there is no limit on the number of passes.
            string returnValue;
            KeyEntleiheCollection checkValue;
            do
            {
                returnValue = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.SchluesselRueckgabe);
                // A new data object is created and subscribed on every pass, so errors from any
                // pass can reach LastError.
                MongoKeyEntleihe daten = new MongoKeyEntleihe();
                daten.ErrorFired += Daten_ErrorFired;
                checkValue = daten.CheckForBarcode(returnValue);
            } while (checkValue != null && checkValue.Any());

            return returnValue;
        }

        /// <summary>
        /// liefert einen einmaligen Barcode für eine neue Zylinder-Rückgabe
        /// </summary>
        public static string CreateUniqueBarcodeForZylinderRueckgabe()
        {
            // Same loop as the key version; only the barcode mode passed to the generator differs.
            string returnValue;
            KeyEntleiheCollection checkValue;
            do
            {
                returnValue = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.ZylinderRueckgabe);
                MongoKeyEntleihe daten = new MongoKeyEntleihe();
                daten.ErrorFired += Daten_ErrorFired;
                checkValue = daten.CheckForBarcode(returnValue);
            } while (checkValue != null && checkValue.Any());

            return returnValue;
        }

        #region Fehlerroutinen

        /// <summary>
        /// Replaces LastError with the event's own object rather than copying its fields.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the fields in place on whatever object LastError currently points to, which may
        /// be one supplied by an earlier error event.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        #region Datenbankfunktionen

        /// <summary>
        /// löscht alle Einträge aus der Datenbank
        /// </summary>
        public static void RemoveAll()
        {
            // Cleared before the delete so that any error left in LastError afterwards comes from
            // this call.
            RemoveLastError();
            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;
            daten.RemoveAll();
        }

        /// <summary>
        /// Liest eine Schlüssel-Rückganbe
        /// </summary>
        public static KeyRueckgabe LeseRueckgabe(string rueckgabe)
        {
            // Both null and empty strings are rejected here, while LoescheRueckgabe rejects only
            // null.
            if (string.IsNullOrEmpty(rueckgabe))
            {
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Rückgabe ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            KeyRueckgabe returnValue = daten.LeseKeyRueckgabe(rueckgabe);
            if (returnValue == null)
            {
                // Writes the message and then the requested value as a separate log entry.
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Rückgabe konnte nicht gefunden werden.");
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), rueckgabe);
                return null;
            }

            // A record found in the store must also pass validation; an invalid one is logged and
            // returned as null, just like a missing one.
            if (!returnValue.Validiere().IsValid)
            {
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Rückgabe ist ungültig.");
                return null;
            }

            return returnValue;
        }

        /// <summary>
        /// liefert eine Liste aller Rückgabe-Sätze zurück
        /// </summary>
        public static KeyRueckgabeCollection ListeAllerRueckgaben()
        {
            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleKeyRueckgaben();
        }

        /// <summary>
        /// liefert eine Liste aller Schlüssel-Rückgabe-Sätze zurück
        /// </summary>
        public static KeyRueckgabeCollection ListeAllerSchluesselRueckgaben()
        {
            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleSchluesselRueckgaben();
        }

        /// <summary>
        /// liefert eine Liste aller Zylinder-Rückgabe-Sätze zurück
        /// </summary>
        public static KeyRueckgabeCollection ListeAllerZylinderRueckgaben()
        {
            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleZylinderRueckgaben();
        }

        /// <summary>
        /// löscht eine Schlüssel-Rückgabe und die Zuordnung
        /// </summary>
        public static bool LoescheRueckgabe(string rueckgabe)
        {
            if (rueckgabe == null)
            {
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Rückgabe ist null.");
                return false;
            }

            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            daten.LoescheKeyRueckgabe(rueckgabe);

            // The result depends only on removing the assignment; the outcome of
            // LoescheKeyRueckgabe is not checked here, though its errors still reach LastError.
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(rueckgabe))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// liefert die Anzahl der Rückgabeeinträge
        /// </summary>
        public static long CountAllRueckgabe()
        {
            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.CountAllKeyRueckgabe();
        }

        /// <summary>
        /// fügt eine Schlüssel-Rückgabe in die Datenbank ein oder updatet eine Vorhandene
        /// </summary>
        public static bool SchreibeRueckgabe(KeyRueckgabe rueckgabe, bool create)
        {
            // Null and invalid records are rejected before LastError is reset, so in these two
            // cases LastError keeps its earlier value.
            if (rueckgabe == null)
            {
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Rückgabe ist null.");
                return false;
            }

            // ungültige Rückgabe
            if (!rueckgabe.Validiere().IsValid)
            {
                LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Rückgabe ist ungültig.");
                return false;
            }

            RemoveLastError();

            MongoKeyRueckgabe daten = new MongoKeyRueckgabe();
            daten.ErrorFired += Daten_ErrorFired;

            // The create flag tells the data layer whether to insert or to update. The method then
            // returns false if the write raised an error; LastError holds the details.
            daten.SchreibeKeyRueckgabe(rueckgabe, create);

            // LastError was reset before the write, so an older error cannot make this call return
            // false.
            if (LastError.FehlerCode != 0)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
