/*
 * Stores, reads and deletes KeyLageplanElement documents in one MongoDB collection, whose handle
 * GetCollection fetches anew on every call. Read methods drop each document for which
 * MandantAndGroupCheck.Check returns false and pass the rest through CheckForEmpty into a
 * KeyLageplanElementCollection; the two search methods use MasterQueryKeyLageplanElemente for
 * this. Every read, write and delete method catches exceptions, maps the exception type to a
 * MongoErrorClasses code, raises ErrorFired, and then returns null or simply returns, so callers
 * learn of database failures only by subscribing to ErrorFired. SchreibeElementeListe replaces one
 * Lageplan's elements by calling LoescheKeyLageplanElementenEinesLageplans and then
 * SchreibeKeyLageplanElement once for each element.
 */
using System;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Apart from the ErrorFired subscriptions, instances hold no state of their own, so separate
    /// instances all work on the same collection.
    /// </summary>
    public class MongoKeyLageplanElement
    {
        #region Property
        /// <summary>
        /// GetCollection and RemoveAll both read this name, so they always address the same
        /// collection; because the field is static, assigning it redirects every instance at once.
        /// </summary>
        internal static string CollectionName = "keyLageplanElemente";
        #endregion

        #region Events
        /// <summary>
        /// Carries failures of the database calls to the caller together with an error code. The
        /// handlers call ErrorFired without a null check; it starts with an empty handler, so no
        /// handler need be attached.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Its signature fits EventHandler&lt;KeyErrorEventArg&gt;, so it can be attached to
        /// another object's error event; it passes the argument on through ErrorFired with this
        /// instance as sender in place of the original sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }
        /// <summary>
        /// ErrorFired is declared with EventHandler&lt;KeyErrorEventArg&gt; rather than with this
        /// delegate, although both take the same parameters.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        #endregion

        #region Read
        /// <summary>
        /// Gibt alle KeyLageplanElement zurück
        /// </summary>
        /// <returns></returns>
        public KeyLageplanElementCollection AlleKeyLageplanElemente()
        {
            var col = new KeyLageplanElementCollection();
            try
            {
                // The empty filter loads every stored document into memory, and the mandant and
                // group check then runs on the client, so memory use grows with the size of the
                // whole collection.
                var liste = GetCollection().Find(_ => true).ToList();
                foreach (var gl in liste)
                {
                    // Documents that fail the check are skipped without any event, so the returned
                    // count can be lower than the stored count.
                    if (MandantAndGroupCheck.Check(gl)) col.Add(gl.CheckForEmpty());
                }
                return col;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                // The catch for Exception has to come last, because the compiler rejects a catch
                // for a derived type placed after a catch for its base type; any error not matched
                // above is reported as UnknownError.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            // Reached only after an exception has been reported; an empty collection in the
            // database yields an empty KeyLageplanElementCollection instead, so null here means
            // failure.
            return null;
        }
        #endregion

        /// <summary>
        /// Löscht die ganze Collection
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // The drop goes through the database that owns the collection returned by
                // GetCollection. MongoDB creates the collection again on the next insert, so later
                // calls to SchreibeKeyLageplanElement still work.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        /// <summary>
        /// Sucht anhand der Suche
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeyLageplanElementCollection AlleLageplanElementenMit(string suche)
        {
            // A null or empty search term returns null before any query runs, and no ErrorFired
            // event is raised.
            if (string.IsNullOrEmpty(suche)) return null;
            try
            {
                // Contains becomes a substring match on either field, so "A1" also finds elements
                // whose Lageplan or Element is "A12". Passing false leaves the two fields in their
                // stored order.
                return MasterQueryKeyLageplanElemente(
                    GetCollection().AsQueryable().Where(e => e.Lageplan.Contains(suche) || e.Element.Contains(suche)), false);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Gibt alle KeyLageplanElement mit dem gesuchten Lageplan zurück
        /// </summary>
        /// <param name="lageplan"></param>
        /// <returns></returns>
        public KeyLageplanElementCollection AlleLageplanElementeEinesLageplans(string lageplan)
        {
            // Like the other reads, null or empty input gives null without querying and without an
            // event.
            if (string.IsNullOrEmpty(lageplan)) return null;
            try
            {
                // This is a substring match and not equality, so "A1" also returns the elements of
                // Lageplan "A12". LoescheKeyLageplanElementenEinesLageplans, in contrast, compares
                // exactly.
                return MasterQueryKeyLageplanElemente(
                    GetCollection().AsQueryable().Where(e => e.Lageplan.Contains(lageplan)), false);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        #region Read
        /// <summary>
        /// Gibt das KeyLageplanElement anhand der Id zurück
        /// </summary>
        /// <param name="zeiger">Id</param>
        /// <returns></returns>
        public KeyLageplanElement LeseKeyLageplanElement(string zeiger)
        {
            // An empty id returns null without querying.
            if (string.IsNullOrEmpty(zeiger)) return null;
            if (string.IsNullOrEmpty(zeiger)) return null;
            try
            {
                var filter = Builders<KeyLageplanElement>.Filter.Eq(s => s.Id, zeiger);
                // The whole result is materialised, but only the first match is used.
                var liste = GetCollection().Find(filter).ToList();
                if (liste != null && liste.Any())
                {
                    var gl = liste.FirstOrDefault();
                    if (gl != null)
                    {
                        // A document that fails the mandant and group check comes back as null,
                        // just as a missing id does, so callers cannot tell the two cases apart.
                        if (MandantAndGroupCheck.Check(gl)) return gl;
                        return null;
                    }
                }
                return null;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Löscht das KeyLageplanElement anhand der Id
        /// </summary>
        /// <param name="id"></param>
        public void LoescheKeyLageplanElement(string id)
        {
            try
            {
                var coll = GetCollection();
                var filter = Builders<KeyLageplanElement>.Filter.Eq(s => s.Id, id);
                // DeleteOne removes at most one matching document; an id that matches nothing
                // deletes nothing and raises no event.
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        /// <summary>
        /// Löscht das KeyLageplanElement anhand des übergebenen Objekts
        /// </summary>
        /// <param name="lageplanElement">Objekt welches gelöscht werden soll</param>
        public void LoescheKeyLageplanElement(KeyLageplanElement lageplanElement)
        {
            try
            {
                // The two filters are joined with &, so only documents whose Lageplan and Element
                // both equal the given object's values match. The object's Id plays no part, and
                // DeleteMany removes every such pair: for ("P", "E") it deletes all stored ("P",
                // "E") documents, whatever their Ids.
                var filter = Builders<KeyLageplanElement>.Filter.Where(e => e.Lageplan == lageplanElement.Lageplan) &
                             Builders<KeyLageplanElement>.Filter.Where(e => e.Element == lageplanElement.Element);
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        public void LoescheKeyLageplanElementenEinesSatzes(string wert)
        {
            try
            {
                 // The filters are joined with |, so every document that has wert on either side
                 // is deleted. For wert "X" both ("X", "Y") and ("Z", "X") are removed.
                 var filter = Builders<KeyLageplanElement>.Filter.Where(e => e.Lageplan == wert) |
                             Builders<KeyLageplanElement>.Filter.Where(e => e.Element == wert);
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        public void LoescheKeyLageplanElementenEinesLageplans(string wert)
        {
            try
            {
                 // The comparison is exact equality: "A1" removes the elements of "A1" but leaves
                 // those of "A12".
                 var filter = Builders<KeyLageplanElement>.Filter.Where(e => e.Lageplan == wert);
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }
        #endregion

        #region Write
        /// <summary>
        /// Replaces all stored elements of one Lageplan with the elements in coll.
        /// </summary>
        public void SchreibeElementeListe(KeyLageplanElementCollection coll, string lageplan)
        {
            // Either guard returns before anything is deleted, and no ErrorFired event is raised.
            if (coll == null) return;
            if (string.IsNullOrEmpty(lageplan)) return;
            try
            {
                // The delete has to come first, so that the inserts below do not add to documents
                // left from earlier. It is keyed only on the lageplan argument; the Lageplan
                // values carried by the elements in coll are not compared with it.
                LoescheKeyLageplanElementenEinesLageplans(lageplan);
                foreach (var keyLageplanElement in coll)
                {
                    // With create set to true every element is inserted, even one that already has
                    // an Id. Both the delete and each insert catch and report their own failures,
                    // so a failed step raises ErrorFired, the loop goes on, and the stored plan
                    // can end up partly written.
                    SchreibeKeyLageplanElement(keyLageplanElement, true);
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
                return;
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
                return;
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
                return;
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
                return;
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
                return;
            }
        }

        /// <summary>
        /// Sichert ein KeyLageplanElement in MongoDb
        /// </summary>
        /// <param name="keyLageplanElement">KeyLageplanElement welches geschrieben werden soll</param>
        /// <param name="create">Wenn das Objekt neu ist, egal ob eine Id vorhanden ist oder nicht</param>
        public void SchreibeKeyLageplanElement(KeyLageplanElement keyLageplanElement, bool create)
        {
            try
            {
                var coll = GetCollection();

                // The decision: create true always inserts; create false with an empty Id also
                // inserts; create false with an Id replaces the document whose Id matches.
                if (!create)
                {
                    if (string.IsNullOrEmpty(keyLageplanElement.Id))
                    {
                        // Whatever UpdateRecord returns is what gets written, in this branch and
                        // in the two below.
                        coll.InsertOne(keyLageplanElement.UpdateRecord());
                    }
                    else
                    {
                        var filter = Builders<KeyLageplanElement>.Filter.Eq(s => s.Id, keyLageplanElement.Id);
                        // ReplaceOne runs without the upsert option, so an Id that matches no
                        // stored document writes nothing and raises no exception.
                        coll.ReplaceOne(filter, keyLageplanElement.UpdateRecord());
                    }
                }
                else
                {
                    coll.InsertOne(keyLageplanElement.UpdateRecord());
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }
        #endregion

        /// <summary>
        /// Static, and it has no try/catch of its own, so exceptions raised while the query is
        /// enumerated go to the caller; the callers in this class wrap it in their catch blocks. A
        /// null query returns null.
        /// </summary>
        public static KeyLageplanElementCollection MasterQueryKeyLageplanElemente(IQueryable<KeyLageplanElement> query, bool change)
        {
            if (query == null) return null;
            var col = new KeyLageplanElementCollection();
            var temp = string.Empty;
            foreach (var gl in query)
            {
                // When change is true, Lageplan and Element are swapped on each materialised
                // object before the check, so ("P", "E") is returned as ("E", "P"). Only the
                // objects in memory change, never the stored documents.
                if (change)
                {
                    temp = gl.Lageplan;
                    gl.Lageplan = gl.Element;
                    gl.Element = temp;
                }
                // The check runs on the fields after the swap.
                if (MandantAndGroupCheck.Check(gl))
                    col.Add(gl.CheckForEmpty());
            }
            return col;
        }

        public IMongoCollection<KeyLageplanElement> GetCollection()
        {
            // The handle is not cached in this class; each call asks BaseSingle.GetDatabase() for
            // it again.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyLageplanElement>(CollectionName);
        }

        /// <summary>
        /// Like the catch blocks, this does nothing when no handler is attached.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // An event can be invoked only from inside its declaring class, so this method is how
            // code outside the class can raise ErrorFired; the sender is always this instance.
            ErrorFired?.Invoke(this, error);
        }
    }
}
