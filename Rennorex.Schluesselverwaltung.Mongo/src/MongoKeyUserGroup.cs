/*
 * Reads, writes and deletes KeyUserGroup documents in the MongoDB collection named by
 * CollectionName, which GetCollection looks up through BaseSingle on each call. Each data
 * operation catches driver and general exceptions, turns them into a KeyErrorEventArg with a
 * MongoErrorClasses value and raises ErrorFired instead of throwing. Methods that return data then
 * return null, so null can mean bad input, no match or a reported error. Lookups by user build a
 * LINQ query and hand it to MasterQueryKeyUserGroup, which runs it and keeps only groups passing
 * MandantAndGroupCheck.CheckMandant; AlleKeyUserGroup and LeseKeyUserGroup return results without
 * that check.
 */
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyUserGroup
    {
        /// <summary>
        /// Used by GetCollection and by RemoveAll's DropCollection, so both always address the same
        /// collection name.
        /// </summary>
        internal static string CollectionName = "keyusergroup";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Starting with an empty delegate means the catch blocks can call ErrorFired directly
        /// without a null check, even when nothing has subscribed.
        /// </summary>
        public event System.EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Re-raises an error received from another sender with this instance as the sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        /// <summary>
        /// Returns every stored group with no mandant filtering; an empty collection when none
        /// exist, null after a reported error.
        /// </summary>
        public KeyUserGroupCollection AlleKeyUserGroup()
        {
            try
            {
                KeyUserGroupCollection re = new KeyUserGroupCollection();

                IMongoCollection<KeyUserGroup> grCol = GetCollection();
                // The always-true filter matches all documents, and ToList runs the query here, so
                // server errors surface inside this try.
                List<KeyUserGroup> grList = grCol.Find(_ => true).ToList();
                foreach (KeyUserGroup gl in grList)
                {
                    re.Add(gl);
                }

                return re;
            }
            catch (MongoWriteException e1)
            {
                // Driver-specific exceptions are listed before the final System.Exception catch so
                // each maps to its own error class; only the message text reaches subscribers and
                // nothing is rethrown.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
            // Reached only when one of the catch blocks above has run.
            return null;
        }

        /// <summary>
        /// Drops the whole collection, not just its documents; MongoDB creates a collection again
        /// on its next write, so a later SchreibeKeyUserGroup still works.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
        }

        /// <summary>
        /// A null or empty id returns null at once, without a query or an event.
        /// </summary>
        public KeyUserGroup LeseKeyUserGroup(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }
            try
            {
                IMongoCollection<KeyUserGroup> grCol = GetCollection();
                // Matches on the Id property; if several documents matched, only the first is
                // returned.
                FilterDefinition<KeyUserGroup> filter = Builders<KeyUserGroup>.Filter.Eq(s => s.Id, zeiger);
                List<KeyUserGroup> grList = grCol.Find(filter).ToList();

                // ToList never yields null, so in practice this is the empty check: no match
                // returns null.
                if (grList != null && grList.Any())
                {
                    KeyUserGroup gl = grList.FirstOrDefault();
                    if (gl != null)
                    {
                        return gl;
                    }
                }

                return null;
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
            return null;
        }

        /// <summary>
        /// The query is only built here; it runs when MasterQueryKeyUserGroup enumerates it, and
        /// that method's own catch blocks report server errors and return null, which this method
        /// passes on.
        /// </summary>
        public KeyUserGroupCollection KeyUserGroupEinesUsers(string user)
        {
            if (string.IsNullOrEmpty(user))
            {
                return null;
            }
            try
            {
                // Exact string equality on AssignedUser, so "user1" does not match "User1".
                var query = GetCollection().AsQueryable().Where(e => e.AssignedUser == user);

                return MasterQueryKeyUserGroup(query);
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
            return null;
        }

        /// <summary>
        /// DeleteOne removes at most one document with this Id; no match is silent, and the id is
        /// sent to the server without an emptiness check.
        /// </summary>
        public void LoescheKeyUserGroup(string id)
        {
            try
            {
                GetCollection();
                FilterDefinition<KeyUserGroup> filter = Builders<KeyUserGroup>.Filter.Eq(s => s.Id, id);

                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
        }

        /// <summary>
        /// With create true the group is always inserted; with create false an empty Id leads to an
        /// insert and a set Id to a replace of the document with that Id.
        /// </summary>
        public void SchreibeKeyUserGroup(KeyUserGroup gruppe, bool create)
        {
            try
            {
                IMongoCollection<KeyUserGroup> grCol = GetCollection();
                if ((create == false))
                {
                    if (string.IsNullOrEmpty(gruppe.Id))
                    {
                        // Example: create false and Id "" inserts a new document instead of
                        // replacing anything.
                        grCol.InsertOne(gruppe);
                    }
                    else
                    {
                        FilterDefinition<KeyUserGroup> filter = Builders<KeyUserGroup>.Filter.Eq(s => s.Id, gruppe.Id);
                        // ReplaceOne is called without upsert, so if no document has this Id
                        // nothing is written and no error is raised.
                        grCol.ReplaceOne(filter, gruppe);
                    }
                }
                else
                {
                    // An insert that breaks a unique index throws MongoWriteException, which
                    // becomes a MongoWriteError event rather than an exception.
                    grCol.InsertOne(gruppe);
                }
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
        }

        /// <summary>
        /// Public so callers can pass their own query; enumerating the query runs it against the
        /// server, and each result is kept only when CheckMandant returns true. Example: three
        /// matches with one failing the check give a collection of two.
        /// </summary>
        public KeyUserGroupCollection MasterQueryKeyUserGroup(IQueryable<KeyUserGroup> query)
        {
            if (query == null)
            {
                // A null query returns null without raising an event, the same as the
                // empty-argument checks elsewhere.
                return null;
            }
            try
            {
                KeyUserGroupCollection re = new KeyUserGroupCollection();

                foreach (KeyUserGroup gl in query)
                {
                    if (MandantAndGroupCheck.CheckMandant(gl))
                    {
                        re.Add(gl);
                    }
                }
                return re;
            }
            catch (MongoWriteException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e1.Message));
            }
            catch (MongoWriteConcernException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e1.Message));
            }
            catch (System.TimeoutException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e1.Message));
            }
            catch (MongoConnectionException e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e1.Message));
            }
            catch (System.Exception e1)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e1.Message));
            }
            return null;
        }

        /// <summary>
        /// Static and stateless: every call fetches the handle again from
        /// BaseSingle.GetDatabase().MongoStore, so no collection reference is cached in this class.
        /// </summary>
        private static IMongoCollection<KeyUserGroup> GetCollection()
        {
            IMongoCollection<KeyUserGroup> grCol = BaseSingle.GetDatabase().MongoStore.GetCollection<KeyUserGroup>(CollectionName);
            return grCol;
        }

        /// <summary>
        /// Lets outside code report an error to this instance's ErrorFired subscribers, with this
        /// instance as the sender.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
