/*
 * Stores, finds and deletes door records of type KeyTuer in a MongoDB collection. The read methods
 * return only records that pass MandantAndGroupCheck.Check, but the count includes every stored
 * document. Each method fetches the collection afresh through GetCollection, so the class holds no
 * data beyond the static collection name and its event subscribers. Each method catches driver and
 * other exceptions itself, classifies them as a MongoErrorClasses value and raises them through
 * ErrorFired. After an error, readers return null (or long.MinValue for the count) and writers
 * return silently. The checkbox lists combine assignments read through MongoKeyZuordnung with the
 * full door list, marking each door by whether its Id is among the assigned keys.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Has no instance fields, so an object carries only its ErrorFired subscribers; callers must
    /// subscribe and test results for null, because no exception leaves the public data methods.
    /// </summary>
    public class MongoKeyTuer
    {
        #region EventHandler

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Receives every error the methods catch, as an error class plus the exception message;
        /// the exception object itself is not passed on, so listeners get no stack trace or inner
        /// exception.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Relays errors from the MongoKeyZuordnung created in ZuordnungenTuerenEinesObjekts,
        /// replacing the original sender with this instance so listeners see a single source.
        /// </summary>
        void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Invoked without a null check: ErrorFired starts with an empty handler, so forwarding
            // an error from MongoKeyZuordnung needs no listener.
            ErrorFired(this, e);
        }
        #endregion
        #region Methoden
        #region DAten lesen
        /// <summary>
        /// Liefert die gesamte TÃ¼renliste zurÃ¼ck
        /// </summary>
        /// <returns></returns>
        public KeyTuerCollection AlleKeyTueren()
        {
            // Find(_ => true) loads every document of the collection into memory before filtering,
            // so the cost grows with the whole collection, not with the number of permitted doors.
            try
            {
                var result = new KeyTuerCollection();
                var keyTuerCollection = GetCollection();
                var keyTueren = keyTuerCollection.Find(_ => true).ToList();
                foreach (var keyTuer in keyTueren)
                {
                    // Records failing the mandant and group check are dropped silently; if none
                    // passes, the result is an empty collection, not null.
                    if (!MandantAndGroupCheck.Check(keyTuer))
                    {
                        continue;
                    }
                    result.Add(keyTuer);
                }
                return result;
            }
            catch (MongoWriteException writeException)
            {
                // Every catch block raises ErrorFired directly; its empty default handler keeps
                // this safe with no subscriber.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));
            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));
            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this,new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));

            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));

            }
            catch (Exception ex)
            {
                // The final catch takes anything not matched by the more specific handlers above,
                // including exceptions from MandantAndGroupCheck, and reports it as UnknownError.
                ErrorFired(this, 
                    new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after a caught exception, so null from this method signals an error
            // already reported, while an empty collection means no permitted door exists.
            return null;
        }
        /// <summary>
        /// Alle EintrÃ¤ge aus der Datenbank lÃ¶schen
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection, its indexes included, instead of deleting documents
                // one by one; the name comes from CollectionName, the same field GetCollection
                // uses.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));

            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));

            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));
            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));

            }

        }
        /// <summary>
        /// Liefert eine Liste aller gefundenen TÃ¼ren
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeyTuerCollection AlleTuerenMit(string suche)
        {
            // Null or empty search text returns null without raising ErrorFired, so a null result
            // here does not always come with an error event.
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                IQueryable<KeyTuer> query;
                // The driver translates this expression into a server query that matches any
                // document whose description, short name or one of the listed address fields
                // contains the search text as a substring; for suche "Nord", a door with Ort
                // "Norderstedt" matches even if no name contains it. Nothing is sent yet: the
                // query runs when MasterQueryKeyTueren enumerates it.
                query = GetCollection().AsQueryable().Where(e => e.Bezeichnung.Contains(suche) ||
                                                                          e.Kurzbezeichnung.Contains(suche) ||
                                                                          e.Adresse.Adresse1.Contains(suche) ||
                                                                          e.Adresse.Adresse2.Contains(suche) ||
                                                                          e.Adresse.Name1.Contains(suche) ||
                                                                          e.Adresse.Name2.Contains(suche) ||
                                                                          e.Adresse.Ort.Contains(suche) ||
                                                                          e.Adresse.Postleitzahl.Contains(suche) ||
                                                                          e.Adresse.Land.Contains(suche));

                // The enumeration inside MasterQueryKeyTueren happens within this try, so timeout
                // or connection errors raised while the server query runs are still handled by the
                // catch blocks below.
                return MasterQueryKeyTueren(query);
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));

            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));

            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));
            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Liefert die Anzahl der Objekte in der Datenbank
        /// </summary>
        /// <returns></returns>
        public long CountAllKeyTuer()
        {
            try
            {
                var collection = GetCollection();
                // Counts by loading all documents and counting them in memory; no mandant or group
                // check applies here, so the number can be larger than the size of the
                // AlleKeyTueren result.
                var keyTuren = collection.Find(_ => true).ToList();
                var anzahl = keyTuren.Count();
                return anzahl;
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));
            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));
            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));

            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // Returned only after an error has been reported, so a negative count marks failure,
            // while zero means the collection is empty.
            return long.MinValue;

        }

        /// <summary>
        ///     Liest genau einen Eintrag aus.
        /// </summary>
        /// <param name="zeiger"></param>
        /// <returns></returns>
        public KeyTuer LeseKeyTuer(string zeiger) 
        {
            try
            {
                // Null or empty Ids return null without querying, the same result as a door that
                // is not stored.
                if (string.IsNullOrEmpty(zeiger))
                {
                    return null;
                }
                // Matches the document Id exactly; ToList reads all matches and only the first one
                // is used.
                var filter = Builders<KeyTuer>.Filter.Eq(s => s.Id, zeiger);
                var tuerenCollection = GetCollection();
                var tueren = tuerenCollection.Find(filter).ToList();
                if (tueren != null && tueren.Any())
                {
                    var tuer = tueren.FirstOrDefault();
                    if (tuer != null)
                    {
                        // A stored door that fails the mandant and group check comes back as null,
                        // exactly like a missing one, so callers cannot tell the two cases apart
                        // by the result.
                        if (MandantAndGroupCheck.Check(tuer))
                        {
                            return tuer;
                        }
                        return null;
                    }
                }
                return null;
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));
            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));
            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));

            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));

            }
            return null;
        }
        /// <summary>
        /// Findet die TÃ¼ren mit Bezug auf die SynchronisationsId
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeyTuerCollection TuerMitSyncid(string suche)
        {
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                IQueryable<KeyTuer> query;
                // Uses exact, case-sensitive equality on SyncId, unlike the substring search in
                // AlleTuerenMit; every matching door that passes the check is returned in the
                // collection.
                query = GetCollection().AsQueryable().Where(e => e.SyncId.Equals(suche));
                return MasterQueryKeyTueren(query);
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));
            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));
            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));

            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// FÃ¼hrt Einzelabfragen auf die Ãœbergebene TÃ¼rId-Liste aus
        /// Im Gegensatz zum umgekehrten Weg stehen nun die Mandaten
        /// vom Vorgang, also die Listen kÃ¶nnen sich "unterscheiden"
        /// </summary>
        /// <returns></returns>
        public KeyTuerCollection LeseTuerenAusZuordnungen(KeyZuordnungCollection zuordnungen)
        {
            // A null argument returns null, while an empty assignment collection yields an empty
            // result.
            var result = new KeyTuerCollection();

            if (zuordnungen == null)
            {
                return null;
            }
            foreach (var relation in zuordnungen)
            {
                // RechterWert is used as the door Id, and each assignment costs one database
                // query, so n assignments mean n round trips. A failed read has already been
                // reported by LeseKeyTuer through ErrorFired and arrives here as null, so that
                // door is skipped and the loop goes on.
                var tuer = LeseKeyTuer(relation.RechterWert);
                // IsValid belongs to KeyTuer; a door that is readable but fails it is left out
                // just like a missing one.
                if (tuer == null || !tuer.IsValid())
                {
                    continue;
                }
                if (MandantAndGroupCheck.Check(tuer))
                {
                    result.Add(tuer);
                }
            }
            return result;
        }
        #endregion
        #region Löschen
        /// <summary>
        /// Eine einzelne TÃ¼r aus der Datenbank lÃ¶schen
        /// </summary>
        /// <param name="id"></param>
        public void LoescheKeyTuer(string id)
        {
            try
            {
                var keyTuerCollection = GetCollection();
                // DeleteOne removes at most one document with this Id; if none matches, nothing is
                // deleted and no error is raised.
                var filter = Builders<KeyTuer>.Filter.Eq(s => s.Id, id);
                keyTuerCollection.DeleteOne(filter);
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));

            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));

            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));
            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));

            }

        }
        #endregion
        #region Aktualisieren
        /// <summary>
        /// Eine einzelne TÃ¼r in die Datenbank schreiben
        /// </summary>
        /// <param name="tuer"></param>
        /// <param name="create"></param>
        public void SchreibeKeyTuer(KeyTuer tuer, bool create)
        {
            try
            {
                var keyTuerCollection = GetCollection();
                // With create true, the method always inserts. With create false, it inserts only
                // when Id is null or empty and otherwise replaces the stored document. Example:
                // create false and Id "" lead to InsertOne; create false and a set Id lead to
                // ReplaceOne.
                if (!create)
                {
                    if (string.IsNullOrEmpty(tuer.Id))
                    {
                        keyTuerCollection.InsertOne(tuer.UpdateRecord());
                    }
                    else
                    {
                        var filter = Builders<KeyTuer>.Filter.Eq(s => s.Id, tuer.Id);
                        // ReplaceOne is called without options, so upsert is off: if no document
                        // has this Id, nothing is written, no error is raised and no new door is
                        // created.
                        keyTuerCollection.ReplaceOne(filter, tuer.UpdateRecord());
                    }
                }
                else
                {
                    keyTuerCollection.InsertOne(tuer.UpdateRecord());
                }
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));

            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));

            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));
            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));

            }

        }
        #endregion
        #region Zuordnungen
        /// <summary>
        /// Alle TÃ¼re im System mit verdeicht mit der Stammung im Objekt
        /// Dient zum Zuordnen Ã¼ber die Checkbox
        /// </summary>
        /// <param name="objekt"></param>
        /// <returns></returns>
        public KeyTuerCheckedCollection ZuordnungenTuerenEinesObjekts(KeyObjekt objekt)
        {
            // A new MongoKeyZuordnung is created on each call, and its ErrorFired is routed
            // through FehlerAbfangen, so errors while reading assignments reach this class's
            // listeners; the subscription lives as long as that local object.
            var mongoKey = new MongoKeyZuordnung();
            mongoKey.ErrorFired += FehlerAbfangen;
            var tuerZuordnungen = mongoKey.TuerenEinesObjekts(objekt);
            // A null assignment result is passed on as null, and no door list is built.
            if (tuerZuordnungen == null)
            {
                return null;
            }
            // Returns every permitted door, not only the assigned ones; the assignment shows only
            // in each entry's IsChecked flag.
            return ListeZugeordneterTueren(tuerZuordnungen);
        }
        static AutoMapper.IMapper CreateMapper()
        {
            // Builds a new configuration on every call that copies KeyTuer members into the
            // same-named members of KeyTuerChecked; ListeZugeordneterTueren creates the mapper
            // once per call and reuses it for every door.
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyTuer, KeyTuerChecked>();
            });
            return config.CreateMapper();
        }
        /// <summary>
        /// Builds the checkbox list from all valid, permitted doors returned by AlleKeyTueren, each
        /// marked checked when its Id is a key of the dictionary built from zuordnungen. Example:
        /// stored doors A, B and C with a dictionary holding only B give three entries, with
        /// IsChecked false, true and false.
        /// </summary>
        public KeyTuerCheckedCollection ListeZugeordneterTueren(KeyZuordnungCollection zuordnungen)
        {
            var result = new KeyTuerCheckedCollection();

            if (zuordnungen == null)
            {
                return null;
            }
            try
            {
                // The dictionary allows a keyed lookup per door instead of scanning the assignment
                // list for each one; a null dictionary ends the method with null.
                var zugeordnet = zuordnungen.ConvertToDictionary();
                if (zugeordnet == null)
                {
                    return null;
                }
                var liste = AlleKeyTueren();
                var mapper = CreateMapper();
                foreach (var tuer in liste)
                {
                    if (!tuer.IsValid())
                    {
                        continue;
                    }
                    var checkedTuer = mapper.Map<KeyTuerChecked>(tuer);
                    checkedTuer.IsChecked = zugeordnet.ContainsKey(tuer.Id);
                    if (!MandantAndGroupCheck.Check(tuer))
                    {
                        continue;
                    }
                    result.Add(checkedTuer);
                }
                return result;
            }
            catch (MongoWriteException writeException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, writeException.Message));


            }
            catch (MongoWriteConcernException concernEx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concernEx.Message));

            }
            catch (TimeoutException timeoutException)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeoutException.Message));

            }
            catch (MongoConnectionException connectionException)
            {
                ErrorFired(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connectionException.Message));

            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        #endregion

        #region Hilfsroutinen
        /// <summary>
        /// Gibt die Haupt-Collection zurÃ¼ck
        /// </summary>
        /// <returns></returns>
        static IMongoCollection<KeyTuer> GetCollection()
        {
            // The collection handle is fetched on every call through BaseSingle.GetDatabase(), so
            // a change to CollectionName takes effect with the next operation.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyTuer>(CollectionName);
        }
        /// <summary>
        /// Filtert die Abfrageergebnisse nach Mandant und Gruppe
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public KeyTuerCollection MasterQueryKeyTueren(IQueryable<KeyTuer> query)
        {
            // Has no try of its own, so exceptions raised while enumerating reach the caller;
            // AlleTuerenMit and TuerMitSyncid call it inside their try blocks, and any other
            // caller must catch them itself.
            if (query == null)
            {
                return null;
            }
            var result = new KeyTuerCollection();
            // Enumerating the IQueryable sends the query to the server at this point, and each
            // returned document is kept only if it passes the check.
            foreach (var qItem in query)
            {
                if (!MandantAndGroupCheck.Check(qItem))
                {
                    continue;
                }
                result.Add(qItem);
            }
            return result;
        }

        #endregion
        /// <summary>
        /// Shared by GetCollection and RemoveAll; because the field is static and not readonly,
        /// changing it points every instance at a different collection.
        /// </summary>
        internal static string CollectionName = "keytueren";
        /// <summary>
        /// Lets code outside the class raise ErrorFired with an already built error, so that error
        /// reaches the same listeners as the database errors caught here.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Like the catch blocks, this is safe when no listener is attached.
            ErrorFired?.Invoke(this, error);
        }
        #endregion
    }
}
