/*
 * Links files in the GridFS entity-file bucket to entity records kept through MongoKeyEntityFile.
 * Uploading stores the file first and then writes a KeyEntityFile record holding its GridFS id.
 * Deletion and download go through these records to reach the stored files. Errors from both
 * handlers land in the static LastError.
 */
using System.IO;

using MongoDB.Bson;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankEntityFileManagement
    {
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        public static KeyEntityFileCollection ListAlleEntityFiles()
        {
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += Daten_ErrorFired;
            return mongohandler.AlleKeyEntityFile();
        }

        public static KeyEntityFileCollection ListEntityFilesEinerEntity(string entity)
        {
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += Daten_ErrorFired;
            // The handler is created and subscribed before this check, but a null entity returns
            // null without any query.
            if (null == entity)
            {
                return null;
            }

            return mongohandler.AlleKeyEntityFileEinerEntitaet(entity);
        }

        public static void LoescheEntityFilesEinerEntitaet(string entity)
        {
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += Daten_ErrorFired;
            var buckethandler = new MongoBuckets();
            buckethandler.ErrorFired += Daten_ErrorFired;
            if (null == entity)
            {
                return;
            }

            var entityfileliste = mongohandler.AlleKeyEntityFileEinerEntitaet(entity);
            // Each stored file is deleted by its GridFS id before its record is deleted by record
            // id.
            foreach (var item in entityfileliste)
            {
                buckethandler.DeleteFromEntityFile(item.FileIdFromFs);
                mongohandler.LoescheKeyEntityFile(item.Id);
            }
        }

        public static KeyEntityFile SchreibeEntityFileToFs(string dateiname, string entity)
        {
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += Daten_ErrorFired;
            var buckethandler = new MongoBuckets();
            buckethandler.ErrorFired += Daten_ErrorFired;
            // File.Exists returns false for a missing, empty or null name, so no upload is
            // attempted and null is returned.
            if (!File.Exists(dateiname))
            {
                return null;
            }

            // The upload carries empty metadata, and a null result means no record is written.
            var ff = buckethandler.EntityFileUpload(dateiname, new BsonDocument());
            if (null == ff)
            {
                return null;
            }

            // The record is built from the upload's result and the entity name, then written with
            // the flag set to true.
            var entityfile = new KeyEntityFile(ff, entity);
            mongohandler.SchreibeKeyEntityFile(entityfile, true);
            return entityfile;
        }

        public static bool DownloadFile(string zeiger, string path, bool temp)
        {
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += Daten_ErrorFired;
            var buckethandler = new MongoBuckets();
            buckethandler.ErrorFired += Daten_ErrorFired;
            // zeiger is the record id, not the GridFS id. The download uses the FileIdFromFs
            // stored in that record.
            var entityfile = mongohandler.LeseKeyEntityFile(zeiger);
            if (null == entityfile)
            {
                return false;
            }

            return buckethandler.EntityDownload(entityfile.FileIdFromFs, path);
        }
    }
}
