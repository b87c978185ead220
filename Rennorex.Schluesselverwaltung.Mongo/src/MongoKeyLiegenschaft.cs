/*
 * Stores and reads KeyLiegenschaft documents in a single MongoDB collection, fetched through
 * GetCollection on every call from BaseSingle.GetDatabase() under the name in CollectionName. Read
 * paths pass each loaded document through MandantAndGroupCheck.Check and add survivors to a
 * KeyLiegenschaftCollection, and the list methods first run them through CheckForEmpty. Database
 * work runs inside one repeated catch chain that turns driver, timeout and other exceptions into a
 * KeyErrorEventArg raised on ErrorFired instead of rethrowing. Callers therefore get back null,
 * Int64.MinValue or nothing on failure and must subscribe to ErrorFired to learn the cause.
 * AlleLiegenschaftenMit builds a LINQ query that MasterQueryKeyLiegenschaften executes, and
 * LeseLiegenschaftenAusZuordnungen reuses LeseKeyLiegenschaft once per assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Holds no data of its own besides the ErrorFired subscribers; the collection name is static,
    /// so every instance reads and writes the same collection.
    /// </summary>
    public class MongoKeyLiegenschaft
    {
        /// <summary>
        /// Das Verzeichnis für die Liegenschafts-Abfragen
        /// </summary>
        internal static string CollectionName = "keyliegenschaften";

        /// <summary>
        /// Der Delegierte für die Behandlung von Ausnahmesituationen.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt</param>
        /// <param name="error">Die vom auslösenden Objekt übergebenen Fehlerinformationen</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Die Fehlerbehandlungsroutine.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Re-raises an error received from another object on this instance's ErrorFired, replacing
        /// the original sender with this instance.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        /// <summary>
        /// Die Methode liefert eine Liste von allen KeyLiegenschaften.
        /// </summary>
        /// <returns>Die Liste der KeyLiegenschaften.</returns>
        public KeyLiegenschaftCollection AlleKeyLiegenschaften()
        {
            KeyLiegenschaftCollection liegenschaften = new KeyLiegenschaftCollection();
            try
            {
                // The filter matches every document and ToList loads them all into memory, so the
                // mandant and group filtering below happens on the client, not in the query.
                foreach (KeyLiegenschaft liegenschaft in GetCollection().Find(_ => true).ToList())
                {
                    // Documents the check rejects are skipped silently; they raise no error and
                    // leave no trace in the result.
                    if (!MandantAndGroupCheck.Check(liegenschaft))
                    {
                        continue;
                    }
                    // Adds whatever CheckForEmpty returns for the document, so the list holds the
                    // checked form rather than the raw loaded record.
                    liegenschaften.Add(liegenschaft.CheckForEmpty());
                }
                return liegenschaften;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after an exception was reported through ErrorFired; null separates a
            // failure from the case where no document passes the check, which returns an empty
            // collection.
            return null;
        }

        /// <summary>
        /// Die Methode löscht die gesamte Liegenschaftssammlung.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Dropping the collection removes every document of every mandant and group, with
                // no MandantAndGroupCheck applied; MongoDB creates the collection again on the
                // next insert.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Die Methode liefert eine Liste von allen KeyLiegenschaften mit Vorkommen des gesuchten String.
        /// </summary>
        /// <param name="suche">Die mitzuliefernden Teile des Namens.</param>
        /// <returns>Die Liste der KeyLiegenschaften.</returns>
        public KeyLiegenschaftCollection AlleLiegenschaftenMit(string suche)
        {
            // A null or empty search returns null without querying and without raising ErrorFired,
            // the same null a caller gets on a failed query.
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }

            try
            {
                // The driver turns the Where into a server-side filter, so a document matches when
                // any one of the nine fields contains the text as a case-sensitive substring; for
                // example "berg" matches Ort "Heidelberg" but not "Bergheim". Nothing runs here,
                // because the query executes only when MasterQueryKeyLiegenschaften enumerates it.
                IQueryable<KeyLiegenschaft> queryResult = GetCollection()
                    .AsQueryable()
                    .Where(e => e.Bezeichnung.Contains(suche) ||
                                e.Kurzbezeichnung.Contains(suche) ||
                                e.Adresse.Adresse1.Contains(suche) ||
                                e.Adresse.Adresse2.Contains(suche) ||
                                e.Adresse.Name1.Contains(suche) ||
                                e.Adresse.Name2.Contains(suche) ||
                                e.Adresse.Ort.Contains(suche) ||
                                e.Adresse.Postleitzahl.Contains(suche) ||
                                e.Adresse.Land.Contains(suche));
                // Errors raised while the query executes are caught and reported inside
                // MasterQueryKeyLiegenschaften, which then returns null through this line.
                return MasterQueryKeyLiegenschaften(queryResult);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Die Methode liefert den Wert der Anzahl der Liegenschaften in der Datenbank
        /// </summary>
        /// <returns>Die Anzahl der KeyLiegenschaft</returns>
        public long CountAllKeyLiegenschaft()
        {
            try
            {
                // Loads every document just to count them, and counts documents the mandant and
                // group check would hide, so the result can exceed the number
                // AlleKeyLiegenschaften returns.
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Int64.MinValue marks a failure that was already reported on ErrorFired; a real count
            // is never negative, so callers can test for a value below zero.
            return Int64.MinValue;
        }

        /// <summary>
        /// Die Methode liest aus der Datenbank den KeyLiegenschaft.
        /// </summary>
        /// <param name="zeiger">Der Id-Zeiger auf den Datensatz.</param>
        /// <returns>Der gesuchte KeyLiegenschaft.</returns>
        public KeyLiegenschaft LeseKeyLiegenschaft(string zeiger)
        {
            // A null or empty id returns null at once, without a database call and without an
            // error event.
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                FilterDefinition<KeyLiegenschaft> filter = Builders<KeyLiegenschaft>.Filter.Eq(s => s.Id, zeiger);
                // ToList materializes every document whose Id equals the pointer; only the first
                // one is used below.
                List<KeyLiegenschaft> compound = GetCollection().Find(filter).ToList();

                if (compound != null)
                {
                    if (compound.Any())
                    {
                        KeyLiegenschaft test = compound.FirstOrDefault();
                        if (test != null)
                        {
                            // A document that exists but fails the mandant and group check gives
                            // null, the same result as a missing id; unlike the list methods, no
                            // CheckForEmpty is applied on this path.
                            if (MandantAndGroupCheck.Check(test))
                            {
                                return test;
                            }
                        }
                    }
                }

                return null;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }


        /// <summary>
        /// Die Methode liest eine Liste von Liegenschaften gemäß der gelieferten Zuordnungen.
        /// </summary>
        /// <param name="zuordnungen">Die Liste der Zuordnungen.</param>
        /// <returns>Die Liste der KeyLiegenschaften.</returns>
        public KeyLiegenschaftCollection LeseLiegenschaftenAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            KeyLiegenschaftCollection legList = new KeyLiegenschaftCollection();
            // A null input gives null, while an empty collection gives an empty result list.
            if (zuordnungen == null)
            {
                return null;
            }

            foreach (KeyZuordnung z in zuordnungen)
            {
                // Issues one database lookup per assignment, using RechterWert as the document id;
                // a failed lookup raises ErrorFired and returns null, so the loop skips that entry
                // and can return a partial list.
                KeyLiegenschaft l = LeseKeyLiegenschaft(z.RechterWert);
                // The entry is kept only when it was found, IsValid accepts it and the mandant and
                // group check passes.
                if (l != null && l.IsValid() && MandantAndGroupCheck.Check(l))
                {
                    legList.Add(l.CheckForEmpty());
                }
            }
            return legList;
        }

        /// <summary>
        /// Die Methode löscht den spezifizierten Datensatz aus der Datenbank.
        /// </summary>
        /// <param name="id">Die Id des zu löschenden Datensatzes</param>
        public void LoescheKeyLiegenschaft(string id)
        {
            try
            {
                IMongoCollection<KeyLiegenschaft> collection = GetCollection();
                FilterDefinition<KeyLiegenschaft> filter = Builders<KeyLiegenschaft>.Filter.Eq(s => s.Id, id);
                // DeleteOne removes at most one matching document and applies no mandant or group
                // check; an id that matches nothing deletes nothing and raises no error.
                collection.DeleteOne(filter);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Die Methode schreibt den gelieferten KeyLiegenschaft in die Datenbank.
        /// </summary>
        /// <param name="liegenschaft">Der zu schreibende KeyLiegenschaft.</param>
        public void SchreibeKeyLiegenschaft(KeyLiegenschaft liegenschaft, bool create)
        {
            // With create true the record is always inserted; with create false an empty Id means
            // insert and a set Id means replace. In every case the stored object is the one
            // MongoKeyHelper.UpdateRecord returns.
            try
            {
                IMongoCollection<KeyLiegenschaft> collection = GetCollection();
                // A null liegenschaft fails here on the Id access and is reported as UnknownError.
                if (!create)
                {
                    if (string.IsNullOrEmpty(liegenschaft.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(liegenschaft));
                    }
                    else
                    {
                        FilterDefinition<KeyLiegenschaft> filter = Builders<KeyLiegenschaft>.Filter.Eq(s => s.Id, liegenschaft.Id);
                        // ReplaceOne runs without upsert, so when no document has this Id nothing
                        // is written and no error is raised.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(liegenschaft));
                    }
                }
                else
                {
                    // Inserting a record whose Id already exists makes the server reject it as a
                    // duplicate key, which arrives as a MongoWriteException and is reported as
                    // MongoWriteError.
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(liegenschaft));
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Liest aus einer IQueryable Query Liegenschaften.
        /// </summary>
        /// <param name="query">Die query.</param>
        /// <returns>KeyLiegenschaftCollection.</returns>
        public KeyLiegenschaftCollection MasterQueryKeyLiegenschaften(IQueryable<KeyLiegenschaft> query)
        {
            // A null query returns null without raising ErrorFired.
            if (query == null)
            {
                return null;
            }

            try
            {
                KeyLiegenschaftCollection liegenschaften = new KeyLiegenschaftCollection();
                // Enumeration is where a deferred query actually runs against the server, so
                // connection and timeout errors of callers such as AlleLiegenschaftenMit surface
                // here and are caught below.
                foreach (KeyLiegenschaft liegenschaft in query)
                {
                    if (!MandantAndGroupCheck.Check(liegenschaft))
                    {
                        continue;
                    }
                    liegenschaften.Add(liegenschaft.CheckForEmpty());
                }
                return liegenschaften;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after an exception was reported; an empty but successful query returns
            // an empty collection instead.
            return null;
        }

        /// <summary>
        /// Resolves the collection handle anew on every call and caches nothing, so a changed
        /// CollectionName takes effect on the next call.
        /// </summary>
        private static IMongoCollection<KeyLiegenschaft> GetCollection()
        {
            IMongoCollection<KeyLiegenschaft> keycollection = BaseSingle.GetDatabase().MongoStore.GetCollection<KeyLiegenschaft>(CollectionName);
            return keycollection;
        }

        /// <summary>
        /// Event ausfeuern damit die App sich darum kümmern kann.
        /// </summary>
        /// <param name="error">Das Error-Objekt.</param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Lets code outside the class report an error through this instance's event with this
            // instance as sender; because ErrorFired starts with an empty delegate, the
            // null-conditional call always reaches the invocation.
            ErrorFired?.Invoke(this, error);
        }
    }
}
