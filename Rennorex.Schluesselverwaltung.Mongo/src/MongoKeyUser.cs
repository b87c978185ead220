/*
 * Reads and writes KeyUser documents in the "keyuser" MongoDB collection, which GetCollection
 * resolves through BaseSingle.GetDatabase().MongoStore on every call. List queries return a
 * KeyUserCollection of the matched documents, each passed through CheckForEmpty; the name search
 * only builds a LINQ filter and hands it to MasterQueryKeyUser, which runs it. Every public method
 * catches all exceptions, raises ErrorFired with a MongoErrorClasses category and the exception
 * message, and then returns a sentinel: null for lists and single records, long.MinValue for the
 * count, nothing for writes. Callers therefore need an ErrorFired subscriber to tell a failure
 * from an empty or missing result.
 */
using System;
using System.Collections.ObjectModel;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using System.Linq;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Mongo Key User
    /// </summary>
    public class MongoKeyUser
    {
        #region Events

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// The empty initial handler keeps the event non-null, which is why the catch blocks call
        /// it without a check.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Invokes ErrorFired without a null check, as the catch blocks do; the event always
        /// holds an empty handler, so it is never null.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }

        #endregion

        #region Suche
        /// <summary> Alle Key User mit UserName enthält suche </summary>
        /// <param name="suche"> Suchstring </param>
        /// <returns> Resultat Liste, null falls Fehler </returns>
        public KeyUserCollection AlleUserMitUserName(string suche)
        {
            // Null or empty search text returns null without any database call, the same value a
            // failure produces, so an empty search cannot list all users.
            if (string.IsNullOrEmpty(suche) == true) { return null; }

            try
            {
                // Builds a deferred query; nothing reaches the server until MasterQueryKeyUser
                // enumerates it, and that method catches and reports its own failures, so this try
                // mostly covers building the query. The driver turns Contains into a substring
                // match on UserName; e.g. "mei" matches a UserName of "Schmeier".
                IQueryable<KeyUser> query = GetCollection().AsQueryable().Where(e => e.UserName.Contains(suche));

                return this.MasterQueryKeyUser(query);
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }
        #endregion

        #region KeyUser Mongo
        /// <summary> Alle KeyUser auslesen </summary>
        /// <returns> Resultat Liste, null falls Fehler </returns>
        public KeyUserCollection AlleKeyUser()
        {
            try
            {
                KeyUserCollection result = new KeyUserCollection();

                // An always-true filter loads every document into memory before mapping; the
                // object returned by CheckForEmpty, not the raw document, is what gets stored.
                foreach (KeyUser user in GetCollection().Find(_ => true).ToList())
                {
                    result.Add(user.CheckForEmpty());
                }

                return result;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary> overall number of entries in collection </summary>
        /// <returns> Number of items in collection </returns>
        public long CountAllKeyUser()
        {
            try
            {
                // Counts by loading every document and taking the list size, so the cost grows
                // with the collection; e.g. 500 users means 500 documents transferred to produce
                // 500.
                return GetCollection().Find(_ => true).ToList().Count;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // long.MinValue marks failure and cannot be a real count, which is never negative, so
            // callers can test for a result below zero.
            return long.MinValue;
        }

        /// <summary> Alle Datensätze aus Collection entfernen </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection instead of deleting documents, so indexes on it are
                // removed too; GetCollection still returns a handle afterwards, and MongoDB
                // creates the collection again on the next insert.
                GetCollection().Database.DropCollection(MongoKeyUser.CollectionName); // erstmal löschen
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary> Liest den Datensatz speziellen Datensatz </summary>
        /// <param name="zeiger"> Datenbankzeiger </param>
        /// <returns> Resultat Person, null falls Fehler </returns>
        public KeyUser LeseKeyUser(string zeiger)
        {
            // Null or empty id returns null without querying.
            if (string.IsNullOrEmpty(zeiger) == true) { return null; }

            try
            {
                // Matches on Id; ToList materializes every hit and only the first is returned.
                FilterDefinition<KeyUser> filter = Builders<KeyUser>.Filter.Eq(s => s.Id, zeiger);
                var results = GetCollection().Find(filter).ToList();

                if (results != null && results.Any() == true)
                {
                    KeyUser result = results.FirstOrDefault();
                    if (result != null)
                        return result;
                }

                // No match gives null, the same value as a failure, so only ErrorFired separates
                // the two cases.
                return null;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary> Liest den Datensatz speziellen Datensatz ( unterstützt AD UserId )
        /// Stellt sicher, dass es ein DEFAULT Benutzer für im Schlüssel DB deklarierte nicht existente 
        /// Användner exisiert</summary>
        /// <param name="zeiger"> Datenbankzeiger </param>
        /// <returns> Resultat Person, null falls Fehler </returns>
        public KeyUser LeseKeyUserUserId(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger) == true) { return null; }
            // This fixed identifier is answered without the database: a new KeyUser named
            // "Default" with that identifier is built on each call, so it need not exist in the
            // collection and callers get a fresh instance every time.
            if (zeiger == "0755adaa-4114-4557-bbc7-ff1c717b6b1e")
            {
                return new KeyUser("Default", "0755adaa-4114-4557-bbc7-ff1c717b6b1e");
            }

            try
            {
                // Unlike LeseKeyUser this matches on UserId, not Id; if several documents share a
                // UserId, the first one the server returns wins.
                FilterDefinition<KeyUser> filter = Builders<KeyUser>.Filter.Eq(s => s.UserId, zeiger);
                var results = GetCollection().Find(filter).ToList();

                if (results != null && results.Any() == true)
                {
                    KeyUser result = results.FirstOrDefault();
                    if (result != null)
                        return result;
                }

                return null;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }


        /// <summary> Löscht den speziellen Datensatz </summary>
        /// <param name="id"> Datenbankzeiger </param>
        public void LoescheKeyUser(string id)
        {
            try
            {
                GetCollection();
                // Deletes at most one document whose Id equals id; when none matches, nothing is
                // removed and no error is raised.
                FilterDefinition<KeyUser> filter = Builders<KeyUser>.Filter.Eq(s => s.Id, id);
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary> Schreibt den Datensatz auf die Datenbank </summary>
        /// <param name="user"> Schreibzeiger </param>
        /// <param name="create"> create wird benötigt bei Suchdelegate, welche anonymous Entitties haben </param>
        public void SchreibeKeyUser(KeyUser user, bool create)
        {
            try
            {
                var collection = GetCollection();

                // With create false, an empty Id means a new document and InsertOne; otherwise
                // ReplaceOne overwrites the document with that Id, and if none has it nothing is
                // written, since no upsert option is passed. A null user fails at user.Id and is
                // reported as UnknownError by the general catch.
                if (create == false)
                {
                    if (string.IsNullOrEmpty(user.Id) == true)
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(user));
                    }
                    else
                    {
                        var filter = Builders<KeyUser>.Filter.Eq(s => s.Id, user.Id);
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(user));
                    }

                }
                else
                {
                    // With create true the record is inserted whatever its Id holds; every path
                    // writes the object returned by MongoKeyHelper.UpdateRecord, not the passed
                    // user directly.
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(user));
                }
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary> Masterquery für Mongo Queries Key User </summary>
        /// <param name="query"> Übergabe query Statement </param>
        /// <returns> Query als KeyUser, null falls Fehler </returns>
        public KeyUserCollection MasterQueryKeyUser(IQueryable<KeyUser> query)
        {
            // A null query returns null immediately, without raising ErrorFired.
            if (query == null) { return null; }

            try
            {
                KeyUserCollection result = new KeyUserCollection();

                // Enumerating the IQueryable executes it against the server here, so server,
                // timeout and connection failures of queries built by callers such as
                // AlleUserMitUserName are caught and reported by this method.
                foreach (KeyUser record in query)
                {
                    result.Add(record.CheckForEmpty());
                }

                return result;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Shared by GetCollection and RemoveAll; being static and internal, a change to it made
        /// anywhere in the assembly redirects every instance to another collection.
        /// </summary>
        internal static string CollectionName = "keyuser"; // Collection für KeyUser

        /// <summary>
        /// Resolves the collection anew on each call from BaseSingle's database, so no handle is
        /// kept on the instance.
        /// </summary>
        private static IMongoCollection<KeyUser> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyUser>(MongoKeyUser.CollectionName);
        }

        /// <summary> Event Auslösen </summary>
        /// <param name="error"> Error Argument </param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Lets code outside the class raise ErrorFired on this object with an argument it has
            // built.
            this.ErrorFired?.Invoke(this, error);
        }
    }
}
