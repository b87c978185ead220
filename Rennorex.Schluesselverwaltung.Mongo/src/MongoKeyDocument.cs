/*
 * Stores and reads key documents in a MongoDB collection called "keydocuments", using the database
 * and the current user supplied by BaseSingle. Writes stamp new documents with creation time,
 * creator and client id, while updates replace the stored document by its Id. Every query is
 * filtered per document through MandantAndGroupCheck in MasterQueryKeyDocument before anything is
 * returned. No method rethrows: each failure becomes an ErrorFired event with an error class, and
 * reading methods then return null.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyDocument
    {
        /// <summary>
        /// Handlers receive this instance as sender and a KeyErrorEventArg carrying the error class
        /// and the exception message.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        /// <summary>
        /// Speichert ein *.key File ab.
        /// </summary>
        /// <param name="anlage">Das zu speichernde Objekt.</param>
        public void SchreibeKeyDocument(KeyDocument anlage, bool create)
        {
            try
            {
                var coll = GetCollection();
                if (!create)
                {
                    if (string.IsNullOrEmpty(anlage.Id))
                    {
                        anlage.DateCreated = DateTime.Now;
                        anlage.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                        anlage.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
                        coll.InsertOne(anlage);
                    }
                    else
                    {
                        // The filter matches on Id alone. ReplaceOne without upsert writes nothing
                        // when no stored document has that Id, and no error is raised then.
                        var filter = Builders<KeyDocument>.Filter.Eq(s => s.Id, anlage.Id);
                        coll.ReplaceOne(filter, anlage);
                    }
                }
                else
                {
                    anlage.DateCreated = DateTime.Now;
                    anlage.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                    anlage.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
                    coll.InsertOne(anlage);
                }
            }
            catch (MongoWriteException mwe)
            {
                // ErrorFired is raised without a null check; it starts with an empty handler,
                // so it is never null even with no subscriber. OnEventFired checks for null
                // instead.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }
        /// <summary>
        /// Delete the collection completely.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }
        /// <summary>
        /// KeyDocumente mit dem angegebenen Barcode.
        /// </summary>
        /// <param name="barcode">Der gesuchte Barcode.</param>
        public KeyDocumentCollection CheckForBarcode(string barcode)
        {
            try
            {
                IQueryable<KeyDocument> query =
                    from e in GetCollection().AsQueryable<KeyDocument>()
                    where e.Barcode == barcode
                    select e;
                // Returns an empty collection when nothing matches or passes the check, and null
                // only when an error was raised.
                return MasterQueryKeyDocument(query);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle KeyDocumente, nach Erstellungsdatum sortiert.
        /// </summary>
        public KeyDocumentCollection AlleKeyDocuments()
        {
            try
            {
                IQueryable<KeyDocument> query =
                  from e in GetCollection().AsQueryable<KeyDocument>()
                  orderby e.DateCreated
                  select e;
                return MasterQueryKeyDocument(query);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }
        /// <summary>
        /// Führt die Abfrage aus und übernimmt nur die für Mandant und Gruppe zulässigen KeyDocumente.
        /// </summary>
        /// <param name="query">Die auszuführende Abfrage.</param>
        public KeyDocumentCollection MasterQueryKeyDocument(IQueryable<KeyDocument> query)
        {
            if (query == null)
            {
                return null;
            }
            try
            {
                var K = new KeyDocumentCollection();
                foreach (KeyDocument k in query)
                {
                    if (MandantAndGroupCheck.Check(k))
                    {
                        K.Add(k);
                    }
                }
                return K;
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }
        /// <summary>
        /// Static and not readonly, so a new value redirects every method of every instance to
        /// another collection.
        /// </summary>
        internal static string CollectionName = "keydocuments";
        /// <summary>
        /// Fetches a collection handle from BaseSingle's database on each call, so every method
        /// sees the current database object.
        /// </summary>
        private static IMongoCollection<KeyDocument> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyDocument>(CollectionName);
        }
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Fehler wurden geworfen.
        /// </summary>
        /// <param name="error">Der aufgetretene Fehler.</param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
