/*
 * Stores and reads key-mandant records in a MongoDB collection: search by description substring,
 * full listing, lookup by Id or MandantId, insert or replace, single delete, and dropping the
 * whole collection. The methods that touch the database wrap their driver work in the same catch
 * chain. That chain turns a failure into a KeyErrorEventArg raised on ErrorFired instead of
 * throwing, so a caller sees a failure only as a null return or no effect. Subscribe to ErrorFired
 * before calling if failures matter. Substring search builds a lazy query that
 * MasterQueryKeyMandant executes and copies into a KeyMandantCollection. Two fixed mandants are
 * built in code rather than read from the database.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyMandant
    {
        #region INIT

        /// <summary>
        /// Static and not readonly, so every instance shares this name; GetCollection and RemoveAll
        /// both read it, and changing it redirects all later reads, writes and drops.
        /// </summary>
        internal static string CollectionName = "keymandant";

        /// <summary>
        /// Starts with an empty handler, so Invoke on this event never meets a null delegate even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Re-raises an error that came from elsewhere, replacing the original sender with this
        /// instance.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired.Invoke(this, e);
        }

        #endregion

        #region VCM

        /// <summary>
        /// Returns null for a null or empty search text without querying. The Where only builds a
        /// query; nothing runs until MasterQueryKeyMandant enumerates it. A database failure during
        /// the search is therefore caught and reported there, and its null result is passed
        /// straight back. An empty collection means the search ran and matched nothing.
        /// </summary>
        public KeyMandantCollection AlleMandantMitUserName(string suche)
        {
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                // The Contains predicate is translated by the driver into a server-side filter on
                // Bezeichnung, so only matching documents are transferred.
                var query = GetCollection().AsQueryable().Where(e => e.Bezeichnung.Contains(suche));
                return MasterQueryKeyMandant(query);
            }
            catch (MongoWriteException ex)
            {
                // Each catch maps the exception type to an error class and reports only its
                // message through ErrorFired. Nothing is rethrown, so control falls through to the
                // final return null.
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                // The general catch comes last so the more specific driver and timeout types above
                // are matched first; anything else, such as a null reference, is reported as an
                // unknown error.
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Loads the whole collection into memory at once. An empty database collection yields an
        /// empty KeyMandantCollection, while a failure yields null after ErrorFired.
        /// </summary>
        public KeyMandantCollection AlleKeyMandant()
        {
            try
            {
                var liste = new KeyMandantCollection();
                var filter = Builders<KeyMandant>.Filter;
                // A filter whose predicate is always true matches every document, giving an
                // unfiltered Find.
                var gehtlos = filter.Where(_ => true);
                var helper = GetCollection().Find(gehtlos).ToList();
                foreach (var keyMandant in helper)
                {
                    liste.Add(keyMandant);
                }

                return liste;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Drops the entire collection, including its documents and indexes, rather than deleting
        /// documents one by one. MongoDB creates a collection implicitly on its next insert, so a
        /// later SchreibeKeyMandant still works.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Looks up one mandant by Id. Null or empty input returns null without an event.
        /// </summary>
        public KeyMandant LeseKeyMandant(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }
            // This identifier is the same one DefaultMandant uses, so asking for it returns a
            // fresh in-code default without touching the database. A stored document with that Id
            // is never returned by this method.
            if (zeiger == "9EE1914A-62AF-4B9F-90BD-133178E3A09E")
            {
                return DefaultMandant();
            }
            try
            {
                var filter = Builders<KeyMandant>.Filter.Eq(s => s.Id, zeiger);
                var helper = GetCollection().Find(filter).ToList();
                // If several documents share the Id, only the first returned by the server is
                // used. No match returns null without raising ErrorFired, which tells callers "not
                // found" apart from an error only through the event.
                if ((helper != null) && helper.Any())
                {
                    var lese = helper.FirstOrDefault();
                    if (lese != null)
                    {
                        return lese;
                    }
                }

                return null;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }
#endregion

        /// <summary>
        /// Same lookup as LeseKeyMandant but on MandantId, and without the default-identifier
        /// shortcut, so every non-empty value goes to the database.
        /// </summary>
        public KeyMandant LeseKeyMandantMandantId(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                var filter = Builders<KeyMandant>.Filter.Eq(s => s.MandantId, zeiger);
                var helper = GetCollection().Find(filter).ToList();
                if ((helper != null) && helper.Any())
                {
                    var lese = helper.FirstOrDefault();
                    if (lese != null)
                    {
                        return lese;
                    }
                }

                return null;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// DeleteOne removes at most one document whose Id matches. Its result is not inspected, so
        /// a missing Id and a successful delete look the same to the caller, and only exceptions
        /// raise ErrorFired.
        /// </summary>
        public void LoescheKeyMandant(string id)
        {
            try
            {
                var collec = GetCollection();
                var filter = Builders<KeyMandant>.Filter.Eq(s => s.Id, id);
                 collec.DeleteOne(filter);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// With create true the record is always inserted. With create false, an empty Id means
        /// insert and any other Id means replace. For example, create false with Id "a1" replaces
        /// the stored document with Id "a1". Each path first passes the record through
        /// MongoKeyHelper.UpdateRecord.
        /// </summary>
        public void SchreibeKeyMandant(KeyMandant mandant, bool create)
        {
            try
            {
                var collec = GetCollection();
                if (create == false)
                {
                    // With create false, a null mandant throws here on the Id access; the general
                    // catch reports it as an unknown error.
                    if (string.IsNullOrEmpty(mandant.Id))
                    {
                        collec.InsertOne(MongoKeyHelper.UpdateRecord(mandant));
                    }
                    else
                    {
                        var filter = Builders<KeyMandant>.Filter.Eq(s => s.Id, mandant.Id);
                        // ReplaceOne is called without an upsert option, so if no document has
                        // this Id nothing is written and no error is raised.
                        collec.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(mandant));
                    }
                }
                else
                {
                    collec.InsertOne(MongoKeyHelper.UpdateRecord(mandant));
                }
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Forces execution of a lazy query by enumerating it and copying each result into a new
        /// KeyMandantCollection. A null query returns null at once. If enumeration fails partway,
        /// the partly filled collection is discarded and null is returned after ErrorFired.
        /// </summary>
        public KeyMandantCollection MasterQueryKeyMandant(IQueryable<KeyMandant> query)
        {
            if (query == null) return null;

            try
            {
                var mandant = new KeyMandantCollection();
                foreach (var keyMandant in query)
                {
                    mandant.Add(keyMandant);
                }

                return mandant;
            }
            catch (MongoWriteException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired.Invoke(this,
                    new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Builds a new instance on every call, so callers that change the returned object do not
        /// affect later calls; it is not read from or written to the database here.
        /// </summary>
        public static KeyMandant DefaultMandant()
        {
            return new KeyMandant("Standard", "9EE1914A-62AF-4B9F-90BD-133178E3A09E");
        }

        /// <summary>
        /// Like DefaultMandant, constructed in code on each call; LeseKeyMandant has no shortcut
        /// for this identifier, so looking it up goes to the database.
        /// </summary>
        public static KeyMandant SuperMandant()
        {
            return new KeyMandant("Supermandant", "5C1403FD-460E-484F-BBF3-AD212DFF201C");
        }

        /// <summary>
        /// Resolves the collection on every call through BaseSingle, so this class keeps no
        /// collection handle of its own and no per-instance connection state.
        /// </summary>
        private static IMongoCollection<KeyMandant> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyMandant>(CollectionName);
        }

        /// <summary>
        /// Lets outside code raise ErrorFired with this instance as sender, using the same event
        /// the catch blocks use.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
