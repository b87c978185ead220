/*
 * Stores, finds, downloads and deletes files in three GridFS buckets of one MongoDB database: one
 * for site plans (lageplan), one for documents and one for entity files. The constructor creates
 * all three buckets. Each public method picks a bucket and passes it to a shared private helper,
 * so the same upload, lookup, listing and download code serves every bucket. Files are addressed
 * by the hex string of their ObjectId, and lookups turn GridFS file records into KeyFileInfo
 * items. The private file helpers catch every exception, report it through the ErrorFired event
 * with an error class and the message, and then return null or nothing instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// An instance can be used right after construction, because the constructor assigns all three
    /// bucket fields before any method can run.
    /// </summary>
    public class MongoBuckets
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Starts with an empty handler, so the catch blocks can raise the event directly even when
        /// nobody has subscribed. Errors raised by the private helpers carry a null sender.
        /// OnEventFired, FehlerAbfangen and the relay in ListEntityBucket pass this instance as the
        /// sender.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// The three bucket fields are assigned only in CreateBuckets, and the read-only properties
        /// below expose the same instances.
        /// </summary>
        private GridFSBucket myDocumentBucket;
        private GridFSBucket myEntityBucket;
        private GridFSBucket myLageplanBucket;

        public GridFSBucket MyDocumentBucket => myDocumentBucket;

        public GridFSBucket MyEntityBucket => myEntityBucket;
        public GridFSBucket MyLageplanBucket => myLageplanBucket;

        /// <summary>
        /// Calls BaseSingle.GetDatabase() once per bucket, so that database must be available when
        /// the object is built.
        /// </summary>
        public MongoBuckets()
        {
            CreateBuckets();
        }

        /// <summary>
        /// The id must be the hex string of the file's ObjectId. A malformed id, an id that is not
        /// in the bucket, or a server failure is reported through ErrorFired, not thrown.
        /// </summary>
        public void DeleteFromEntityFile(string id)
        {
            DeleteFile(id, myEntityBucket);
        }
        public void DeleteFromLageplan(string id)
        {
            DeleteFile(id, myLageplanBucket);

        }

        public bool DocumentDownload(string fileid, string path)
        {
            // When no file has this id, or any step fails, the helper returns null, and
            // File.Exists(null) is false, so the method returns false.
            string written = DownloadFile(fileid, myDocumentBucket, path);
            // True only if the download wrote a file. Its extension may differ from the one in
            // path.
            if (File.Exists(written))
            {
                return true;
            }
            return false;
        }

        public string DocumentUpload(string filename, BsonDocument meta)
        {
            return UploadToBucket(myDocumentBucket, filename, meta);
        }

        /// <summary>
        /// Returns the path that was actually written, with its extension taken from the stored
        /// file name, or null when nothing was written.
        /// </summary>
        public string DownloadFromDocuments(string id, string path)
        {
            return DownloadFile(id, MyDocumentBucket, path);
        }

        /// <summary>
        /// Writes to path exactly as given, without looking up the stored name, so the caller
        /// chooses the file name and extension.
        /// </summary>
        public void DownloadFromLageplan(KeyFileInfo info, string path)
        {
            DownloadFile(info, myLageplanBucket, path);
        }
        /// <summary>
        /// Same download as DownloadFromDocuments, with the extension adjusted the same way, but
        /// the written path is dropped.
        /// </summary>
        public void DownloadFromLageplan(string id, string path)
        {
            DownloadFile(id, myLageplanBucket, path);
        }
        /// <summary>
        /// Here path is a folder, and the file keeps its stored name inside it. For example, folder
        /// plans and stored name a.pdf give plans/a.pdf.
        /// </summary>
        public void DownloadFromLageplanNewPath(string id, string path)
        {
            DownloadFileNewPath(id, myLageplanBucket, path);
        }
        /// <summary>
        /// Download from entity Bucket
        /// </summary>
        public bool EntityDownload(string fileid, string path)
        {
            // As in DocumentDownload, a null result from the helper makes File.Exists false.
            string written = DownloadFile(fileid, myEntityBucket, path);
            // True only if the download wrote a file. Its extension may differ from the one in
            // path.
            if (File.Exists(written))
            {
                return true;
            }
            return false;
        }
        public string EntityFileUpload(string filename, BsonDocument meta)
        {
            return UploadToBucket(myEntityBucket,  filename, meta);
        }
        /// <summary>
        /// Matches on the bare file name. Stored names need not be unique, so every matching file
        /// is returned.
        /// </summary>
        public KeyFileInfoCollection FindFilebyNameLageplan(string filename)
        {
            GridFSBucket bucket = myLageplanBucket;
            return FindFileByNameBucket(bucket,filename);
        }

        /// <summary>
        /// The lookup is by ObjectId string. It returns at most one item, an empty collection when
        /// no file has that id, or null after a reported error.
        /// </summary>
        public KeyFileInfoCollection FindFileLageplan(string datei)
        {
            GridFSBucket bucket = myLageplanBucket;
            return FindFileBucket(bucket, datei);
        }
        /// <summary>
        /// Performs the same id lookup against the document bucket.
        /// </summary>
        public KeyFileInfoCollection FindFileReport(string datei)
        {
            GridFSBucket bucket = MyDocumentBucket;
            return FindFileBucket(bucket, datei);
        }
        /// <summary>
        /// The returned stream is positioned at 0 and belongs to the caller. The method returns
        /// null after a reported error.
        /// </summary>
        public MemoryStream LageplanFromStream(string id)
        {
            return GetFileFromStream(id, myLageplanBucket);
        }
        public MemoryStream LageplanFromStream(KeyFileInfo info)
        {
            return GetFileFromStream(info, myLageplanBucket);
        }

        /// <summary>
        /// Reads the whole local file into memory and stores it under its bare file name. Returns
        /// the new id as a hex string, or null on error.
        /// </summary>
        public string LageplanUpload(string filename, BsonDocument meta)
        {
            return UploadToBucket(myLageplanBucket, filename, meta);
        }

        /// <summary>
        /// The stream is read from its current position, so a stream that was just written must be
        /// rewound before it is passed in.
        /// </summary>
        public string LageplanUpload(string filename, MemoryStream ms, BsonDocument meta)
        {
            return UploadToBucket(myLageplanBucket, filename, ms, meta);
        }

        /// <summary>
        /// An empty filter lists every file in the bucket.
        /// </summary>
        public KeyFileInfoCollection ListDokumentBucket()
        {
            return ListBucketContent(myDocumentBucket, Builders<GridFSFileInfo>.Filter.Empty);
        }

        public KeyFileInfoCollection ListEntityBucket(string entity)
        {
            // Without an entity every file in the bucket is listed; with one, only the files that
            // the entity's records point to.
            if (string.IsNullOrEmpty(entity))
                return ListBucketContent(myEntityBucket, Builders<GridFSFileInfo>.Filter.Empty);
            // Errors from the entity-file lookup reach this instance's subscribers, with this
            // instance as the sender.
            var mongohandler = new MongoKeyEntityFile();
            mongohandler.ErrorFired += (sender, e) => ErrorFired(this, e);
            // A null result becomes an empty collection. The In filter then gets no ids and
            // matches no file, so the result is an empty list, not the whole bucket.
            var dateien = mongohandler.AlleKeyEntityFileEinerEntitaet(entity) ?? new KeyEntityFileCollection();
            // Each record's FileIdFromFs is parsed as an ObjectId and matched against the GridFS
            // _id of the files.
            return ListBucketContent(myEntityBucket, Builders<GridFSFileInfo>.Filter.In(f => f.Id, dateien.Select(d => new ObjectId(d.FileIdFromFs))));
        }

        public KeyFileInfoCollection ListLageplanBucket()
        {
            return ListBucketContent(myLageplanBucket, Builders<GridFSFileInfo>.Filter.Empty);
        }

        /// <summary>
        /// Lets other code raise ErrorFired on this instance, with this instance as the sender.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        /// <summary>
        /// Dropping a bucket removes its files and chunks collections, so every stored document is
        /// gone. Unlike the helpers, this method catches nothing, so exceptions reach the caller.
        /// </summary>
        public void RemoveDocumentBucket()
        {
            MyDocumentBucket.Drop();
        }

        public void RemoveEntityBucket()
        {
            MyEntityBucket.Drop();
        }
        #region Private Methoden zum Buckets anlegen
        /// <summary>
        /// Each bucket gets a 1 MiB default chunk size. Upload options that set their own chunk
        /// size, as both UploadToBucket overloads do, take precedence for the files they store.
        /// </summary>
        private void CreateBuckets()
        {
            myLageplanBucket = new GridFSBucket(
                BaseSingle.GetDatabase().MongoStore,
                new GridFSBucketOptions
                {
                    BucketName = "lageplan",
                    ChunkSizeBytes = 1048576 // 1MB
                });
            myDocumentBucket = new GridFSBucket(
                BaseSingle.GetDatabase().MongoStore,
                new GridFSBucketOptions
                {
                    BucketName = "dokumente",
                    ChunkSizeBytes = 1048576 // 1MB
                });

            myEntityBucket = new GridFSBucket(
                BaseSingle.GetDatabase().MongoStore,
                new GridFSBucketOptions
                {
                    BucketName = "entities",
                    ChunkSizeBytes = 1048576 // 1MB
                });

        }

        /// <summary>
        /// Delete removes the file record and its chunks. The catch blocks run from specific to
        /// general: driver write, write-concern, timeout and connection failures keep their own
        /// error class, and anything else, such as a malformed id or an unknown file, is reported
        /// as UnknownError.
        /// </summary>
        private void DeleteFile(string id, GridFSBucket bucket)
        {
            try
            {
                bucket.Delete(new ObjectId(id));
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

        }

   
        /// <summary>
        /// Downloads the whole file into a byte array and writes it to path, replacing any existing
        /// file. Nothing is returned, so failures show only through ErrorFired.
        /// </summary>
        private void DownloadFile(KeyFileInfo info, GridFSBucket bucket, string path)
        {
            byte[] file = null;
            try
            {
                GridFSDownloadOptions downloadOption = new GridFSDownloadOptions();
                file = bucket.DownloadAsBytes(new ObjectId(info.FileId), downloadOption);
                File.WriteAllBytes(path, file);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }
        /// <summary>
        /// Looks the id up first so the stored name can supply the extension, then downloads and
        /// writes the file. For example, path out/report.tmp and stored name plan.pdf give
        /// out/report.pdf.
        /// </summary>
        private string DownloadFile(string id, GridFSBucket bucket, string path)
        {
            byte[] file = null;
            try
            {
                GridFSDownloadOptions downloadOption = new GridFSDownloadOptions();
                KeyFileInfoCollection infos = FindFileBucket(bucket, id);
                // A null collection means the lookup failed and was already reported. The
                // exception thrown here is then reported a second time, as UnknownError, by the
                // last catch.
                if (infos == null)
                    throw new FileNotFoundException();
                // An empty collection means no file has this id. Nothing is written, and the
                // method falls through to return null without raising an error.
                if (infos.Any())
                {
                    KeyFileInfo info = infos.FirstOrDefault();
                    if (info != null)
                    {
                        string newPathandFile = Path.ChangeExtension(path, Path.GetExtension(info.Filename));
                        // Downloads by the id argument rather than info.FileId. Both name the same
                        // file, because the lookup matched on _id.
                        file = bucket.DownloadAsBytes(new ObjectId(id), downloadOption);
                        File.WriteAllBytes(newPathandFile, file);
                        return newPathandFile;
                    }
                    throw new Exception("No extension found on download.");
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Works like the helper above, except that path is a target folder and the stored file
        /// name is used whole.
        /// </summary>
        private string DownloadFileNewPath(string id, GridFSBucket bucket, string path)
        {
            byte[] file = null;
            try
            {
                GridFSDownloadOptions downloadOption = new GridFSDownloadOptions();
                KeyFileInfoCollection infos = FindFileBucket(bucket, id);
                if (infos == null)
                    throw new FileNotFoundException();
                if (infos.Any())
                {
                    KeyFileInfo info = infos.FirstOrDefault();
                    if (info != null)
                    {

                        string newPathandFile = Path.Combine(path, info.Filename); 
                        // The stored name comes from the database. A name with directory parts,
                        // such as ../x, or a rooted name, which Path.Combine returns unchanged,
                        // could resolve outside the folder. Such a target is rejected before any
                        // bytes are fetched, and the rejection is reported as UnknownError.
                        if (!IsInsideFolder(path, newPathandFile))
                            throw new UnauthorizedAccessException("Invalid file name on download.");
                        file = bucket.DownloadAsBytes(new ObjectId(id), downloadOption);
                        File.WriteAllBytes(newPathandFile, file);
                        return newPathandFile;
                    }
                    throw new Exception("No extension found on download.");
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Compares full paths, so relative parts and .. segments are resolved first. An empty
        /// folder means the current directory. The trailing separator keeps a sibling with the same
        /// prefix out: with folder data, the file data2/x.pdf does not start with data/ and is
        /// rejected. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string file)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Directory.GetCurrentDirectory() : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            string fileFull = Path.GetFullPath(file);
            return fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Relays an error with this instance as the sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }

        /// <summary>
        /// Filters on _id, which is unique, so the result has at most one item. Errors, including
        /// an id string that is not a valid ObjectId, are reported and return null, which callers
        /// must tell apart from an empty collection.
        /// </summary>
        private KeyFileInfoCollection FindFileBucket(GridFSBucket bucket, string fileId)
        {
            KeyFileInfoCollection result = new KeyFileInfoCollection();

            try
            {
                var key = new ObjectId(fileId);
                var filter = Builders<GridFSFileInfo>.Filter.Eq("_id", key);
                IList<GridFSFileInfo> cur = bucket.Find(filter).ToList();
                foreach (var file in cur)
                {
                    // FileTime joins the upload's short date and short time, formatted in the
                    // current culture.
                    KeyFileInfo item = new KeyFileInfo
                    {
                        Filename = file.Filename,
                        FileId = file.Id.ToString(),
                        FileTime = file.UploadDateTime.ToShortDateString() + " " + file.UploadDateTime.ToShortTimeString(),
                        Length = file.Length,
                        Metadata = file.Metadata
                    };
                    result.Add(item);
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
                return null;
            }

            return result;

        }

        /// <summary>
        /// Path.GetFileName drops any directories, so a full local path finds files stored by the
        /// path overload of UploadToBucket, which keeps only bare names. The name must match
        /// exactly.
        /// </summary>
        private KeyFileInfoCollection FindFileByNameBucket(GridFSBucket bucket, string filename)
        {
            KeyFileInfoCollection result = new KeyFileInfoCollection();

            try
            {
                var filter = Builders<GridFSFileInfo>.Filter.Eq(x => x.Filename, Path.GetFileName(filename)); // search by filename
                IList<GridFSFileInfo> cur = bucket.Find(filter).ToList();
                foreach (var file in cur)
                {

                    KeyFileInfo item = new KeyFileInfo
                    {
                        Filename = file.Filename,
                        FileId = file.Id.ToString(),
                        FileTime = file.UploadDateTime.ToShortDateString() + " " + file.UploadDateTime.ToShortTimeString(),
                        Length = file.Length,
                        Metadata = file.Metadata
                    };
                    result.Add(item);
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
                return null;
            }

            return result;

        }

        /// <summary>
        /// Downloads the file into memory. Seeking back to 0 is needed because the download leaves
        /// the position at the end, and a caller reading from there would get no bytes.
        /// </summary>
        private MemoryStream GetFileFromStream(KeyFileInfo info, GridFSBucket bucket)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                bucket.DownloadToStream(new ObjectId(info.FileId), ms);
                ms.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Same download as the overload above, keyed by the id string instead of a KeyFileInfo.
        /// </summary>
        private MemoryStream GetFileFromStream(string id, GridFSBucket bucket)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                bucket.DownloadToStream(new ObjectId(id), ms);
                ms.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));

            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));

            }
            catch (TimeoutException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));

            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Shared by the List methods, where the filter decides which files appear. Unlike the Find
        /// helpers, it also fills Id and sets Hash to null. It returns an empty collection when
        /// nothing matches and null after a reported error.
        /// </summary>
        private KeyFileInfoCollection ListBucketContent(GridFSBucket bucket, FilterDefinition<GridFSFileInfo> filter)
        {
            KeyFileInfoCollection result = new KeyFileInfoCollection();

            try
            {
                IList<GridFSFileInfo> cur = bucket.Find(filter).ToList();
                foreach (var file in cur)
                {
                    KeyFileInfo item = new KeyFileInfo
                    {
                        Filename = file.Filename,
                        FileId = file.Id.ToString(),
                        // Listed files are deleted and exported by Id (BusinessFunktionen).
                        Id = file.Id.ToString(),
                        FileTime = file.UploadDateTime.ToShortDateString() + " " + file.UploadDateTime.ToShortTimeString(),
                        Length = file.Length,
                        Hash = null,
                        Metadata = file.Metadata
                    };
                    result.Add(item);
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
                return null;
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
                return null;
            }
            catch (TimeoutException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
                return null;
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
                return null;
            }
            catch (Exception e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
                return null;
            }

            return result;

        }

        /// <summary>
        /// The id variable is overwritten by the id the driver assigns. Every failure returns null
        /// before that value is used.
        /// </summary>
        private string UploadToBucket(GridFSBucket bucket, string pathAndFile, BsonDocument meta)
        {
            ObjectId id = new ObjectId();
            try
            {
                var filename = Path.GetFileName(pathAndFile);
                var bytes = File.ReadAllBytes(pathAndFile);
                // Chunks of 256*252 = 64512 bytes override the bucket default. A 200000-byte file
                // is stored as three full chunks plus one chunk of 6464 bytes.
                GridFSUploadOptions uploadOption = new GridFSUploadOptions
                {
                    ChunkSizeBytes = 256 * 252,
                    Metadata = meta
                };

                id = bucket.UploadFromBytes(filename, bytes, uploadOption);

            }
            catch (MongoWriteException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
                return null;
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
                return null;
            }
            catch (TimeoutException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
                return null;
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
                return null;
            }
            catch (Exception e)
            {
                // For unknown errors, the message, the exception type name and any inner message
                // are joined without separators.
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message + e.GetType().Name + e.InnerException?.Message));
                return null;

            }
            return id.ToString();

        }

        /// <summary>
        /// Stores the file under fileName exactly as given, without reducing it to its last path
        /// part as the path overload does.
        /// </summary>
        private string UploadToBucket(GridFSBucket bucket, string fileName, MemoryStream ms, BsonDocument meta)
        {
            ObjectId id = new ObjectId();
            try
            {

                GridFSUploadOptions uploadOption = new GridFSUploadOptions
                {
                    ChunkSizeBytes = 256 * 252,
                    Metadata = meta
                };

                id = bucket.UploadFromStream(fileName, ms, uploadOption);

            }
            catch (MongoWriteException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
                return null;
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
                return null;
            }
            catch (TimeoutException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
                return null;
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
                return null;
            }
            catch (Exception e)
            {
                ErrorFired(null, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message + e.GetType().Name + e.InnerException?.Message));
                return null;

            }
            return id.ToString();

        }
        #endregion
    }
}
