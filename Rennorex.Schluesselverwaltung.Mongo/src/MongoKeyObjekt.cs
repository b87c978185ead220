/*
 * Stores, searches and deletes KeyObjekt documents in one MongoDB collection. Every read path
 * filters results through MandantAndGroupCheck.Check, and the list reads also pass each hit
 * through CheckForEmpty. No method lets a driver exception escape. Each one catches it, raises
 * ErrorFired with a MongoErrorClasses category and the message, and then returns null,
 * long.MinValue or nothing. All access goes through GetCollection, which looks the collection up
 * by CollectionName on every call. The assignment-based methods read from MongoKeyZuordnung,
 * forward its errors, and use AutoMapper to build KeyObjektChecked lists.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Data-access class for KeyObjekt documents that reports failures through an event instead of
    /// exceptions. Callers must subscribe to ErrorFired and treat a null or sentinel return as a
    /// possible error.
    /// </summary>
    public class MongoKeyObjekt
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Starting with an empty handler lets every method raise the event directly. Subscribers
        /// are then called after the built-in no-op.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Raised without a null check; the event starts with an empty handler, so it is never
            // null. OnEventFired is the checked variant.
            this.ErrorFired(this, e);
        }

        /// <summary>
        /// Loads every document into memory and keeps only those that pass the mandant and group
        /// check. An empty collection means nothing matched, while null means an error was already
        /// reported on ErrorFired.
        /// </summary>
        public KeyObjektCollection AlleKeyObjekte()
        {
            KeyObjektCollection liste = new KeyObjektCollection();

            try
            {
                // The always-true filter fetches the whole collection in one ToList, so memory use
                // grows with the number of stored documents.
                foreach (KeyObjekt obj in GetCollection().Find(_ => true).ToList())
                {
                    if (MandantAndGroupCheck.Check(obj))
                    {
                        // The stored object is not added as it is. CheckForEmpty is applied first,
                        // and its result is what callers receive.
                        liste.Add(obj.CheckForEmpty());
                    }
                }

                return liste;
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Drops the whole collection rather than deleting documents one by one. No mandant or
        /// group check is applied, so entries of every mandant are removed. Later writes through
        /// GetCollection work against a fresh collection.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                var d = GetCollection().Database;
                d.DropCollection(MongoKeyObjekt.CollectionName);
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// A null or empty search string returns null without touching the database, the same value
        /// an error would return.
        /// </summary>
        public KeyObjektCollection AlleObjekteMit(string suche)
        {
            if (String.IsNullOrEmpty(suche))
            {
                return null;
            }

            try
            {
                // Builds only a query description here. It runs when MasterQueryKeyObjekte
                // enumerates it, so server errors are caught and reported there. A document
                // matches when any one of the listed fields contains the search text.
                var query = GetCollection().AsQueryable().Where(e =>
                    e.Bezeichnung.Contains(suche) ||
                    e.Kurzbezeichnung.Contains(suche) ||
                    e.Typ.Contains(suche) ||
                    e.Adresse.Adresse1.Contains(suche) ||
                    e.Adresse.Adresse2.Contains(suche) ||
                    e.Adresse.Name1.Contains(suche) ||
                    e.Adresse.Name2.Contains(suche) ||
                    e.Adresse.Ort.Contains(suche) ||
                    e.Adresse.Postleitzahl.Contains(suche) ||
                    e.Adresse.Land.Contains(suche));
                return this.MasterQueryKeyObjekte(query);
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Counts every stored document, with no mandant or group filter, so the result can exceed
        /// the size of AlleKeyObjekte. All documents are loaded into memory before counting.
        /// </summary>
        public long CountAllKeyObjekt()
        {
            try
            {
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // long.MinValue is the error sentinel. Zero is a valid count, so callers must compare
            // against long.MinValue.
            return long.MinValue;
        }

        /// <summary>
        /// Looks up one document by Id. Null comes back when the id is empty, when nothing matches,
        /// when the check fails, or after a reported error. ErrorFired is raised only in the last
        /// case.
        /// </summary>
        public KeyObjekt LeseKeyObjekt(string zeiger)
        {
            if (String.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                // The equality filter on Id makes at most one match expected, so only the first
                // element is used.
                FilterDefinition<KeyObjekt> filter = Builders<KeyObjekt>.Filter.Eq(s => s.Id, zeiger);
                List<KeyObjekt> liste = GetCollection().Find(filter).ToList();

                if (liste != null && liste.Any())
                {
                    var obj = liste.FirstOrDefault();
                    if (obj != null)
                    {
                        // Unlike the list methods, the single object is returned without
                        // CheckForEmpty.
                        return MandantAndGroupCheck.Check(obj) ? obj : null;
                    }
                }

                return null;

            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Resolves each assignment's RechterWert through LeseKeyObjekt, one database round trip
        /// per entry. A failed read is reported by LeseKeyObjekt and yields null, so only that
        /// entry is skipped and the rest are still returned.
        /// </summary>
        public KeyObjektCollection LeseObjekteAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            if (zuordnungen == null)
            {
                return null;
            }

            KeyObjektCollection liste = new KeyObjektCollection();

            foreach (KeyZuordnung zuordnung in zuordnungen)
            {
                KeyObjekt obj = this.LeseKeyObjekt(zuordnung.RechterWert);

                // Keeps only objects that exist, pass IsValid and pass the check. Each is
                // normalized the same way as in AlleKeyObjekte.
                if (obj != null && obj.IsValid() && MandantAndGroupCheck.Check(obj))
                {
                    liste.Add(obj.CheckForEmpty());
                }
            }

            return liste;
        }

        /// <summary>
        /// Removes at most one document whose Id equals id. An id that matches nothing deletes
        /// nothing and reports no error. No mandant or group check is made before deleting.
        /// </summary>
        public void LoescheKeyObjekt(string id)
        {
            try
            {
                GetCollection();
                FilterDefinition<KeyObjekt> filter = Builders<KeyObjekt>.Filter.Eq(s => s.Id, id);
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }


        /// <summary>
        /// With create true, the record is always inserted. With create false, an empty Id inserts
        /// and any other Id replaces the stored document. For example, create false with Id ""
        /// inserts a new record. In every case MongoKeyHelper.UpdateRecord(objekt) is what gets
        /// written.
        /// </summary>
        public void SchreibeKeyObjekt(KeyObjekt objekt, bool create)
        {
            try
            {
                var collection = GetCollection();

                if (!create)
                {
                    // A null objekt throws here on the update path. The last catch reports it as
                    // UnknownError.
                    if (string.IsNullOrEmpty(objekt.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(objekt));
                    }
                    else
                    {
                        FilterDefinition<KeyObjekt> filter = Builders<KeyObjekt>.Filter.Eq(s => s.Id, objekt.Id);
                        // ReplaceOne is called without upsert options, so an Id that matches no
                        // document writes nothing and raises no error.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(objekt));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(objekt));
                }
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Fetches the assignments of the given KeyAnlage and returns all permitted objects, each
        /// marked with whether it is assigned.
        /// </summary>
        public KeyObjektCheckedCollection ZuordnungenObjekteEinerAnlage(KeyAnlage anlage)
        {
            var datenbank = new MongoKeyZuordnung();
            // Subscribing before the call makes errors from MongoKeyZuordnung reappear on this
            // instance's ErrorFired, with this instance as sender.
            datenbank.ErrorFired += FehlerAbfangen;

            var rechterwerte = datenbank.ObjekteEinerAnlage(anlage);

            if (datenbank == null)
            {
                return null;
            }

            // If the assignment lookup yields null, ListeZugeordneterObjekte returns null as well.
            return this.ListeZugeordneterObjekte(rechterwerte);
        }

        /// <summary>
        /// Builds a fresh AutoMapper configuration on each call. It maps KeyObjekt onto
        /// KeyObjektChecked by AutoMapper's member-name conventions.
        /// </summary>
        private static IMapper CreateMapper()
        {
            MapperConfiguration configx = new MapperConfiguration(cfg => cfg.CreateMap<KeyObjekt, KeyObjektChecked>());
            return configx.CreateMapper();
        }

        /// <summary>
        /// Returns every valid, permitted object rather than only the assigned ones. IsChecked
        /// marks those whose Id is a key of the assignment dictionary. For example, with stored
        /// objects A, B and C and only B's Id in the dictionary, the result has three entries and
        /// only B is checked.
        /// </summary>
        public KeyObjektCheckedCollection ListeZugeordneterObjekte(KeyZuordnungCollection zuordnungen)
        {

            KeyObjektCheckedCollection liste = new KeyObjektCheckedCollection();

            if (zuordnungen == null)
            {
                return null;
            }

            try
            {
                // The dictionary turns each per-object membership test into a key lookup instead
                // of a scan over the assignments.
                var cache = Schluesselverwaltung.Entitaeten.KeyZuordnungHelper.ConvertToDictionary(zuordnungen);

                if (cache == null)
                {
                    return null;
                }

                // If this load fails, it raises its own error event and returns null. The loop
                // below then throws on the null, and the last catch reports that as UnknownError
                // before the method returns null.
                KeyObjektCollection alle = this.AlleKeyObjekte();

                IMapper mapper = CreateMapper();

                foreach (KeyObjekt obj in alle)
                {
                    if (obj.IsValid())
                    {
                        KeyObjektChecked checked_ = mapper.Map<KeyObjekt, KeyObjektChecked>(obj);

                        // IsChecked is set before the check, so objects rejected by the check are
                        // mapped but never returned.
                        checked_.IsChecked = cache.ContainsKey(obj.Id);

                        if (MandantAndGroupCheck.Check(obj))
                        {
                            liste.Add(checked_);
                        }
                    }
                }

                return liste;
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Runs any queryable built over this collection. Enumerating it executes the query on the
        /// server, so connection and timeout failures surface inside this try block. Hits are
        /// filtered and normalized exactly as in AlleKeyObjekte.
        /// </summary>
        public KeyObjektCollection MasterQueryKeyObjekte(IQueryable<KeyObjekt> query)
        {
            if (query == null)
            {
                return null;
            }

            try
            {
                var liste = new KeyObjektCollection();

                foreach (KeyObjekt obj in query)
                {
                    if (MandantAndGroupCheck.Check(obj))
                    {
                        liste.Add(obj.CheckForEmpty());
                    }
                }

                return liste;
            }
            catch (MongoWriteException mwe)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwe.Message));
            }
            catch (MongoWriteConcernException wce)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wce.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Shared by GetCollection and RemoveAll. The field is static and not readonly, so changing
        /// it redirects every instance's reads, writes and drops to another collection.
        /// </summary>
        internal static string CollectionName = "keyobjekte";

        /// <summary>
        /// Return the collection.
        /// </summary>
        /// <returns>The IMongoCollection.</returns>
        [SuppressMessage(
            "Design",
            "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Method does not change state.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "Reviewed.")]
        private static IMongoCollection<KeyObjekt> GetCollection()
        {
            // Resolves the collection from BaseSingle's database on every call. This class keeps
            // no collection reference between calls.
            IMongoCollection<KeyObjekt> items = BaseSingle.GetDatabase().MongoStore.GetCollection<KeyObjekt>(CollectionName);

            return items;
        }

        /// <summary>
        /// Lets outside code raise ErrorFired with this instance as sender, for example to forward
        /// errors from another data-access object.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            if (this.ErrorFired != null)
            {
                this.ErrorFired(this, error);
            }
        }
    }
}
