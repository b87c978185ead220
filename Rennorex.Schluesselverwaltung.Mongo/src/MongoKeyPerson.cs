/*
 * Reads, searches, counts, writes and deletes key person records in a MongoDB collection. What it
 * returns is filtered through MandantAndGroupCheck and, when the database reports a constraint,
 * cut to its NumberOfDataSets. The LINQ-based list methods build an IQueryable and pass it to
 * MasterQueryKeyPersonen, which runs the query and applies that filter and cap. Most public
 * methods wrap their driver work in the same catch chain, which turns an exception into an
 * ErrorFired event carrying an ErrorCode and the message, then returns null, long.MinValue or
 * nothing. GetCollection resolves the collection through BaseSingle on every call, so all methods
 * share whatever database it returns at that moment.
 */
using AutoMapper;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyPerson
    {
        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check even when nobody has
        /// subscribed. Subscribers receive every error caught by the methods below, with this
        /// instance as sender.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Name of the collection that GetCollection opens and RemoveAll drops. It is static and
        /// writable, so changing it redirects every instance at once.
        /// </summary>
        internal static string CollectionName = "keypersons";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Re-raises an error from another component's event as this instance's own ErrorFired,
        /// replacing the original sender with this. ZuordnungenPersonenEinesObjekts subscribes it
        /// to a MongoKeyZuordnung.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        public KeyPersonCollection AlleAktivePersonen()
        {
            try
            {
                // The Ausgetreten condition is part of the LINQ expression, so the driver sends it
                // to the server. Nothing runs until MasterQueryKeyPersonen enumerates the query.
                var queryresult = GetCollection().AsQueryable().Where(e => e.Ausgetreten == false);
                return MasterQueryKeyPersonen(queryresult);
            }
            catch (MongoWriteException e)
            {
                // The catches run from specific to general: write error E1025, write-concern error
                // E1026, timeout E1027, connection failure E1028, and anything else E1279. Each
                // method below repeats this mapping unchanged, so a new exception type has to be
                // added to every chain.
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            // Reached only after a caught exception, so null here means failure. A query with no
            // matches gives an empty collection instead.
            return null;
        }

        public KeyPersonCollection PersonMitSyncid(string syncid)
        {
            try
            {
                // Returns a collection rather than one person: every record with this SyncId that
                // passes the access filter is included.
                var queryresult = GetCollection().AsQueryable().Where(e => e.SyncId == syncid);
                return MasterQueryKeyPersonen(queryresult);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }

        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection instead of deleting documents, so its indexes go as
                // well. MongoDB creates the collection again on the next insert.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }

        public KeyPersonCollection AlleKeyPersonen()
        {
            try
            {
                var result = new KeyPersonCollection();

                // Loads every document into memory and filters on the client, unlike the queries
                // handed to MasterQueryKeyPersonen, which filter on the server first.
                foreach (var person in GetCollection().Find(_ => true).ToList())
                {
                    if (MandantAndGroupCheck.Check(person))
                    {
                        result.Add(person.CheckForEmpty());
                    }
                }
                // The cap is applied after the access filter, so it counts only visible persons.
                // With 250 visible persons and NumberOfDataSets 100, the first 100 in retrieval
                // order are returned.
                if (BaseSingle.GetDatabase().IsConstraint())
                {
                    return new KeyPersonCollection(result.Take((int)BaseSingle.GetDatabase().NumberOfDataSets));
                }
                else
                {
                    return result;
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }

        public KeyPersonCollection AllePersonenMit(string suche)
        {
            // A null or empty search term returns null without querying, which is the same value
            // callers get on failure.
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                // A person matches when any one of these fields contains the term as a substring.
                // The driver translates the expression into a server-side query.
                var queryresult = GetCollection().AsQueryable().Where(e => e.Abteilung.Contains(suche)
                                                                            || e.Adresse.Name1.Contains(suche)
                                                                            || e.Adresse.Name2.Contains(suche)
                                                                            || e.Adresse.Adresse1.Contains(suche)
                                                                            || e.Adresse.Adresse2.Contains(suche)
                                                                            || e.Adresse.Ort.Contains(suche)
                                                                            || e.Adresse.Postleitzahl.Contains(suche)
                                                                            || e.Adresse.Land.Contains(suche)
                                                                            || e.Personalnummer.Contains(suche));
                return MasterQueryKeyPersonen(queryresult);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
            return null;
        }

        public long CountAllKeyPerson()
        {
            try
            {
                // Counts by loading all documents and counting the list, with no access filter and
                // no cap. The number can therefore be larger than what AlleKeyPersonen returns.
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            // long.MinValue marks failure. A real count is never negative, so callers can treat
            // any value below zero as an error.
            return long.MinValue;
        }

        public KeyPerson LeseKeyPerson(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                // Matches on the document Id, so at most one record is expected. FirstOrDefault
                // below takes the first one if several come back.
                FilterDefinition<KeyPerson> filter = Builders<KeyPerson>.Filter.Eq(s => s.Id, zeiger);

                var list = GetCollection().Find(filter).ToList();

                if (list != null && list.Any())
                {
                    var rental = list.FirstOrDefault();
                    if (rental != null)
                    {
                        // A person that exists but fails the access check is returned as null,
                        // like one that does not exist, so callers cannot tell the two cases
                        // apart.
                        if (MandantAndGroupCheck.Check(rental))
                        {
                            return rental;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                return null;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }

        public KeyPersonCollection LesePersonenAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            try
            {
                var result = new KeyPersonCollection();

                // A null argument gives null, while an empty collection gives an empty result.
                if (zuordnungen == null)
                {
                    return null;
                }
                foreach (var zuordnung in zuordnungen)
                {
                    // RechterWert is used as the person Id, with one database query per
                    // assignment. LeseKeyPerson catches its own exceptions, raises ErrorFired and
                    // returns null, so a failed lookup only skips that entry and the loop
                    // continues.
                    var item = LeseKeyPerson(zuordnung.RechterWert);
                    // Entries whose person is missing or fails IsValid are left out silently.
                    if (item != null && item.IsValid())
                    {
                        if (MandantAndGroupCheck.Check(item))
                        {
                            result.Add(item.CheckForEmpty());
                        }
                    }
                }
                return result;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }

        public void LoescheKeyPerson(string id)
        {
            try
            {
                GetCollection();

                FilterDefinition<KeyPerson> filter = Builders<KeyPerson>.Filter.Eq(s => s.Id, id);

                // DeleteOne removes at most one document. An id that matches nothing completes
                // without an error or an event.
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }

        public void SchreibeKeyPerson(KeyPerson person, bool create)
        {
            // Runs before the try block, so a null person throws NullReferenceException to the
            // caller instead of raising ErrorFired. The conversion is written back into the
            // caller's object. A value already of kind Utc stays unchanged.
            person.Austritt = person.Austritt.ToUniversalTime();

            try
            {
                var collection = GetCollection();

                // When create is true the method always inserts. When create is false, an empty Id
                // inserts and any other Id replaces the stored document with that Id. For example,
                // create false with Id "x" calls ReplaceOne on "x"; if no document has that Id,
                // nothing is written because no upsert option is passed.
                if (!create)
                {
                    if (string.IsNullOrEmpty(person.Id))
                    {
                        // The stored document is whatever MongoKeyHelper.UpdateRecord returns for
                        // this person, not the argument itself.
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(person));
                    }
                    else
                    {
                        FilterDefinition<KeyPerson> filter = Builders<KeyPerson>.Filter.Eq(s => s.Id, person.Id);

                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(person));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(person));
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }
        public KeyPersonCheckedCollection ZuordnungenPersonenEinesObjekts(KeyObjekt objekt)
        {
            var mkp = new MongoKeyZuordnung();
            // Subscribing before the call routes any error raised inside PersonenEinesObjekts
            // through this instance's ErrorFired.
            mkp.ErrorFired += FehlerAbfangen;
            var zuordnungen = mkp.PersonenEinesObjekts(objekt);

            if (mkp == null)
            {
                return null;
            }

            // If PersonenEinesObjekts returns null, ListeZugeordneterPersonen returns null as
            // well.
            return ListeZugeordneterPersonen(zuordnungen);
        }

        /// <summary>
        /// Builds a new AutoMapper configuration on each call. It copies the matching members of a
        /// KeyPerson into a new KeyPersonChecked.
        /// </summary>
        private static IMapper CreateMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyPerson, KeyPersonChecked>();
            });
            return config.CreateMapper();
        }

        /// <summary>
        /// Returns every visible, valid person and sets IsChecked when the person's Id is among the
        /// assignment keys, so the result is a checklist rather than only the assigned persons. For
        /// assignments keyed "a" and "c" and persons a, b and c, the result holds all three, with a
        /// and c checked.
        /// </summary>
        public KeyPersonCheckedCollection ListeZugeordneterPersonen(KeyZuordnungCollection zuordnungen)
        {
            var result = new KeyPersonCheckedCollection();

            if (zuordnungen == null)
            {
                return null;
            }

            try
            {
                // The dictionary's keys are the assigned Ids that IsChecked is tested against. A
                // null dictionary ends the method with null.
                var assignedItems = KeyZuordnungHelper.ConvertToDictionary(zuordnungen);
                if (assignedItems == null)
                {
                    return null;
                }
                // AlleKeyPersonen has already applied the access filter and the cap, so persons
                // beyond NumberOfDataSets never appear in the checklist.
                var personen = AlleKeyPersonen();

                var mapper = CreateMapper();

                foreach (var person in personen)
                {
                    if (person.IsValid())
                    {
                        // Mapping creates a separate object, so setting IsChecked does not change
                        // the person read from the database.
                        var checkedPerson = mapper.Map<KeyPerson, KeyPersonChecked>(person);
                        checkedPerson.IsChecked = assignedItems.ContainsKey(person.Id);
                        // The access check runs again on the mapped object, after IsChecked has
                        // been set.
                        if (MandantAndGroupCheck.Check(checkedPerson))
                        {
                            result.Add(checkedPerson);
                        }
                    }
                }
                return result;
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }


        /// <summary>
        /// This is the shared last step of the LINQ-based list methods. Enumerating the query is
        /// what runs it, so server errors surface inside this try block and are reported here, and
        /// the caller receives null.
        /// </summary>
        public KeyPersonCollection MasterQueryKeyPersonen(IQueryable<KeyPerson> query)
        {
            if (query == null)
            {
                return null;
            }
            try
            {
                var result = new KeyPersonCollection();

                foreach (KeyPerson person in query)
                {
                    // Only persons that pass the check are kept, and each is added as returned by
                    // CheckForEmpty.
                    if (MandantAndGroupCheck.Check(person))
                    {
                        result.Add(person.CheckForEmpty());
                    }
                }
                // This is the same cap as in AlleKeyPersonen, applied after filtering, so it
                // limits only the persons that are visible.
                if (BaseSingle.GetDatabase().IsConstraint())
                {
                    return new KeyPersonCollection(result.Take((int)BaseSingle.GetDatabase().NumberOfDataSets));
                }
                else
                {
                    return result;
                }
            }
            catch (MongoWriteException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, e.Message));
            }
            catch (MongoWriteConcernException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, e.Message));
            }
            catch (TimeoutException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, e.Message));
            }
            catch (MongoConnectionException e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, e.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }

            return null;
        }

        private static IMongoCollection<KeyPerson> GetCollection()
        {
            // Resolves the database through BaseSingle on every call instead of caching it, so
            // each operation uses whatever database BaseSingle currently returns.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyPerson>(CollectionName);
        }

        /// <summary>
        /// Like the catch blocks, this is safe when there is no subscriber.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Raises ErrorFired from outside the class with this instance as sender, which lets
            // callers report errors through the same event the catch blocks use.
            ErrorFired?.Invoke(this, error);
        }
    }
}
