/*
 * Reads and writes KeyExternalData records in the MongoDB collection named by CollectionName. It
 * can read all records, one by Id, or one by AssignedToElement; it can delete one record, drop the
 * whole collection, and insert or replace a record. Each method fetches the collection again
 * through GetCollection, which goes through BaseSingle's database. Every read passes its records
 * through MandantAndGroupCheck.Check and leaves out those that fail. Exceptions do not reach
 * callers: each method reports them through ErrorFired as an error class plus message, then either
 * returns null or returns normally.
 */
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyExternalData
    {
        /// <summary>
        /// Shared by GetCollection and RemoveAll, so a change to this name changes both the
        /// collection that is read and written and the collection that is dropped.
        /// </summary>
        internal static string CollectionName = "keyexternal";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Starting with an empty handler lets the methods invoke ErrorFired without a null check,
        /// even when no one has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Re-raises an error from another store object with this instance as sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        /// <summary>
        /// Gibt alle externen Dateien des Internal-Keyservices aus
        /// </summary>
        public KeyExternalDataCollection AlleExternalData()
        {
            try
            {
                KeyExternalDataCollection datacollection = new KeyExternalDataCollection();
                // The always-true filter loads the whole collection into memory. The tenant and
                // group filtering then happens in code, record by record.
                IEnumerable<KeyExternalData> list = GetCollection().Find(_ => true).ToList();

                foreach (KeyExternalData item in list)
                {
                    // Records that fail the check are silently left out, so an empty result can
                    // also mean that none were visible.
                    if (MandantAndGroupCheck.Check(item))
                    {
                        datacollection.Add(item);
                    }
                }

                return (datacollection);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // Reached only after a caught exception. Callers therefore get null on failure and an
            // empty collection when there are no matching records.
            return (null);
        }

        /// <summary>
        /// Löscht alle saveByte Datensätze innerhalb des Internal-Keyservices
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection in one step, without running MandantAndGroupCheck on
                // any record. A later insert through SchreibeKeyExternalData creates the
                // collection again, since MongoDB creates collections on the first write.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Liest analling der Id ein saveByte Datensatz innerhalb des Internal-Keyservices aus
        /// </summary>
        /// <param name="zeiger">Id des saveByte datensatzes</param>
        public KeyExternalData LeseKeyExternalData(string zeiger)
        {
            // A null or empty id returns null at once, without touching the database and without
            // raising ErrorFired.
            if (string.IsNullOrEmpty(zeiger))
                return (null);

            try
            {
                FilterDefinition<KeyExternalData> filter = Builders<KeyExternalData>.Filter.Eq(s => s.Id, zeiger);
                // Only the first record in the list is used. A missing record and one that fails
                // MandantAndGroupCheck both lead to null, so the caller cannot tell these cases
                // apart.
                List<KeyExternalData> list = GetCollection().Find(filter).ToList();

                if (list != null)
                {
                    if (list.Any())
                    {
                        KeyExternalData anlage = list.FirstOrDefault();

                        if (anlage != null)
                        {
                            if (MandantAndGroupCheck.Check(anlage))
                            {
                                return (anlage);
                            }
                            else
                            {
                                return (null);
                            }
                        }
                    }
                }

                return (null);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return (null);
        }

        /// <summary>
        /// Liest analling der KeyId ein saveByte Datensatz innerhalb des Internal-Keyservices aus
        /// </summary>
        /// <param name="zeiger">Id des saveByte datensatzes</param>
        public KeyExternalData LeseKeyExternalDataFromKeyId(string zeiger)
        {
            // Same guard as in LeseKeyExternalData: a null or empty element id returns null
            // without querying.
            if (string.IsNullOrEmpty(zeiger))
                return (null);

            try
            {

                // Matches on AssignedToElement, not on Id. If several records belong to the same
                // element, only the first one returned is examined. If that one fails the check,
                // the result is null even when a later record would pass.
                FilterDefinition<KeyExternalData> filter = Builders<KeyExternalData>.Filter.Eq(s => s.AssignedToElement, zeiger);
                List<KeyExternalData> list = GetCollection().Find(filter).ToList();

                if (list != null)
                {
                    if (list.Any())
                    {
                        KeyExternalData anlage = list.FirstOrDefault();

                        if (anlage != null)
                        {
                            if (MandantAndGroupCheck.Check(anlage))
                            {
                                return (anlage);
                            }
                            else
                            {
                                return (null);
                            }
                        }
                    }
                }

                return (null);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return (null);
        }

        /// <summary>
        /// Löscht ein saveByte Datensatz innerhalb des Internal-Keyservices aus
        /// </summary>
        /// <param name="id">Id des saveByte datensatzes</param>
        public void LoescheKeyExternalData(string id)
        {
            try
            {
                // No MandantAndGroupCheck is made before deleting.
                IMongoCollection<KeyExternalData> collection = GetCollection();
                FilterDefinition<KeyExternalData> filter = Builders<KeyExternalData>.Filter.Eq(s => s.Id, id);

                // Removes at most one matching record. No match is not treated as an error, and
                // nothing is reported.
                collection.DeleteOne(filter);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Schreibt die internal-Keyservice-saveByte in die Datenbank, hierbei wird auch die ID übergeben, wenn 
        /// der datensatz schon vorhanden ist
        /// </summary>
        /// <param name="anlage">Die Objektgruppe für die externen Daten</param>
        /// <param name="create">Angabe, ob ein update erzeugt oder auf die vollständige Erzeugung verzichtet werden kann</param>
        public void SchreibeKeyExternalData(KeyExternalData anlage, bool create)
        {
            try
            {
                IMongoCollection<KeyExternalData> collection = GetCollection();

                // With create false, a record without an Id is inserted and one with an Id
                // replaces the stored record that has the same Id. With create true, the record is
                // always inserted. In every path, the object returned by
                // MongoKeyHelper.UpdateRecord is what gets written.
                if (!create)
                {
                    if (string.IsNullOrEmpty(anlage.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
                    }
                    else
                    {
                        FilterDefinition<KeyExternalData> filter = Builders<KeyExternalData>.Filter.Eq(s => s.Id, anlage.Id);
                        // ReplaceOne is called without upsert, so if no record has this Id,
                        // nothing is written and no error is reported.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(anlage));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
                }
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Sucht eine Collection von KeyExternalData Objekten
        /// </summary>
        /// <param name="query">Suchmaske von Collections auf KeyExternalData</param>
        /// <returns>KeyExternalDataCollection im Erfolgsfall oder NULL im Fehlerfall</returns>
        public KeyExternalDataCollection MasterQueryKeyExternalData(IQueryable<KeyExternalData> query)
        {
            // A null query returns null without raising ErrorFired.
            if (query == null)
            {
                return (null);
            }

            try
            {
                KeyExternalDataCollection datacollection = new KeyExternalDataCollection();

                // Enumerating the query runs it at this point, so database errors from it arise
                // inside the try and are reported. Records that fail the check are left out.
                foreach (KeyExternalData item in query)
                {
                    if (MandantAndGroupCheck.Check(item))
                    {
                        datacollection.Add(item);
                    }
                }

                return (datacollection);
            }
            catch (MongoWriteException write)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // Reached only after a caught exception has been reported through ErrorFired.
            return (null);
        }

        /// <summary>
        /// Holt sich die Collection bezogen auf den Mandanten innerhalb des Internal-Keyservices aus für KeyExternalData
        /// </summary>
        /// <returns>IMongoCollection<KeyExternalData></returns>
        private static IMongoCollection<KeyExternalData> GetCollection()
        {
            // Looked up again on every call. The database itself comes from BaseSingle, so which
            // database is used depends on its state at call time.
            return (BaseSingle.GetDatabase().MongoStore.GetCollection<KeyExternalData>(CollectionName));
        }

        #region Internal

        /// <summary>
        /// Lets other code raise an error through this instance's event.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        #endregion Internal
    }
}
