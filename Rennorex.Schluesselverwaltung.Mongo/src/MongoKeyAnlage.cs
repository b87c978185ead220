/*
 * Reads and writes key installations (KeyAnlage documents) in one MongoDB collection. Each
 * operation gets the collection through GetCollection. Read methods pass every document through
 * MandantAndGroupCheck.Check before returning it. Exceptions are not rethrown: they become a
 * KeyErrorEventArg raised on ErrorFired, and the method returns null or long.MinValue instead.
 * ZuordnungenAnlagenEinerLiegenschaft loads the assignments of a property through
 * MongoKeyZuordnung and passes them to ListeZugeordneterAnlagen, which maps every visible
 * installation to KeyAnlageChecked and marks the assigned ones. Callers must subscribe to
 * ErrorFired to tell a failure from a plain null result.
 */
using AutoMapper;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// An instance holds no data of its own besides the ErrorFired subscriber list, so several
    /// instances all work on the same collection.
    /// </summary>
    public class MongoKeyAnlage
    {
        /// <summary>
        /// The name of the collection for the key installations.
        /// </summary>
        internal static string CollectionName = "keyanlagen";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// The empty initial handler keeps the event field from being null, so the catch blocks can
        /// call Invoke directly even when nothing has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Fehler abfangen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Passes on errors from a nested MongoKeyZuordnung with this instance as sender, so
            // subscribers see them as coming from here.
            ErrorFired.Invoke(this, e);
        }

        /// <summary>
        /// Liefert alle Anlagen zum Suchtext
        /// </summary>
        /// <param name="suche">Suchtext</param>
        /// <returns></returns>
        public KeyAnlageCollection AlleAnlagenMit(string suche)
        {
            // Null or empty search text returns null without a query and without an event, which
            // is the same result a failure gives.
            if (string.IsNullOrEmpty(suche)) return null;
            try
            {
                // The driver turns this LINQ filter into a server-side query in which each
                // Contains is a case-sensitive substring match. For example, "berg" matches Ort
                // "Heidelberg" but not "Bergheim".
                var result = GetCollection().AsQueryable()
                    .Where(e => e.Bezeichnung.Contains(suche) || e.Kurzbezeichnung.Contains(suche)
                    || e.Adresse.Adresse1.Contains(suche) || e.Adresse.Adresse2.Contains(suche)
                    || e.Adresse.Name1.Contains(suche) || e.Adresse.Name2.Contains(suche)
                    || e.Adresse.Ort.Contains(suche) || e.Adresse.Postleitzahl.Contains(suche)
                    || e.Adresse.Land.Contains(suche));
                // The query runs only when MasterQueryKeyAnlagen enumerates it, and that method
                // catches its own errors. So a server failure is reported there and arrives here
                // as a null return, not as an exception.
                return MasterQueryKeyAnlagen(result);
            }
            catch (MongoWriteException mw)
            {
                // Each handler maps the exception type to a MongoErrorClasses category and keeps
                // only the message. The specific types come first because the general Exception
                // clause must stay last to compile.
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            // Reached only after one of the handlers above has raised ErrorFired.
            return null;
        }

        /// <summary>
        /// Liefert alle anlagen
        /// </summary>
        /// <returns></returns>
        public KeyAnlageCollection AlleKeyAnlagen()
        {
            try
            {
                var result = new KeyAnlageCollection();
                // Loads every document into memory and filters on the client, so memory use grows
                // with the total number of stored installations, not with the visible ones.
                foreach (var key in GetCollection().Find(_ => true).ToList())
                {
                    if (MandantAndGroupCheck.Check(key))
                    {
                        // Only installations that pass the check are kept, and each is passed
                        // through CheckForEmpty first.
                        result.Add(key.CheckForEmpty());
                    }
                }
                return result;
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Zähle alle vorhandenen KeyAnlage
        /// </summary>
        /// <returns></returns>
        public long CountAllKeyAnlage()
        {
            try
            {
                // Counts every stored document without MandantAndGroupCheck, after loading them
                // all. With 10 stored and 3 visible, this returns 10 while AlleKeyAnlagen returns
                // 3 items.
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            // long.MinValue marks a failure, so it cannot be mistaken for 0, the count of an empty
            // collection.
            return long.MinValue;
        }

        /// <summary>
        /// Liste zugeordneter Anlagen
        /// </summary>
        /// <param name="zuordnungen">Liste der Zuordnungen</param>
        /// <returns>Liste der gefundenen KeyAnlagen</returns>
        public KeyAnlageCollection LeseAnlagenAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            var result = new KeyAnlageCollection();
            // A null list returns null, while an empty list returns the empty collection created
            // above.
            if (zuordnungen == null) return null;
            try
            {
                foreach (var zuordnung in zuordnungen)
                {
                    // RechterWert is used as the installation Id, and each entry runs its own
                    // query. LeseKeyAnlage catches and reports its own errors and returns null, so
                    // a failed lookup skips that entry and the loop goes on.
                    var holeKeyAnlage = LeseKeyAnlage(zuordnung.RechterWert);
                    // Skips Ids that are not found, that fail MandantAndGroupCheck or that fail
                    // IsValid. Unlike AlleKeyAnlagen, the kept items are not passed through
                    // CheckForEmpty.
                    if (holeKeyAnlage != null && holeKeyAnlage.IsValid())
                    {
                        result.Add(holeKeyAnlage);
                    }
                }
                return result;
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Löschen aller Collections
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection with its indexes, for every Mandant, with no
                // MandantAndGroupCheck. A later insert creates the collection again.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        /// <summary>
        /// Liest eine Anlage
        /// </summary>
        /// <param name="zeiger">Liest eine Anlage aufgrund der Id</param>
        /// <returns>gefundene Anlage</returns>
        public KeyAnlage LeseKeyAnlage(string zeiger)
        {
            // A null or empty Id returns null without a query or an event.
            if (string.IsNullOrEmpty(zeiger)) return null;
            try
            {
                // Builds an equality filter on the Id property, so at most the documents with
                // exactly this Id come back.
                var filter1 = Builders<KeyAnlage>.Filter.Eq(s => s.Id, zeiger);
                var result = GetCollection().Find(filter1).ToList();
                if (result != null && result.Any())
                {
                    var key = result.FirstOrDefault();
                    if (key != null)
                    {
                        // An installation that fails MandantAndGroupCheck gives the same null as
                        // one that does not exist, so callers cannot tell the two apart.
                        return MandantAndGroupCheck.Check(key) ? key : null;
                    }
                }
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// löscht eine KeyAnlage
        /// </summary>
        /// <param name="id">die Id der zu löschenden KeyAnlage</param>
        public void LoescheKeyAnlage(string id)
        {
            try
            {
                var collection = GetCollection();
                // The delete runs without MandantAndGroupCheck and ignores the result. An Id that
                // matches nothing deletes nothing and raises no event.
                var filter1 = Builders<KeyAnlage>.Filter.Eq(s => s.Id, id);
                collection.DeleteOne(filter1);
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        /// <summary>
        /// schreib eine Anlage
        /// </summary>
        /// <param name="anlage">zu schreibende Anlage</param>
        public void SchreibeKeyAnlage(KeyAnlage anlage, bool create)
        {
            try
            {
                var collection = GetCollection();
                // With create true, the record is always inserted. With create false, an empty Id
                // means insert and any other Id means replace. UpdateRecord is applied only on the
                // insert paths.
                if (!create)
                {
                    // create false bedeutet, wenn Id leer, dann neuanlage, ansonsten update
                    if (string.IsNullOrEmpty(anlage.Id))
                    {
                        // Die Anlage anlegen
                        collection.InsertOne(anlage.UpdateRecord());
                    }
                    else
                    {
                        // Die Anlage überschreiben
                        var filter1 = Builders<KeyAnlage>.Filter.Eq(s => s.Id, anlage.Id);
                        // Replaces the whole stored document with anlage as passed, so any field
                        // left unset in anlage is overwritten. No upsert is requested, so an Id
                        // that is not stored writes nothing and raises no error.
                        collection.ReplaceOne(filter1, anlage);
                    }
                }
                else
                {
                    // auch nur bei neuanlage
                    collection.InsertOne(anlage.UpdateRecord());
                }
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
        }

        /// <summary>
        /// Zuordnung anlagen zu einer Liegenschaft anzeigen
        /// </summary>
        /// <param name="liegenschaft">die zu prüfende Liegenschaft</param>
        /// <returns>mit der Zuordnung zu einer Liegenschaft</returns>
        public KeyAnlageCheckedCollection ZuordnungenAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            try
            {
                // A new MongoKeyZuordnung is made on each call, and FehlerAbfangen forwards its
                // errors to this instance's subscribers.
                var zuordMethods = new MongoKeyZuordnung();
                zuordMethods.ErrorFired += FehlerAbfangen;
                KeyZuordnungCollection zuordnung = zuordMethods.AnlagenEinerLiegenschaft(liegenschaft);
                if (zuordMethods == null) return null;
                // If the assignment lookup gives null, ListeZugeordneterAnlagen returns null as
                // well.
                return ListeZugeordneterAnlagen(zuordnung);
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Erstelle Mapper
        /// </summary>
        /// <returns>Mapper</returns>
        private static IMapper CreateMapper()
        {
            // Builds a new configuration on every call. It copies the properties of KeyAnlage that
            // have matching names in KeyAnlageChecked; IsChecked is set by the caller afterwards.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyAnlage, KeyAnlageChecked>();
            });

            return config.CreateMapper();
        }

        /// <summary>
        /// Liste der Anlagen die aufgrund der Geschäftsstellen Zuordnung
        /// angezeigt werden dürfen, inkl. der zugeordneten Anlagen
        /// </summary>
        /// <param name="zuordnungen">Zuordnungen der Anlagezu einer Liegenschaft</param>
        /// <returns>Anzeigbare Anlagen</returns>
        public KeyAnlageCheckedCollection ListeZugeordneterAnlagen(KeyZuordnungCollection zuordnungen)
        {
            var result = new KeyAnlageCheckedCollection();

            // A null list returns null, even though an empty result was already created above.
            if (zuordnungen == null) return null;

            try
            {
                // Only the keys of this dictionary are used, and they are compared with
                // installation Ids below.
                Dictionary<string, string> AnzeigePersonenDict = zuordnungen.ConvertToDictionary();

                if (AnzeigePersonenDict == null) return null;

                // This list is already filtered by MandantAndGroupCheck and passed through
                // CheckForEmpty. If the load fails it reports the error itself and returns null,
                // and the loop over null then ends in the general catch, raising a second event.
                var anlagen = AlleKeyAnlagen();

                var mapper = CreateMapper();

                foreach (var person in anlagen)
                {
                    if (person.IsValid())
                    {
                        // Every valid, visible installation is returned, whether or not it is
                        // assigned. For example, with keys "a1" and "a3" and installations a1 and
                        // a2, a1 gets IsChecked true and a2 gets false.
                        var neuAnlage = mapper.Map<KeyAnlageChecked>(person);
                        neuAnlage.IsChecked = AnzeigePersonenDict.ContainsKey(person.Id);
                        // Repeats the visibility check already applied by AlleKeyAnlagen, so any
                        // installation that reaches this point passes it.
                        if (MandantAndGroupCheck.Check(person))
                        {
                            // nur bei Mandant und Gruppe Check übereinstimmend in die Liste
                            // übernehmen
                            result.Add(neuAnlage);
                        }
                    }
                }
                return result;
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Query auf Keyanlagen
        /// </summary>
        /// <param name="query">Die anzuwendende query</param>
        /// <returns></returns>
        public KeyAnlageCollection MasterQueryKeyAnlagen(IQueryable<KeyAnlage> query)
        {
            // A null query returns null without raising an event.
            if (query == null) return null;
            try
            {
                var result = new KeyAnlageCollection();
                // Enumerating runs the query on the server, so connection or timeout errors from
                // the driver come up inside this loop and are caught below.
                foreach (var key in query)
                {
                    if (MandantAndGroupCheck.Check(key))
                    {
                        result.Add(key.CheckForEmpty());
                    }
                }
                return result;
            }
            catch (MongoWriteException mw)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mw.Message));
            }
            catch (MongoWriteConcernException wc)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wc.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ce)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ce.Message));
            }
            catch (Exception e)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Mongo Datenbank holen
        /// </summary>
        /// <returns></returns>
        private static IMongoCollection<KeyAnlage> GetCollection()
        {
            // The collection handle is fetched again from BaseSingle on every call and is not
            // cached in this class.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyAnlage>(CollectionName);
        }

        /// <summary>
        /// Ereignis feuern
        /// </summary>
        /// <param name="error"></param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Lets other code raise ErrorFired with this instance as sender, as the internal catch
            // blocks do.
            ErrorFired?.Invoke(this, error);
        }
    }
}
