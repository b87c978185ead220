/*
 * Reads, searches, counts, writes and deletes key cylinder documents in one MongoDB collection,
 * and reports every failure through the ErrorFired event instead of throwing. Most read methods
 * build a LINQ query and hand it to MasterQueryKeyZylinder, which runs it, keeps only documents
 * that pass MandantAndGroupCheck and caps the result when the database reports a constraint. The
 * assignment-based methods ask a MongoKeyZuordnung instance for assignments, forward its errors
 * through FehlerAbfangen, and then either load each referenced cylinder or flag every cylinder as
 * assigned or not. Each method maps exception types to one of five error codes and returns null,
 * long.MinValue or nothing.
 */
using AutoMapper;
using System;
using System.Linq;

using MongoDB.Driver;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyZylinder
    {
        /// <summary>
        /// Name of the collection that every method reaches through GetCollection; it is static and
        /// not readonly, so assigning it redirects all reads, writes and RemoveAll at once.
        /// </summary>
        internal static string CollectionName = "keyzylinder";
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Starts with an empty delegate, so the catch blocks can call ErrorFired directly without
        /// a null check even when nobody has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Handler attached to MongoKeyZuordnung instances, so their errors reach subscribers of
        /// this class with this object as the sender and the original error argument unchanged.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Drops the whole collection through the database that owns it, which removes every
        /// cylinder document at once; failures fire an event and the method simply returns.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException ex)
            {
                // Error codes follow one scheme throughout this class: E1025 for write errors,
                // E1026 for write concern errors, E1027 for timeouts, E1028 for connection errors
                // and E1279 for anything else, caught last by the general Exception clause.
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return;
            }
        }

        /// <summary>
        /// Returns the cylinders that can be lent out right now, or null after an error event.
        /// </summary>
        public KeyZylinderCollection AlleAusleihbareZylinder()
        {
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    // Three conditions must all hold: lendable, not reserved, and stock strictly
                    // above the minimum. For example, with MinBestandZylinder set to 2, a cylinder
                    // with Bestand 2 is left out and one with Bestand 3 is kept.
                    query = GetCollection().AsQueryable().Where(e => e.Ausleihbar == true && e.Bestand > KeyStandardSettings.MinBestandZylinder && e.Reserve == false);
                }
                // The query is only built here; it runs on the server when MasterQueryKeyZylinder
                // enumerates it, so errors during execution are reported by that method, and these
                // catch blocks cover building the query.
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Returns cylinders whose SyncId equals the argument exactly, after the same mandant check
        /// and cap as the other query methods.
        /// </summary>
        public KeyZylinderCollection ZylinderMitSyncid(string syncid)
        {
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    query = GetCollection().AsQueryable().Where(e => e.SyncId == syncid);
                }
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }


        /// <summary>
        /// Selects on the Ausleihbar flag alone, so unlike AlleAusleihbareZylinder it also returns
        /// reserved cylinders and cylinders with low stock.
        /// </summary>
        public KeyZylinderCollection AlleFreigegebenenZylinder()
        {
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    query = GetCollection().AsQueryable().Where(e => e.Ausleihbar == true);
                }
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// The counterpart of AlleFreigegebenenZylinder: it uses the same flag with the opposite
        /// value, so a cylinder passing the mandant check appears in exactly one of the two lists,
        /// subject to the cap.
        /// </summary>
        public KeyZylinderCollection AlleGesperrteZylinder()
        {
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    query = GetCollection().AsQueryable().Where(e => e.Ausleihbar == false);
                }
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Loads every document into memory with an always-true filter and then applies the mandant
        /// check and the cap itself, the same post-processing that MasterQueryKeyZylinder applies
        /// to a query.
        /// </summary>
        public KeyZylinderCollection AlleKeyZylinder()
        {
            var r = new KeyZylinderCollection();
            try
            {
                var liste = GetCollection().Find(_ => true).ToList();
                foreach (var item in liste)
                {
                    if (MandantAndGroupCheck.Check(item))
                    {
                        r.Add(item);
                    }
                }
                // With a constraint active, only the first NumberOfDataSets checked cylinders are
                // returned, in the order the server delivered them. For example, if 10 pass the
                // check and the limit is 5, the caller gets the first 5; a limit of 0 yields an
                // empty collection.
                if (BaseSingle.GetDatabase().IsConstraint())
                {
                    var alle = new KeyZylinderCollection(r.Take((int)BaseSingle.GetDatabase().NumberOfDataSets));
                    return alle;
                }
                return r;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Returns reserved cylinders regardless of the lendable flag or stock.
        /// </summary>
        public KeyZylinderCollection AlleReservierteZylinder()
        {
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    query = GetCollection().AsQueryable().Where(e => e.Reserve == true);
                }
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Free-text search across the cylinder and its location; a null or empty term returns null
        /// at once without querying and without firing an event.
        /// </summary>
        public KeyZylinderCollection AlleZylinderMit(string suche)
        {
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                IQueryable<KeyZylinder> query = null;
                {
                    // A document matches if any of eleven text fields contains the term as a
                    // substring. For example, "berg" matches a cylinder whose Standort.Ort is
                    // "Heidelberg" even if no other field contains it.
                    query = GetCollection().AsQueryable().Where(e => (
                        e.Bezeichnung.Contains(suche) ||
                        e.Besonderheiten.Contains(suche) ||
                        e.Faerbung.Contains(suche) ||
                        e.Typ.Contains(suche) ||
                        e.Standort.Adresse1.Contains(suche) ||
                        e.Standort.Adresse2.Contains(suche) ||
                        e.Standort.Name1.Contains(suche) ||
                        e.Standort.Name2.Contains(suche) ||
                        e.Standort.Ort.Contains(suche) ||
                        e.Standort.Postleitzahl.Contains(suche) ||
                        e.Standort.Land.Contains(suche)
                        ));
                }
                return MasterQueryKeyZylinder(query);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Counts by downloading every document and counting the list in memory. It skips the
        /// mandant check and the cap, so the result can be larger than the number of entries
        /// AlleKeyZylinder returns.
        /// </summary>
        public long CountAllKeyZylinder()
        {
            try
            {
                var liste = GetCollection().Find(_ => true).ToList();
                return liste.Count();
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
            // Reached only after a caught exception; long.MinValue keeps a failure distinct from a
            // real count of 0, so callers must test for it before using the number.
            return long.MinValue;
        }

        /// <summary>
        /// Counts on the server the documents whose Bestand equals exactly 0. Negative stock is not
        /// counted, no mandant check is applied, and a failure also returns long.MinValue.
        /// </summary>
        public long CountAllKeyZylinderNullBestand()
        {
            try
            {
                var collection = GetCollection();
                var filter = Builders<KeyZylinder>.Filter.Eq(s => s.Bestand, 0);
                return collection.Find(filter).CountDocuments();
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
            return long.MinValue;
        }

        /// <summary>
        /// Looks up one cylinder by Id. It returns null for an empty Id, for no match, for a
        /// cylinder that fails the mandant check, and after an error, so callers cannot tell these
        /// cases apart from the return value alone; only the error case also fires an event.
        /// </summary>
        public KeyZylinder LeseKeyZylinder(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }
            try
            {
                var collection = GetCollection();
                var filter = Builders<KeyZylinder>.Filter.Eq(s => s.Id, zeiger);
                var kz = collection.Find(filter).ToList();
                if (kz != null)
                {
                    if (kz.Any())
                    {
                        // Only the first match is used if more than one document shares the Id.
                        var z = kz.FirstOrDefault();
                        if (z != null)
                        {
                            if (MandantAndGroupCheck.Check(z))
                            {
                                return z;
                            }
                            return null;
                        }
                    }
                }
                return null;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Loads the cylinder named by each assignment's RechterWert, issuing one lookup per entry.
        /// A null collection returns null, while an empty one returns an empty collection.
        /// </summary>
        public KeyZylinderCollection LeseZylinderAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            var r = new KeyZylinderCollection();
            if (zuordnungen == null)
            {
                return null;
            }
            // There is no try block of its own: LeseKeyZylinder catches its own errors, fires the
            // event and returns null, so a failed lookup just drops that entry from the result.
            foreach (var item in zuordnungen)
            {
                var zy = LeseKeyZylinder(item.RechterWert);
                if (zy != null)
                {
                    // Entries that fail IsValid are dropped even though the lookup succeeded; the
                    // mandant check repeats the one already done inside LeseKeyZylinder.
                    if (zy.IsValid() && MandantAndGroupCheck.Check(zy))
                    {
                        r.Add(zy);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Same as LeseZylinderAusZuordnungen but reads the cylinder Id from LinkerWert, and wraps
        /// the loop so that an error outside the lookups fires an event and returns null.
        /// </summary>
        public KeyZylinderCollection LeseZylinderAusZuordnungenLinks(KeyZuordnungCollection zuordnungen)
        {
            var r = new KeyZylinderCollection();
            if (zuordnungen == null)
            {
                return null;
            }
            try
            {
                foreach (var item in zuordnungen)
                {
                    var zy = LeseKeyZylinder(item.LinkerWert);
                    if (zy != null)
                    {
                        if (zy.IsValid() && MandantAndGroupCheck.Check(zy))
                        {
                            r.Add(zy);
                        }
                    }
                }
                return r;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Deletes at most one document with the given Id. If nothing matches, nothing is removed
        /// and no event is fired.
        /// </summary>
        public void LoescheKeyZylinder(string id)
        {
            try
            {
                var collection = GetCollection();
                var filter = Builders<KeyZylinder>.Filter.Eq(s => s.Id, id);
                collection.DeleteOne(filter);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
        }

        /// <summary>
        /// Every write first passes the cylinder through MongoKeyHelper.UpdateRecord, and the value
        /// that method returns is what gets stored.
        /// </summary>
        public void SchreibeKeyZylinder(KeyZylinder zylinder, bool create)
        {
            try
            {
                var collection = GetCollection();
                // With create set to false, an empty Id means a new record to insert, and a
                // non-empty Id replaces the stored document with that Id. Without upsert, a
                // replace that finds no match writes nothing and raises no event. A null cylinder
                // on this path fails when Id is read and is reported as E1279.
                if (create == false)
                {
                    if (String.IsNullOrEmpty(zylinder.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(zylinder));
                    }
                    else
                    {
                        var filter = Builders<KeyZylinder>.Filter.Eq(s => s.Id, zylinder.Id);
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(zylinder));
                    }
                }
                else
                {
                    // With create set to true, the cylinder is always inserted, whatever its Id
                    // holds.
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(zylinder));
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
        }

        /// <summary>
        /// Returns every cylinder with IsChecked marking those assigned to the given locking
        /// system, or null if the assignment lookup returns null.
        /// </summary>
        public KeyZylinderCheckedCollection ZuordnungenZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            var dbpipe = new MongoKeyZuordnung();
            // Subscribes before the call so errors raised inside MongoKeyZuordnung reach this
            // class's subscribers; the handler is attached to a new instance on every call.
            dbpipe.ErrorFired += FehlerAbfangen;
            var liste = dbpipe.ZylinderEinerSchliessanlage(schliessanlage);
            if (liste == null)
            {
                return null;
            }
            var basepipe = ListeZugeordneterZylinder(liste);
            return basepipe;
        }

        /// <summary>
        /// Unlike the two Zuordnungen methods, this returns only the cylinders assigned to the key,
        /// resolved through LinkerWert, and without any IsChecked flag.
        /// </summary>
        public KeyZylinderCollection ZylinderEinesSchluessels(KeySchluessel schluessel)
        {
            var dbpipe = new MongoKeyZuordnung();
            dbpipe.ErrorFired += FehlerAbfangen;
            var liste = dbpipe.ZylinderEinesSchluessels(schluessel);
            if (liste == null)
            {
                return null;
            }
            var basepipe = LeseZylinderAusZuordnungenLinks(liste);
            return basepipe;
        }

        /// <summary>
        /// Works like ZuordnungenZylinderEinerSchliessanlage, but the assignments come from the
        /// given door.
        /// </summary>
        public KeyZylinderCheckedCollection ZuordnungenZylinderEinerTuer(KeyTuer tuer)
        {
            var dbpipe = new MongoKeyZuordnung();
            dbpipe.ErrorFired += FehlerAbfangen;
            var liste = dbpipe.ZylinderEinerTuer(tuer);
            if (liste == null)
            {
                return null;
            }
            var basepipe = ListeZugeordneterZylinder(liste);
            return basepipe;
        }

        /// <summary>
        /// Builds a fresh mapping configuration on every call that copies same-named members from
        /// KeyZylinder to KeyZylinderChecked; ListeZugeordneterZylinder calls it once per
        /// invocation.
        /// </summary>
        static AutoMapper.IMapper CreateMapper()
        {
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyZylinder, KeyZylinderChecked>();
            });

            return config.CreateMapper();
        }

        /// <summary>
        /// Marks cylinders as assigned by checking whether their Id is a key in the dictionary made
        /// from the assignments. For example, with assignments naming A and C and stored cylinders
        /// A, B and C, the result is A checked, B unchecked and C checked.
        /// </summary>
        public KeyZylinderCheckedCollection ListeZugeordneterZylinder(KeyZuordnungCollection zuordnungen)
        {
            var r = new KeyZylinderCheckedCollection();
            if (zuordnungen == null)
            {
                return null;
            }
            try
            {
                var tn = KeyZuordnungHelper.ConvertToDictionary(zuordnungen);
                if (tn == null)
                {
                    return null;
                }
                // The base list comes from AlleKeyZylinder, so it is already mandant-filtered and
                // capped, and only those cylinders can appear. If that call fails it fires its own
                // event and returns null; iterating null then raises a second event with E1279,
                // and this method returns null.
                var master = AlleKeyZylinder();
                var mapper = CreateMapper();
                foreach (var line in master)
                {
                    if (line.IsValid())
                    {
                        var kzl = mapper.Map<KeyZylinder, KeyZylinderChecked>(line);
                        // IsChecked is set on the mapped copy, so the cylinder objects from
                        // AlleKeyZylinder stay unchanged.
                        kzl.IsChecked = tn.ContainsKey(line.Id);
                        if (MandantAndGroupCheck.Check(line))
                        {
                            r.Add(kzl);
                        }
                    }
                }
                return r;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Runs a query built by the other read methods and applies the shared rules: a null query
        /// returns null, only documents that pass MandantAndGroupCheck are kept, and a capped
        /// result is returned when the database reports a constraint.
        /// </summary>
        public KeyZylinderCollection MasterQueryKeyZylinder(IQueryable<KeyZylinder> query)
        {
            if (query == null)
            {
                return null;
            }
            try
            {
                var r = new KeyZylinderCollection();
                // Enumerating the IQueryable is what sends the query to the server, so connection
                // and timeout errors surface in this loop and are caught below.
                foreach (var s in query)
                {
                    if (MandantAndGroupCheck.Check(s))
                    {
                        r.Add(s);
                    }
                }
                if (BaseSingle.GetDatabase().IsConstraint())
                {
                    var alle = new KeyZylinderCollection(r.Take((int)BaseSingle.GetDatabase().NumberOfDataSets));
                    return alle;
                }
                return r;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, ex.Message));
                return null;
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, ex.Message));
                return null;
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, ex.Message));
                return null;
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, ex.Message));
                return null;
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Looks up the database and collection on every call, so each method always works against
        /// whatever database BaseSingle currently supplies and the current CollectionName.
        /// </summary>
        static IMongoCollection<KeyZylinder> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyZylinder>(CollectionName);
        }


        /// <summary>
        /// Lets outside code raise ErrorFired with this object as the sender, for example to pass
        /// on an error it detected itself.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
