/*
 * Static wrapper that passes reads, writes and deletes of external key data, looked up by barcode,
 * to MongoKeyExternalData. Each call clears the shared static LastError, creates a new
 * MongoKeyExternalData, subscribes Daten_ErrorFired so that any reported error lands in LastError,
 * and then runs the operation. The read methods report failure by logging and returning null.
 * Write and delete return true only when no error was handled during the call. LastError is a
 * single static value for all callers, so it describes the most recent call.
 */
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public class DatenbankKeyExternalData
    {
        /// <summary>
        /// It starts as code 0 with empty text, and code 0 means no error. Callers of RemoveAll and
        /// the read methods must inspect it after the call to learn of a failure.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the fields in place on whatever object LastError refers to. After an error, that
        /// is the instance passed in by the error event.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Returns nothing, so whether the removal failed can only be seen in LastError afterwards.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();
            var t = new MongoKeyExternalData();
            t.ErrorFired += Daten_ErrorFired;
            t.RemoveAll();
        }

        public static KeyExternalData LeseExternalData(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Der übergebene barcode ist null.");
                return null;
            }

            RemoveLastError();
            var t = new MongoKeyExternalData();
            t.ErrorFired += Daten_ErrorFired;
            var k = t.LeseKeyExternalData(barcode);

            // A null result from the lookup is logged twice, first the message and then the
            // barcode itself, and then returned as null.
            if (k == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Der Barcode konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    barcode);
                return null;
            }
		
            return k;
        }

	    /// <summary>
	    /// Same flow as LeseExternalData, but the string goes to the key-id lookup instead of the
	    /// barcode lookup.
	    /// </summary>
	    public static KeyExternalData LeseExternalDataFromKeyId(string barcode)
	    {
		    if (string.IsNullOrEmpty(barcode))
		    {
			    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
				    "Der übergebene barcode ist null.");
			    return null;
		    }

		    RemoveLastError();
		    var t = new MongoKeyExternalData();
		    t.ErrorFired += Daten_ErrorFired;
		    var k = t.LeseKeyExternalDataFromKeyId(barcode);

		    if (k == null)
		    {
			    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
				    "Der Barcode konnte nicht gefunden werden.");
			    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
				    barcode);
			    return null;
		    }

		    return k;
	    }

        public static bool LoescheExternalData(string barcode)
        {
            // Only null is rejected here; an empty string is passed on to the delete.
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Der übergebene barcode ist null.");
                return false;
            }

            RemoveLastError();
            var e = new MongoKeyExternalData();
            e.ErrorFired += Daten_ErrorFired;
            e.LoescheKeyExternalData(barcode);

            // False when the delete reported an error; LastError holds it.
            return LastError.FehlerCode == 0;
        }

        public static bool SchreibeExternalData(KeyExternalData barcode, bool create)
        {
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Das angegebene Profil ist nicht vorhanden oder leer.");
                return false;
            }

            RemoveLastError();
            var t = new MongoKeyExternalData();
            t.ErrorFired += Daten_ErrorFired;
            t.SchreibeKeyExternalData(barcode, create);

            // Counts as success only if no error event was handled while SchreibeKeyExternalData
            // ran. The create flag is passed through unchanged.
            return LastError.FehlerCode == 0;
        }
    }
}
