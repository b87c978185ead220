/*
 * Stores and reads key groups in a MongoDB collection, and turns every driver failure into an
 * ErrorFired event instead of an exception. Each public method gets the collection anew through
 * GetCollection and runs one find, replace, insert, delete or drop. On failure it raises
 * ErrorFired with a KeyErrorEventArg holding an error class and the exception message, then
 * returns null or nothing. Two built-in groups are built in code rather than read from the store,
 * and LeseKeyGroupGroupId answers their fixed ids without a database call. The name search builds
 * a lazy query and hands it to MasterQueryKeyGroup, which runs it and fills the result collection.
 */
using System;
using System.Linq;

using MongoDB.Driver;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Instances keep no state apart from the ErrorFired subscriber list. Callers must subscribe on
    /// the same instance they call to learn why a method returned null.
    /// </summary>
    public class MongoKeyGroup
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Handlers run inside the catch blocks of the failing method, so a handler that throws
        /// passes that exception on to the caller of the method. The sender is always this
        /// instance.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Invokes the handler without a null check; ErrorFired starts with an empty handler,
            // so this is safe with no subscriber. OnEventFired at the end of the class uses the
            // null-conditional form instead.
            ErrorFired(this, e);
        }

        /// <summary>
        /// Shared by every instance and read on each GetCollection call, including the one
        /// RemoveAll makes. Because it is not readonly, assigning it sends all later reads, writes
        /// and drops to another collection.
        /// </summary>
        internal static string CollectionName = "keygroup";

        /// <summary>
        /// Returns null both for a null or empty search text, where no event is raised, and for a
        /// failure, where one is raised. An empty collection means the query ran and matched
        /// nothing.
        /// </summary>
        public KeyGroupCollection AlleGroupMitGroupName(string suche)
        {
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }

            try
            {
                // The Where is only built here, not run: the query is sent when
                // MasterQueryKeyGroup enumerates it. Failures during the fetch are therefore
                // reported by that method's catch blocks, and its null result is passed on.
                // Contains is a substring test, so searching "port" matches a GroupName of
                // "Reporting".
                var query = GetCollection().AsQueryable().Where(e => e.GroupName.Contains(suche));
                return MasterQueryKeyGroup(query);
            }

            catch (MongoWriteException ex)
            {
                // Every catch block in this class raises ErrorFired directly; its empty default
                // handler keeps this safe when nobody has subscribed. The codes
                // are shared by all methods: 1025 write error, 1026 write concern, 1027 timeout,
                // 1028 connection, 1279 anything else.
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

            // Reached only after a catch block has run, because the try returns on every path.
            return null;
        }

        /// <summary>
        /// Builds a new object on every call, so DateCreated is the call time and changes to the
        /// returned object do not affect later calls. The second constructor argument is the exact
        /// literal that LeseKeyGroupGroupId compares against.
        /// </summary>
        public static KeyGroup DefaultGroup()
        {
            return new KeyGroup("Default", "4711d46e-524d-49d8-84dc-7a8fec182d9b")
            {
                Active = true,
                GroupName = "Standard",
                Creator = "SYSTEM",
                DateCreated = DateTime.Now
            };
        }

        /// <summary>
        /// Stellt eine "Reporting Organisationseinheit" zur Verfügung
        /// </summary>
        /// <returns>Eine Reporting Organisationseinheit</returns>
        public static KeyGroup ReportGroup()
        {
            // Follows the same pattern as DefaultGroup: a fresh object per call, with the second
            // constructor argument matched literally in LeseKeyGroupGroupId.
            return new KeyGroup("Reporting", "4A41515A-922C-4F99-A1B5-C26C813B8762")
            {
                Active = true,
                GroupName = "Reporting",
                Creator = "SYSTEM",
                DateCreated = DateTime.Now
            };
        }

        /// <summary>
        /// Loads every document into memory with ToList before wrapping each one, so memory use
        /// grows with the collection. An empty store gives an empty collection, and a failure gives
        /// null after ErrorFired.
        /// </summary>
        public KeyGroupCollection AlleKeyGroup()
        {
            try
            {
                KeyGroupCollection temp = new KeyGroupCollection();
                foreach (KeyGroup anlage in GetCollection().Find(_ => true).ToList())
                {
                    // Each stored group passes through CheckForEmpty before it is added, as in
                    // MasterQueryKeyGroup, so both list methods treat their results the same way.
                    temp.Add(anlage.CheckForEmpty());
                }

                return temp;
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

        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection through the database that owns it, not just its
                // documents. The next insert through SchreibeKeyGroup creates the collection
                // again, as MongoDB does for a missing collection.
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
        /// Looks up by the Id property. Null or empty input returns null without an event, so a
        /// null result can mean empty input, no match or a reported failure.
        /// </summary>
        public KeyGroup LeseKeyGroup(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                FilterDefinition<KeyGroup> filter = Builders<KeyGroup>.Filter.Eq(s => s.Id, zeiger);
                // ToList fetches every match. Only the first, in the order the server returns
                // them, is used.
                var doc = GetCollection().Find(filter).ToList();

                if (doc != null && doc.Any())
                {
                    var temp = doc.FirstOrDefault();
                    if (temp != null) return temp;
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
        /// Works like LeseKeyGroup but matches on GroupId, and checks for the built-in groups
        /// first.
        /// </summary>
        public KeyGroup LeseKeyGroupGroupId(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            // The comparisons use string ==, which is ordinal and case-sensitive. The exact
            // literals return the built-in groups without touching the database, while the same id
            // in other letter case falls through to the query below.
            if (zeiger == "4711d46e-524d-49d8-84dc-7a8fec182d9b") return DefaultGroup();
            if (zeiger == "4A41515A-922C-4F99-A1B5-C26C813B8762") return ReportGroup();

            try
            {
                FilterDefinition<KeyGroup> filter = Builders<KeyGroup>.Filter.Eq(s => s.GroupId, zeiger);
                var doc = GetCollection().Find(filter).ToList();

                if (doc != null && doc.Any())
                {
                    var temp = doc.FirstOrDefault();
                    if (temp != null) return temp;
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
        /// Removes at most one document whose Id equals id. No match is not an error and raises no
        /// event, and unlike the read methods there is no guard for a null or empty id.
        /// </summary>
        public void LoescheKeyGroup(string id)
        {
            try
            {
                GetCollection();
                FilterDefinition<KeyGroup> filterDefinition = Builders<KeyGroup>.Filter.Eq(s => s.Id, id);
                GetCollection().DeleteOne(filterDefinition);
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
        /// Writes one group. When create is true it always inserts. When create is false it inserts
        /// if Id is null or empty, and otherwise replaces the stored document with that Id.
        /// </summary>
        public void SchreibeKeyGroup(KeyGroup anlage, bool create)
        {
            try
            {
                var col = GetCollection();

                // Example: an anlage with Id "" and create false goes to InsertOne, while one with
                // Id "abc" goes to ReplaceOne filtered on Id "abc".
                if (!create)
                {
                    // A null anlage on this path throws NullReferenceException on anlage.Id, which
                    // the last catch reports as an unknown error.
                    if (string.IsNullOrEmpty(anlage.Id))
                    {
                        col.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
                    }
                    else
                    {
                        var builder = Builders<KeyGroup>.Filter;
                        var id = builder.Eq(s => s.Id, anlage.Id);
                        // ReplaceOne is called without options, so the driver does not upsert. If
                        // no document has this Id, nothing is written and no event is raised.
                        col.ReplaceOne(id, MongoKeyHelper.UpdateRecord(anlage));
                    }
                }
                else
                {
                    col.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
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
        /// Public entry point for any IQueryable of KeyGroup. Enumerating it inside the try is what
        /// runs the query, so fetch errors from AlleGroupMitGroupName are reported here. A null
        /// query returns null with no event.
        /// </summary>
        public KeyGroupCollection MasterQueryKeyGroup(IQueryable<KeyGroup> query)
        {
            if (query == null)
            {
                return null;
            }

            try
            {
                KeyGroupCollection temp = new KeyGroupCollection();
                foreach (KeyGroup anlage in query)
                {
                    temp.Add(anlage.CheckForEmpty());
                }

                return temp;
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
        /// Resolves the collection through BaseSingle.GetDatabase().MongoStore on every call, using
        /// the current CollectionName, so this class keeps no collection handle.
        /// </summary>
        private static IMongoCollection<KeyGroup> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyGroup>(CollectionName);
        }

        /// <summary>
        /// Safe to call with no subscribers, like the direct ErrorFired calls elsewhere in this
        /// class.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error) => ErrorFired?.Invoke(this, error);
    }
}
