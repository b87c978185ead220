/*
 * Reads, searches, counts, writes and deletes key records in one MongoDB collection and reports
 * failures through the ErrorFired event instead of throwing. Most read methods build a LINQ filter
 * on the collection and pass it to MasterQueryKeySchluessel, which runs it, drops entries that
 * fail MandantAndGroupCheck.Check, and may cut the result to a fixed size when the shared database
 * object says IsConstraint. Methods that work on assignments get a KeyZuordnungCollection from a
 * fresh MongoKeyZuordnung whose errors are relayed through this instance's event. Every public
 * query returns null, or long.MinValue for counts, after an error has been reported.
 */
using AutoMapper;
using MongoDB.Driver;
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeySchluessel
    {
        /// <summary>
        /// Name of the collection that GetCollection opens on every call; because the field is
        /// static and writable, changing it moves every method of every instance to another
        /// collection, including the drop in RemoveAll.
        /// </summary>
        internal static string CollectionName = @"keyschluessel";

        /// <summary>
        /// Starts with an empty handler, so raising the event without subscribers does not throw a
        /// NullReferenceException. Each catch block raises it with an error category and the
        /// exception message and then lets the method fall through to its failure return value.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Subscribed to the ErrorFired event of helper objects such as MongoKeyZuordnung and
        /// MongoKeyBarcode, so their errors reach this instance's subscribers with this object, not
        /// the helper, as sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        /// <summary>
        /// Drops the whole collection through its owning database, removing every key record at
        /// once rather than deleting documents one by one. MongoDB creates the collection again on
        /// the next insert, so later writes still work.
        /// </summary>
        public void RemoveAll()
        {
            // The catch clauses run from the specific driver exceptions down to Exception, so any
            // failure not matched above ends up reported as UnknownError; none of them rethrow.
            try
            {
                var col = GetCollection();
                col.Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }
        }

        /// <summary>
        /// Takes the lendable keys and wraps each one in a KeySchluesselExtended. If
        /// AlleAusleihbarenSchluessel has already reported an error and returned null,
        /// ConvertToExtended also returns null, so the caller sees null with only the inner error
        /// fired.
        /// </summary>
        public KeySchluesselExtendedCollection AlleAusleihbarenSchluesselExtended()
        {
            try
            {
                var erg = AlleAusleihbarenSchluessel();
                return ConvertToExtended(erg);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Selects keys marked lendable whose Bestand is strictly greater than
        /// KeyStandardSettings.MinBestandSchluessel, so a key whose stock equals that minimum is
        /// left out.
        /// </summary>
        public KeySchluesselCollection AlleAusleihbarenSchluessel()
        {
            try
            {
                // The query is only described here; the driver sends it to the server when
                // MasterQueryKeySchluessel enumerates it, so server and connection errors are
                // caught and reported there rather than in this method.
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(
                        e =>
                            e.Ausleihbar == true &&
                            e.Bestand > KeyStandardSettings.MinBestandSchluessel);
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Returns every visible key whose SyncId equals the given value, as a collection that can
        /// be empty; more than one match is kept in full.
        /// </summary>
        public KeySchluesselCollection SchluesselMitSyncid(string syncid)
        {
            try
            {
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(e => e.SyncId == syncid);
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Same filter as AlleAusleihbarenSchluessel but without the stock condition, so lendable
        /// keys with no stock are included.
        /// </summary>
        public KeySchluesselCollection AlleFreigegebenenSchluessel()
        {
            try
            {
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(
                        e =>
                            e.Ausleihbar == true);
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Finds keys whose Barcode equals the given text exactly. An empty result means no stored
        /// key that passes MandantAndGroupCheck.Check has that barcode; a result with more than one
        /// entry means the barcode appears on several records.
        /// </summary>
        public KeySchluesselCollection CheckForBarcode(string barcode)
        {
            try
            {
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(
                        e =>
                            e.Barcode == barcode);
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Selects documents whose Ausleihbar is false, the counterpart of
        /// AlleFreigegebenenSchluessel.
        /// </summary>
        public KeySchluesselCollection AlleGesperrteSchluessel()
        {
            try
            {
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(e => e.Ausleihbar == false);
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Matches only a Bestand of exactly zero; negative stock values are not part of the
        /// result.
        /// </summary>
        public KeySchluesselCollection NullBestandSchluessel()
        {
            try
            {
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(e => e.Bestand == 0);

                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }
            return null;
        }

        /// <summary>
        /// Loads every document of the collection into memory with Find(_ =&gt; true) and then
        /// applies the same visibility check, CheckForEmpty and size limit as
        /// MasterQueryKeySchluessel, without going through IQueryable.
        /// </summary>
        public KeySchluesselCollection AlleKeySchluessel()
        {
            var schluesselListe = new KeySchluesselCollection();

            try
            {
                var query = GetCollection().Find(_ => true).ToList();
                foreach (var erg in query)
                {
                    if (MandantAndGroupCheck.Check(erg))
                        schluesselListe.Add(erg.CheckForEmpty());
                }

                // The limit is applied after filtering, so it counts only visible keys. For
                // example, with 10 visible keys and NumberOfDataSets of 3, the first 3 are
                // returned; a count of zero gives an empty collection.
                return BaseSingle.GetDatabase().IsConstraint() 
                    ? new KeySchluesselCollection(schluesselListe.Take((int)BaseSingle.GetDatabase().NumberOfDataSets)) 
                    : schluesselListe;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// A null or empty search text returns null straight away without raising ErrorFired, which
        /// a caller cannot tell apart from the null returned after an error.
        /// </summary>
        public KeySchluesselCollection AlleSchluesselMit(String suche)
        {
            if (String.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                // A document matches when any one of the five text fields contains the search text
                // as a substring. For example, searching for 12 finds a key with Nummer A-120 as
                // well as one whose Bezeichnung includes 12.
                IQueryable<KeySchluessel> query = GetCollection().AsQueryable()
                    .Where(e =>
                        e.Bezeichnung.Contains(suche) ||
                        e.Art.Contains(suche) ||
                        e.Nummer.Contains(suche) ||
                        e.Praegung.Contains(suche) ||
                        e.Suffix.Contains(suche));
                return MasterQueryKeySchluessel(query);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Counts by downloading every document and counting on the client, with no visibility
        /// check or size limit, so the number can be larger than the size of AlleKeySchluessel.
        /// </summary>
        public long CountAllKeySchluessel()
        {
            try
            {
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            // long.MinValue can never be a real count, so callers can tell an error from a count
            // of zero.
            return long.MinValue;
        }

        /// <summary>
        /// Unlike CountAllKeySchluessel, the server does the counting here through CountDocuments,
        /// and there is no visibility check, so the result can differ from the size of
        /// NullBestandSchluessel.
        /// </summary>
        public Int64 CountAllKeySchluesselNullBestand()
        {
            try
            {
                var col = GetCollection();
                var filter = Builders<KeySchluessel>.Filter.Eq(s => s.Bestand, 0);
                return col.Find(filter).CountDocuments();
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }
            return long.MinValue;
        }

        /// <summary>
        /// Looks up one key by Id. It returns null when the id is null or empty, when no document
        /// has that Id, when the found key fails MandantAndGroupCheck.Check, or after an error;
        /// only the last case raises ErrorFired.
        /// </summary>
        public KeySchluessel LeseKeySchluessel(String zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }
            try
            {
                var col = GetCollection();
                var filter = Builders<KeySchluessel>.Filter.Eq(s => s.Id, zeiger);
                var list = col.Find(filter).ToList();
                if (list != null && list.Any())
                {
                    // Id is expected to be unique, so only the first document of the list is
                    // looked at.
                    var k = list.FirstOrDefault();
                    if (k != null)
                    {
                        return (MandantAndGroupCheck.Check(k)) ? k : null;
                    }
                }
                return null;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Treats RechterWert of each assignment as a key Id and loads the keys one by one, so a
        /// list of n assignments costs n separate queries. A null list gives null and an empty list
        /// gives an empty collection.
        /// </summary>
        public KeySchluesselCollection LeseSchluesselAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            var skList = new KeySchluesselCollection();
            if (zuordnungen == null) return null;

            foreach (var item in zuordnungen)
            {
                // An error inside LeseKeySchluessel is reported there and comes back as null, so
                // that assignment is skipped and the loop goes on with the rest.
                var k = LeseKeySchluessel(item.RechterWert);
                // Keys that fail IsValid or the visibility check are skipped. Two assignments that
                // point to the same Id add the same key twice.
                if (k != null && k.IsValid())
                {
                    if (MandantAndGroupCheck.Check(k))
                        skList.Add(k.CheckForEmpty());
                }
            }

            return skList;
        }

        /// <summary>
        /// Resolves the assignments of the given cylinder and turns them into the keys they point
        /// to, as a plain list without checked flags.
        /// </summary>
        public KeySchluesselCollection SchluesselEinesZylinders(KeyZylinder zylinder)
        {
            var mongoZuordnung = new MongoKeyZuordnung();
            // Must be subscribed before the query runs so that errors raised inside
            // MongoKeyZuordnung reach this instance's subscribers.
            mongoZuordnung.ErrorFired += FehlerAbfangen;
            var list = mongoZuordnung.SchluesselEinesZylinders(zylinder);
            if (list == null)
                return null;

            var slist = LeseSchluesselAusZuordnungen(list);
            return slist;
        }

        /// <summary>
        /// Deletes with DeleteOne, so at most one document with the given Id is removed. An Id that
        /// matches nothing deletes nothing and raises no event, because the result is not checked.
        /// </summary>
        public void LoescheKeySchluessel(String id)
        {
            try
            {
                var col = GetCollection();
                var filter = Builders<KeySchluessel>.Filter.Eq(s => s.Id, id);
                GetCollection().DeleteOne(filter);

                return;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }
        }

        /// <summary>
        /// Writes one key. With create set it always inserts; otherwise a key without Id is
        /// inserted and a key with Id replaces the stored document that has the same Id. Every path
        /// writes the record returned by MongoKeyHelper.UpdateRecord, not the argument itself.
        /// </summary>
        public void SchreibeKeySchluessel(KeySchluessel schluessel, Boolean create)
        {
            try
            {
                var col = GetCollection();
                if (create)
                {
                    // Inserting a key whose Id is already stored makes the server reject the
                    // duplicate key; that MongoWriteException is reported as MongoWriteError.
                    col.InsertOne(MongoKeyHelper.UpdateRecord(schluessel));
                    return;
                }

                else
                {
                    if (String.IsNullOrEmpty(schluessel.Id))
                    {
                        col.InsertOne(MongoKeyHelper.UpdateRecord(schluessel));
                        return;
                    }

                    else
                    {
                        var filter = Builders<KeySchluessel>.Filter.Eq(s => s.Id, schluessel.Id);
                        // ReplaceOne without upsert changes nothing when no document has this Id,
                        // so updating a deleted key neither throws nor inserts it again.
                        var replaceOneResult = col.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(schluessel));
                        return;
                    }
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }
        }

        /// <summary>
        /// Builds the full list of visible keys with each one marked as checked when the given
        /// locking system has an assignment for it; a null from the assignment query is passed on
        /// as null.
        /// </summary>
        public KeySchluesselCheckedCollection ZuordnungenSchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += FehlerAbfangen;
            var list = mongoZuordnung.SchluesselEinerSchliessanlage(schliessanlage);
            if (list == null)
                return null;

            var slist = ListeZugeordneterSchluessel(list);
            return slist;
        }

        /// <summary>
        /// Same as ZuordnungenSchluesselEinerSchliessanlage, but the checked flags come from the
        /// assignments of the given object.
        /// </summary>
        public KeySchluesselCheckedCollection ZuordnungenSchluesselEinesObjekts(KeyObjekt objekt)
        {
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += FehlerAbfangen;
            var list = mongoZuordnung.SchluesselEinesObjekts(objekt);
            if (list == null)
                return null;

            var slist = ListeZugeordneterSchluessel(list);
            return slist;
        }

        /// <summary>
        /// Same pattern with the assignments of the given key box.
        /// </summary>
        public KeySchluesselCheckedCollection ZuordnungenSchluesselEinesSchluesselkasten(KeySchluesselkasten schluesselkasten)
        {
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += FehlerAbfangen;
            var list = mongoZuordnung.SchluesselEinesSchluesselkastens(schluesselkasten);
            if (list == null)
                return null;

            var slist = ListeZugeordneterSchluessel(list);
            return slist;
        }

        /// <summary>
        /// Same pattern with the assignments of a cylinder. Unlike SchluesselEinesZylinders it
        /// returns all keys with checked flags, not just the assigned ones.
        /// </summary>
        public KeySchluesselCheckedCollection ZuordnungenSchluesselEinesZylinders(KeyZylinder zylinder)
        {
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += FehlerAbfangen;
            var list = mongoZuordnung.SchluesselEinesZylinders(zylinder);
            if (list == null)
                return null;

            var slist = ListeZugeordneterSchluessel(list);
            return slist;
        }

        /// <summary>
        /// The mapping copies the members of KeySchluessel to the members of the same name on
        /// KeySchluesselChecked. The configuration is built anew on each call, which happens once
        /// per call of ListeZugeordneterSchluessel.
        /// </summary>
        private static IMapper CreateMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeySchluessel, KeySchluesselChecked>();
            });
            return config.CreateMapper();
        }

        /// <summary>
        /// The result holds every valid, visible key, not just the assigned ones; IsChecked records
        /// whether an assignment points to it. For example, with stored keys A, B and C and one
        /// assignment for B, the result has three entries and only B is checked.
        /// </summary>
        public KeySchluesselCheckedCollection ListeZugeordneterSchluessel(KeyZuordnungCollection zuordnungen)
        {
            var skList = new KeySchluesselCheckedCollection();

            if (zuordnungen == null) return null;

            try
            {
                // The dictionary gives constant-time lookups by key Id in the loop below, instead
                // of searching the assignment list once per key.
                var query = KeyZuordnungHelper.ConvertToDictionary(zuordnungen);
                if (query == null)
                    return null;

                // AlleKeySchluessel already applies the size limit, so when IsConstraint is set,
                // assigned keys beyond that limit do not appear in the result at all.
                var erg = AlleKeySchluessel();
                var mapper = CreateMapper();
                foreach (var user in erg)
                {
                    if (user.IsValid())
                    {
                        var item = mapper.Map<KeySchluessel, KeySchluesselChecked>(user);
                        item.IsChecked = query.ContainsKey(user.Id);
                        if (MandantAndGroupCheck.Check(user))
                            skList.Add(item);
                    }
                }
                return skList;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Runs the given query, which is the point where the server is contacted, and keeps only
        /// entries that pass MandantAndGroupCheck.Check, storing the value returned by
        /// CheckForEmpty for each one. When the shared database object reports IsConstraint, only
        /// the first NumberOfDataSets of those entries are returned.
        /// </summary>
        public KeySchluesselCollection MasterQueryKeySchluessel(IQueryable<KeySchluessel> query)
        {
            if (query == null)
                return null;

            try
            {
                var skList = new KeySchluesselCollection();
                foreach (var erg in query)
                {
                    if (MandantAndGroupCheck.Check(erg))
                        skList.Add(erg.CheckForEmpty());
                }

                return BaseSingle.GetDatabase().IsConstraint()
                    ? new KeySchluesselCollection(skList.Take((int)BaseSingle.GetDatabase().NumberOfDataSets))
                    : skList;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, exc.Message));
            }

            return null;
        }

        /// <summary>
        /// Resolves the collection from the shared database object on every call, so all instances
        /// and methods work on the same store and name.
        /// </summary>
        private static IMongoCollection<KeySchluessel> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeySchluessel>(CollectionName);
        }

        /// <summary>
        /// Wraps each key of the collection in a KeySchluesselExtended and keeps only those that
        /// pass the visibility check again. A null input gives null, so errors from the preceding
        /// query stay visible to the caller as null.
        /// </summary>
        private KeySchluesselExtendedCollection ConvertToExtended(KeySchluesselCollection coll)
        {
            var skList = new KeySchluesselExtendedCollection();
            if (coll == null)
                return null;

            var obj = new MongoKeyBarcode();
            obj.ErrorFired += FehlerAbfangen;

            foreach (var req in coll)
            {
                var item = new KeySchluesselExtended(req);
                if (MandantAndGroupCheck.Check(req))
                    skList.Add(item);
            }
            return skList;
        }

        /// <summary>
        /// Lets outside code raise ErrorFired with this instance as sender, for example to pass on
        /// an error from another part of the program.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
