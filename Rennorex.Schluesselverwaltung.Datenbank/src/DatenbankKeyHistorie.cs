/*
 * Static access layer for history records stored through MongoKeyHistorieReadable. It uses the
 * same error pattern as the other database wrappers: clear the static LastError, create a Mongo
 * accessor, subscribe Daten_ErrorFired, then make the call. Besides search, read, list and write,
 * it generates barcodes for new history records that are not yet in use. It also turns the listed
 * or searched records into KeyHistorieReportEntry collections for reports. Read failures give
 * null, while writes report success through LastError.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyHistorie
    {
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        #region Events

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        #region Historie Methoden

        public static KeyHistorieReadableCollection AlleHistorienMit(string suche)
        {
            // Only null is rejected; an empty search string is passed on to the search.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Der Suchbegriff ist leer.");
                return null;
            }

			RemoveLastError();
            var m = new MongoKeyHistorieReadable();
            m.ErrorFired += Daten_ErrorFired;

            return m.AlleHistorienMit(suche);
        }

        public static KeyHistorieReadable LeseHistorie(string historie)
        {
            if (string.IsNullOrEmpty(historie))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Historie ist null.");
                return null;
            }

			RemoveLastError();
            var m = new MongoKeyHistorieReadable();
            m.ErrorFired += Daten_ErrorFired;
            var k = m.LeseKeyHistorie(historie);

            if (k == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die Historie konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    historie);
                return null;
            }

            // A record that is found but fails Validiere is handled like a missing one: it is
            // logged and returned as null.
            var valRes = k.Validiere();

            if (!valRes.IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Historie ist ungültig.");
                return null;
            }

            return k;
        }

        public static KeyHistorieReadableCollection ListeAllerHistorien()
        {
			RemoveLastError();
            var m = new MongoKeyHistorieReadable();
            m.ErrorFired += Daten_ErrorFired;

            return m.AlleKeyHistorien();
        }

        public static string CreateUniqueBarcodeForHistorie()
        {
            string newBarcode;
            KeyHistorieReadableCollection keysWithBarcode;
            // Repeats until the generated code matches no existing record, with no retry limit. A
            // null result from CheckForBarcode also ends the loop, and that code is returned.
            // LastError is not cleared first, so it can still hold an earlier call's error.
            do
            {
                newBarcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Historie);
                var m = new MongoKeyHistorieReadable();
                m.ErrorFired += Daten_ErrorFired;
                keysWithBarcode = m.CheckForBarcode(newBarcode);
            } while (keysWithBarcode?.Any() == true);

            return newBarcode;
        }

        public static bool SchreibeHistorie(KeyHistorieReadable historie, bool create)
        {
            if (historie == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Historie ist null.");
                return false;
            }

            RemoveLastError();
            var m = new MongoKeyHistorieReadable();
            m.ErrorFired += Daten_ErrorFired;
            m.SchreibeKeyHistorie(historie, create);

            // Success is judged from LastError after the write, the same way as in the other
            // wrappers.
            return LastError.FehlerCode == 0;
        }

        public static ObservableCollection<KeyHistorieReportEntry> CreateHistoryData()
        {
            var reportEntriesCollection = new ObservableCollection<KeyHistorieReportEntry>();

            // Each record becomes one report entry, in list order. The result of
            // ListeAllerHistorien is enumerated without a null check, so a null collection would
            // throw NullReferenceException here.
            foreach (var currItem in ListeAllerHistorien())
            {
                reportEntriesCollection.Add(new KeyHistorieReportEntry(currItem));
            }

            return reportEntriesCollection;
        }

        public static ObservableCollection<KeyHistorieReportEntry> CreateHistorieDataEntity(string entity)
        {
            var keyHistorieReportEntry = new ObservableCollection<KeyHistorieReportEntry>();

            // AlleHistorienMit returns null for a null search term, so calling
            // CreateHistorieDataEntity(null) logs the error and then throws NullReferenceException
            // in this foreach.
            foreach (var currItem in AlleHistorienMit(entity))
            {
                keyHistorieReportEntry.Add(new KeyHistorieReportEntry(currItem));
            }

            return keyHistorieReportEntry;
        }

        #endregion
    }
}
