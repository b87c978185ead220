#region using

using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

#endregion

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Zugriff auf die Datenbank für die Objektart KeyProfileData.
    /// </summary>
    public class DatenbankKeyProfileData
    {
        #region Attributes

        /// <summary>
        /// Die Fehlernachricht des letzten Fehlers.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        #endregion

        #region sonstige Methoden


        /// <summary>
        /// Es wird ein Ereignis geworfen, dass es einen Fehler gegeben hat.
        /// </summary>
        /// <param name="sender">Der Auslöser des Fehlers.</param>
        /// <param name="e">Die Fehlernachricht</param>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Stores the storage layer's own error object; a later RemoveLastError clears that
            // same instance in place.
            LastError = e;
        }

        /// <summary>
        /// Der letzte Fehler wird zurückgesetzt.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        /// <summary>
        /// Entfernt alle Profil-Daten
        /// </summary>
        public static void RemoveAll()
        {
            // Deletes every profile document without any precondition.
            RemoveLastError();
            MongoKeyProfileData dc = new MongoKeyProfileData();
            dc.ErrorFired += Daten_ErrorFired;

            dc.RemoveAll();
        }

        /// <summary>
        /// Das Profil mit dem angegebenen Barcode.
        /// </summary>
        /// <param name="barcode">der barcode des Suchprofiles.</param>
        public static KeyProfileData LeseProfil(string barcode)
        {
            // Null and empty barcodes are both rejected before any database access.
            if (string.IsNullOrEmpty(barcode))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyProfileData mkp = new MongoKeyProfileData();
            mkp.ErrorFired += Daten_ErrorFired;

            var result = mkp.LeseProfil(barcode);

            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Barcode konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), barcode);
                return null;
            }

            return result;
        }


        /// <summary>
        /// Entfernt das Profil, ohne Kontrolle.
        /// </summary>
        /// <param name="barcode">der barcode des Suchprofiles.</param>
        public static bool LoescheProfil(string barcode)
        {
            // Only null is rejected here; an empty barcode is passed to the delete call unchanged.
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                return false;
            }

            RemoveLastError();

            MongoKeyProfileData mkp = new MongoKeyProfileData();
            mkp.ErrorFired += Daten_ErrorFired;

            mkp.LoescheKeyProfile(barcode);

            // True is returned whether or not a profile with this barcode existed; a storage error
            // gives false, with the error in LastError.
            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Ergänzt das Profil oder fügt einen neuen Datensatz.
        /// </summary>
        /// <param name="barcode">das Suchprofil.</param>
        /// <param name="create"> false um die Tabelle um den Datensatz zu erweitern, true um die Tabelle neu anzulegen.</param>
        public static bool SchreibeProfil(KeyProfileData barcode, bool create)
        {
            // No validation runs on the profile, unlike SchreibePerson; only null is refused.
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das angegebene Profil ist nicht vorhanden oder leer.");
                return false;
            }

            RemoveLastError();

            MongoKeyProfileData mks = new MongoKeyProfileData();
            mks.ErrorFired += Daten_ErrorFired;

            mks.SchreibeKeyProfileData(barcode, create);

            return LastError.FehlerCode == 0;
        }
    }
}
