/*
 * Reads, writes and deletes KeyProfileData records in the MongoDB collection named by
 * CollectionName, fetching that collection again on every call through GetCollection. The three
 * read paths (AlleProfile, LeseProfil, MasterQueryKeyProfileData) pass each record through
 * MandantAndGroupCheck.Check and keep only those it accepts. Records being written first go
 * through MongoKeyHelper.UpdateRecord. Each database method catches every exception, maps it to a
 * MongoErrorClasses value and raises ErrorFired instead of throwing. Methods with a result then
 * return null, so callers must listen to ErrorFired to tell a failure from an empty or rejected
 * result.
 */
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// This is the class where we work on the database and the collection
    /// to work with the data obtained from the KeyProfileData class.
    /// </summary>
    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Well, they're unknown the possible exceptions which could be occur here.")]
    public class MongoKeyProfileData
    {
        public delegate void ErrorEventHandler(Object sender, KeyErrorEventArg error);

        /// <summary>
        /// Starting with an empty delegate means the handlers can call ErrorFired directly without
        /// a null check. Raising it when nobody has subscribed does nothing rather than throwing a
        /// NullReferenceException.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Shared by GetCollection and RemoveAll, so every operation in this class targets the same
        /// collection. Because the field is static and not readonly, changing it redirects all
        /// instances at once.
        /// </summary>
        internal static String CollectionName = "keyprofile";

        /// <summary>
        /// Re-raises an incoming error with this instance as the sender, replacing whatever sender
        /// the original event carried.
        /// </summary>
        private void FehlerAbfangen(Object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }

        /// <summary>
        /// Selects all the entries from the collection and returns the collection of all profile
        /// </summary>
        /// <returns>The list of all KeyProfileData</returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Well, there are mongoDB argument.")]
        public KeyProfileDataCollection AlleProfile()
        {
            // The specific driver and timeout exceptions are matched first, and anything else ends
            // in the final Exception catch as UnknownError. After any catch, control falls through
            // to the closing return null.
            try
            {
                KeyProfileDataCollection keyProfilDataColl = new KeyProfileDataCollection();

                // The always-true filter matches every document, and ToList loads them all into
                // memory before the access check runs on the client. For example, 10 stored
                // profiles of which 3 fail the check yield a collection of 7.
                foreach (KeyProfileData profil in GetCollection().Find(_ => true).ToList())
                {
                    if (MandantAndGroupCheck.Check(profil))
                    {
                        keyProfilDataColl.Add(profil);
                    }
                }

                // An empty database collection, or one where every profile is rejected, still
                // returns an empty collection here. Null is returned only after an exception.
                return keyProfilDataColl;
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // Reached only after one of the catch blocks has raised ErrorFired.
            return null;
        }

        /// <summary>
        /// This is to delete all data from the keyProfile
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection, including its indexes, rather than deleting
                // documents one by one. Because nothing is read first, no MandantAndGroupCheck
                // applies to what is removed.
                GetCollection().Database.DropCollection(MongoKeyProfileData.CollectionName);
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Reads the record by the given id.
        /// </summary>
        /// <param name="zeiger">The Id for the collection entry</param>
        /// <returns>The KeyProfileData</returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Well, there are mongoDB argument.")]
        public KeyProfileData LeseProfil(String zeiger)
        {
            // A null or empty id returns null without querying the database and without raising
            // ErrorFired, which looks the same to the caller as a missing record.
            if (String.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                // Matches documents whose Id equals the given string exactly.
                FilterDefinition<KeyProfileData> filter = Builders<KeyProfileData>.Filter.Eq(s => s.Id, zeiger);
                List<KeyProfileData> keySimple = GetCollection().Find(filter).ToList();

                // If several documents share the id, only the first one returned by the driver is
                // considered.
                if (keySimple != null && keySimple.Any())
                {
                    KeyProfileData simple = keySimple.FirstOrDefault();

                    if (simple != null)
                    {
                        // A profile that exists but fails the check also yields null, so callers
                        // cannot tell it apart from a missing id.
                        if (MandantAndGroupCheck.Check(simple))
                        {
                            return simple;
                        }

                        return null;
                    }
                }

                return null;
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// The entry with the given unique ID will be deleted from the database.
        /// </summary>
        /// <param name="id">The unique ID within the database</param>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Well, there are mongoDB argument.")]
        public void LoescheKeyProfile(String id)
        {
            // Deletes at most one matching document. An id that matches nothing is not an error:
            // the driver reports zero deletions and no event is raised.
            try
            {
                IMongoCollection<KeyProfileData> collection = GetCollection();
                FilterDefinition<KeyProfileData> filter = Builders<KeyProfileData>.Filter.Eq(s => s.Id, id);
                collection.DeleteOne(filter);
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Passes the current information to the KeyProfile and inserts a new entry
        /// if there was a loading before, otherwise it updates the information
        /// </summary>
        /// <param name="anlage">The current information in KeyProfileData</param>
        /// <param name="create">If yes we create a new one</param>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Well, there are mongoDB argument.")]
        public void SchreibeKeyProfileData(KeyProfileData anlage, Boolean create)
        {
            try
            {
                IMongoCollection<KeyProfileData> collection = GetCollection();

                // With create false, an empty Id means the record was never stored, so it is
                // inserted; otherwise it replaces the stored document with that Id. With create
                // true it is always inserted, whatever its Id. A null anlage with create false
                // fails on anlage.Id and surfaces as UnknownError through ErrorFired.
                if (!create)
                {
                    if (String.IsNullOrEmpty(anlage.Id))
                    {
                        // The object returned by UpdateRecord, not anlage itself, is what gets
                        // stored, on all three write paths.
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
                    }
                    else
                    {
                        FilterDefinition<KeyProfileData> filter = Builders<KeyProfileData>.Filter.Eq(s => s.Id, anlage.Id);
                        // ReplaceOne is called without upsert, so if no document has this Id
                        // nothing is written and no event is raised.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(anlage));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(anlage));
                }
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// This is the allrounder to create query functions
        /// </summary>
        /// <param name="query">The query which was done before</param>
        /// <returns>The collection of KeyProfileData</returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Well, there are mongoDB argument.")]
        public KeyProfileDataCollection MasterQueryKeyProfileData(IQueryable<KeyProfileData> query)
        {
            // A null query returns null without raising ErrorFired, the same result an exception
            // produces further down.
            if (query == null)
            {
                return null;
            }

            try
            {
                KeyProfileDataCollection keyProfilDataColl = new KeyProfileDataCollection();

                // Enumerating the query is what runs it against the database. Any driver
                // exceptions therefore arise inside this loop and are handled by the catches
                // below, not where the query was built.
                foreach (KeyProfileData profil in query)
                {
                    if (MandantAndGroupCheck.Check(profil))
                    {
                        keyProfilDataColl.Add(profil);
                    }
                }

                return keyProfilDataColl;
            }
            catch (MongoWriteException we)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, we.Message));
            }
            catch (MongoWriteConcernException wcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcEx.Message));
            }
            catch (TimeoutException te)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, te.Message));
            }
            catch (MongoConnectionException mcEx)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcEx.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary>
        /// The database is resolved through BaseSingle.GetDatabase() on every call instead of being
        /// cached in this class, so each public method looks up the collection anew.
        /// </summary>
        private static IMongoCollection<KeyProfileData> GetCollection()
        {
            IMongoDatabase db = BaseSingle.GetDatabase().MongoStore;
            return db.GetCollection<KeyProfileData>(MongoKeyProfileData.CollectionName);
        }

        /// <summary>
        /// Lets outside code raise ErrorFired with this instance as the sender. The
        /// null-conditional call covers the case where the field holds no delegate.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            this.ErrorFired?.Invoke(this, error);
        }
    }
}
