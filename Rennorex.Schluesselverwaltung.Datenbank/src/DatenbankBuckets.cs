/*
 * Wraps the MongoBuckets GridFS handler for the document bucket behind static calls, and keeps the
 * handler's last reported error in one shared static field. Each call clears that field, creates a
 * fresh MongoBuckets, subscribes Daten_ErrorFired to its ErrorFired event and then delegates to
 * it. After a call, LastError therefore reflects any error raised during that call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using MongoDB.Bson;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static class DatenbankBuckets
    {
        /// <summary>
        /// Shared by all callers. It starts as code 0 with empty text, is replaced by the event
        /// argument when an error is reported, and is zeroed again by RemoveLastError.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Keeps the handler's argument object itself, so a later RemoveLastError clears the
            // fields of that same object.
            LastError = e;
        }

        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        public static void RemoveDocumentBucket()
        {
            RemoveLastError();
            var buckethandling = new MongoBuckets();
            buckethandling.ErrorFired += Daten_ErrorFired;
            buckethandling.RemoveDocumentBucket();
        }

        /// <summary>
        /// Nimmt ein Dokument entgegen und lädt dieses in den Bucket "Documents" der GridFS
        /// "Database". Damit konnen auch Dateien je Barcode gespeichert
        /// werden.
        /// </summary>
        /// <param name="filename">kompletter Dateiname</param>
        /// <param name="docid">Dokumentennummer</param>
        /// <returns>Die ObjectId der Datei in GridFS oder NULL</returns>
        public static string UploadDocument(string filename, string docid)
        {
            // An empty name is only logged. LastError is not cleared on this path, so it still
            // holds the previous call's error.
            if (string.IsNullOrEmpty(filename))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Dateiname ist nicht vorhanden oder leer.");
                return null;
            }
            RemoveLastError();

            var buckethandling = new MongoBuckets();
            buckethandling.ErrorFired += Daten_ErrorFired;

            // Time and date are stored as separate strings in the current culture's short formats.
            // Creator and mandant come from the currently logged-in user.
            var meta = new BsonDocument
                           {
                               { "Creator", BaseSingle.GetCurrentUser.CurrentUser.UserId },
                               { "mandant", BaseSingle.GetCurrentUser.CurrentUser.MandantId },
                               { "timecreated", DateTime.Now.ToShortTimeString() },
                               { "datecreated", DateTime.Now.ToShortDateString() },
                               { "documentid", docid }
                           };
            var oid = buckethandling.DocumentUpload(filename, meta);
            // A null object id from the upload is logged together with the file name and passed on
            // to the caller as null.
            if (oid == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Barcode konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), filename);
                return null;
            }

            return oid;
        }
    }
}
