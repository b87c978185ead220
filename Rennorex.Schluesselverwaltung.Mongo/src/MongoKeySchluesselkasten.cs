/*
 * Reads and writes KeySchluesselkasten documents in one MongoDB collection and filters what
 * callers see. Each operation fetches the collection again through GetCollection. Read results
 * pass through MandantAndGroupCheck.Check, so entries that fail it are dropped or come back as
 * null. Driver and other exceptions are caught, sorted into a MongoErrorClasses category and
 * raised on ErrorFired; the method then returns null, long.MinValue or nothing instead of
 * throwing, so callers must subscribe to the event and test results. Assignment lookups go through
 * MongoKeyZuordnung, whose errors are passed on through the same event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeySchluesselkasten
    {
        #region Event

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Lets outside code raise ErrorFired with this instance as sender; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        /// <summary>
        /// Attached to a MongoKeyZuordnung's ErrorFired in ZuordnungenSchluesselkastenEinesObjekts.
        /// It raises the event again with this as sender, so subscribers here also get errors from
        /// the inner lookup, but they cannot tell that object was the source.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        #endregion

        #region CollectionName

        /// <summary>
        /// Static and writable, so it is shared by every instance. GetCollection reads it to open
        /// the collection and RemoveAll reads it to drop the collection, which keeps both pointed
        /// at the same name.
        /// </summary>
        internal static string CollectionName = "keyschluesselkasten";

        #endregion

        #region Remove

        /// <summary>
        ///     Delete the collection
        /// </summary>
        public void RemoveAll()
        {
            // The same catch ladder appears in most methods. C# takes the first catch that
            // matches, so the named Mongo and timeout types get their own category and anything
            // else falls through to UnknownError. Only e.Message reaches subscribers.
            try
            {
                // Drops the whole collection through the database that owns it, with no
                // MandantAndGroupCheck. Every document goes, not only those visible to the caller.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        #endregion

        #region Lese

        #region List

        /// <summary>
        ///     Display all keySchluesselkasten
        /// </summary>
        /// <returns></returns>
        public KeySchluesselkastenCollection AlleKeySchluesselkasten()
        {
            // Created before the try, but an exception skips the return below it. A failed read
            // yields null rather than a partly filled collection.
            var schluesselkastenCollection = new KeySchluesselkastenCollection();
            try
            {
                // Loads every document into memory and filters on the client, so the cost grows
                // with the size of the whole collection, not with the number of visible entries.
                var list = GetCollection().Find(_ => true).ToList();
                foreach (var schluesselkasten in list)
                    if (MandantAndGroupCheck.Check(schluesselkasten))
                        schluesselkastenCollection.Add(schluesselkasten);
                return schluesselkastenCollection;
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            // Reached only after an exception has been reported. Null here means failure, while an
            // empty collection means nothing matched or passed the check.
            return null;
        }

        /// <summary>
        ///     Display all key Schluesselkaesten of the syncId.
        /// </summary>
        /// <param name="syncid"></param>
        /// <returns></returns>
        public KeySchluesselkastenCollection SchluesselkastenMitSyncid(string syncid)
        {
            try
            {
                // The queryable is lazy; it runs when MasterQueryKeySchluesselkasten enumerates
                // it. That happens inside this try, so errors raised during enumeration still land
                // in the catch blocks below.
                var query = GetCollection().AsQueryable().Where(e => e.SyncId == syncid);
                return MasterQueryKeySchluesselkasten(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            return null;
        }

        /// <summary>
        ///     Display all key Schluesselkaesten of the searchString.
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeySchluesselkastenCollection AlleSchluesselkastenMit(string suche)
        {
            // A null or empty search term returns null without touching the database, the same
            // value an error returns.
            if (string.IsNullOrEmpty(suche)) return null;
            try
            {
                // A document matches when any one of the 17 fields contains suche as a substring.
                // For example, "Berlin" matches a document whose Standort.Ort or
                // Verantwortlich.Adresse.Ort contains it, even if no other field does.
                var query = GetCollection().AsQueryable().Where(e =>
                    e.Bezeichnung.Contains(suche)                           ||
                    e.Standort.Adresse1.Contains(suche)                     ||
                    e.Standort.Adresse2.Contains(suche)                     ||
                    e.Standort.Name1.Contains(suche)                        ||
                    e.Standort.Name2.Contains(suche)                        ||
                    e.Standort.Ort.Contains(suche)                          ||
                    e.Standort.Postleitzahl.Contains(suche)                 ||
                    e.Standort.Land.Contains(suche)                         ||
                    e.Verantwortlich.Abteilung.Contains(suche)              ||
                    e.Verantwortlich.Adresse.Name1.Contains(suche)          ||
                    e.Verantwortlich.Adresse.Name2.Contains(suche)          ||
                    e.Verantwortlich.Adresse.Adresse1.Contains(suche)       ||
                    e.Verantwortlich.Adresse.Adresse2.Contains(suche)       ||
                    e.Verantwortlich.Adresse.Ort.Contains(suche)            ||
                    e.Verantwortlich.Adresse.Postleitzahl.Contains(suche)   ||
                    e.Verantwortlich.Adresse.Land.Contains(suche)           ||
                    e.Verantwortlich.Personalnummer.Contains(suche));
                return MasterQueryKeySchluesselkasten(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            return null;
        }

        /// <summary>
        ///     Counts all entries
        /// </summary>
        /// <returns></returns>
        public long CountAllKeySchluesselkasten()
        {
            try
            {
                // Counts every document after loading them all, with no MandantAndGroupCheck. The
                // number can therefore be larger than the count of entries that
                // AlleKeySchluesselkasten returns.
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            // Error sentinel: a real count is never negative, so callers can detect failure by
            // testing for a value below zero.
            return long.MinValue;
        }

        #endregion

        #region Read

        /// <summary>
        ///     Read key Schluesselkasten of the id.
        /// </summary>
        /// <param name="zeiger"></param>
        /// <returns></returns>
        public KeySchluesselkasten LeseKeySchluesselkasten(string zeiger)
        {
            // A null or empty id returns null without a query.
            if (string.IsNullOrEmpty(zeiger)) return null;
            try
            {
                var filter = Builders<KeySchluesselkasten>.Filter.Eq(s => s.Id, zeiger);
                var cursor = GetCollection().Find(filter).ToList();
                // Only the first match is used. Returning null when Check fails gives a hidden
                // entry the same result as a missing one.
                if ((cursor != null) && cursor.Any())
                {
                    var first = cursor.FirstOrDefault();
                    if (first != null)
                    {
                        if (MandantAndGroupCheck.Check(first)) return first;
                        return null;
                    }
                }

                return null;
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            return null;
        }

        /// <summary>
        ///     Read all key Schluesselkasten by zuordnungen
        /// </summary>
        /// <param name="zuordnungen"></param>
        /// <returns></returns>
        public KeySchluesselkastenCollection LeseSchluesselkastenAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            var tempKeySchluesselkasten = new KeySchluesselkastenCollection();
            // Null input gives null, while an empty collection gives an empty result.
            if (zuordnungen == null) return null;
            foreach (var keyZuordnung in zuordnungen)
            {
                // Makes one database read per assignment, using RechterWert as the
                // Schluesselkasten id. Entries that are missing, hidden or not IsValid are
                // skipped. A failed read raises ErrorFired inside LeseKeySchluesselkasten, and the
                // loop still goes on with the next assignment.
                var schluesselkasten = LeseKeySchluesselkasten(keyZuordnung.RechterWert);
                if ((schluesselkasten != null) &&
                    schluesselkasten.IsValid()           &&
                    MandantAndGroupCheck.Check(schluesselkasten))
                    tempKeySchluesselkasten.Add(schluesselkasten);
            }

            return tempKeySchluesselkasten;
        }

        #endregion

        #endregion

        #region Loesche

        /// <summary>
        ///     Delete the key Schluesselkasten of the id.
        /// </summary>
        /// <param name="id"></param>
        public void LoescheKeySchluesselkasten(string id)
        {
            try
            {
                var core = GetCollection();
                // DeleteOne removes at most one matching document. No match passes silently, and
                // the visibility check is not applied before deleting.
                var filter = Builders<KeySchluesselkasten>.Filter.Eq(s => s.Id, id);
                core.DeleteOne(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        #endregion

        #region Save

        /// <summary>
        ///     Write the key Schluesselkasten to the database.
        /// </summary>
        /// <param name="schluesselkasten"></param>
        /// <param name="create"></param>
        public void SchreibeKeySchluesselkasten(KeySchluesselkasten schluesselkasten, bool create)
        {
            // MongoDB stores dates as UTC, so Austritt is converted before writing. This line runs
            // outside the try, so an exception here, for instance with no Verantwortlich, reaches
            // the caller instead of ErrorFired.
            schluesselkasten.Verantwortlich.Austritt = schluesselkasten.Verantwortlich.Austritt.ToUniversalTime();
            try
            {
                var core = GetCollection();
                // With create false, a missing Id means a new record is inserted and an existing
                // Id means the stored document is replaced. ReplaceOne without upsert options
                // writes nothing if no document has that Id. With create true, the record is
                // always inserted.
                if (!create)
                {
                    if (string.IsNullOrEmpty(schluesselkasten.Id))
                    {
                        core.InsertOne(schluesselkasten.UpdateRecord());
                    }
                    else
                    {
                        var filter = Builders<KeySchluesselkasten>.Filter.Eq(s => s.Id, schluesselkasten.Id);
                        core.ReplaceOne(filter, schluesselkasten.UpdateRecord());
                    }
                }
                else
                {
                    core.InsertOne(schluesselkasten.UpdateRecord());
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        #endregion

        #region Zuordnung

        /// <summary>
        ///     List the key Schluesselkasten assigned to the object.
        /// </summary>
        /// <param name="objekt"></param>
        /// <returns></returns>
        public KeySchluesselkastenCheckedCollection ZuordnungenSchluesselkastenEinesObjekts(KeyObjekt objekt)
        {
            // A fresh MongoKeyZuordnung is used for each call. Its errors are routed to this
            // class's subscribers through FehlerAbfangen before the lookup runs, so they are not
            // lost.
            var zugeordnet = new MongoKeyZuordnung();
            zugeordnet.ErrorFired += FehlerAbfangen;
            var zuordnungen = zugeordnet.SchluesselkastenEinesObjekts(objekt);
            // A null assignment result, from an error or from no match, is passed on as null.
            if (zuordnungen == null) return null;
            return ListeZugeordneterSchluesselkasten(zuordnungen);
        }

        private static IMapper CreateMapper()
        {
            // Built again on each call. It copies the properties of KeySchluesselkasten onto
            // KeySchluesselkastenChecked by matching names, and IsChecked is set afterwards by the
            // caller.
            var config = new MapperConfiguration(cfg => { cfg.CreateMap<KeySchluesselkasten, KeySchluesselkastenChecked>(); });
            return config.CreateMapper();
        }

        /// <summary>
        ///     Listing the assigned key Schluesselkasten.
        /// </summary>
        /// <param name="zuordnungen"></param>
        /// <returns></returns>
        public KeySchluesselkastenCheckedCollection ListeZugeordneterSchluesselkasten(KeyZuordnungCollection zuordnungen)
        {
            var tempKeySchluesselkasten = new KeySchluesselkastenCheckedCollection();
            if (zuordnungen == null) return null;
            try
            {
                // Provides fast lookup by key. Which assignment value becomes the key is decided
                // by ConvertToDictionary, and the loop below compares those keys with
                // Schluesselkasten ids.
                var dict = zuordnungen.ConvertToDictionary();
                if (dict == null) return null;

                var keySchluesselkaesten = AlleKeySchluesselkasten();
                var mapper = CreateMapper();
                // The result lists every valid, visible Schluesselkasten, not only the assigned
                // ones, so a UI can show all of them with the assigned ones marked.
                foreach (var schluesselkasten in keySchluesselkaesten)
                    if (schluesselkasten.IsValid())
                    {
                        var pc = mapper.Map<KeySchluesselkasten, KeySchluesselkastenChecked>(schluesselkasten);
                        // Example: if the dictionary holds keys "a" and "b" and the valid entries
                        // are "a" and "c", then "a" gets IsChecked true and "c" gets false; "b"
                        // does not appear because no entry has that id.
                        pc.IsChecked = dict.ContainsKey(schluesselkasten.Id);
                        if (MandantAndGroupCheck.Check(schluesselkasten))
                            tempKeySchluesselkasten.Add(pc);
                    }

                return tempKeySchluesselkasten;
            }
            catch (MongoWriteException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }

            return null;
        }

        #endregion

        #region MasterQuery

        /// <summary>
        ///     Master method for carrying out a query.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public KeySchluesselkastenCollection MasterQueryKeySchluesselkasten(IQueryable<KeySchluesselkasten> query)
        {
            // Enumerating the queryable sends it to the server. There is no try here, so driver
            // errors reach the caller; the methods in this class call it from inside their own try
            // blocks. A null query returns null.
            if (query == null) return null;
            var schluesselkasten = new KeySchluesselkastenCollection();
            foreach (var m in query)
                if (MandantAndGroupCheck.Check(m))
                    schluesselkasten.Add(m);

            return schluesselkasten;
        }

        #endregion

        #region GetCollection

        /// <summary>
        ///     Get the collection 
        /// </summary>
        /// <returns></returns>
        private static IMongoCollection<KeySchluesselkasten> GetCollection()
        {
            // Resolves the collection through BaseSingle on each call and caches nothing, so every
            // operation uses whatever database BaseSingle currently provides.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeySchluesselkasten>(CollectionName);
        }

        #endregion
    }
}
