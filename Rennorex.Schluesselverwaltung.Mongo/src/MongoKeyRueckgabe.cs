/*
 * Reads, counts, writes and deletes KeyRueckgabe documents in the MongoDB collection named by
 * CollectionName, and reaches that collection through GetCollection on each call. Read methods
 * either load all documents or build a filtered, date-ordered LINQ query and pass it to
 * MasterQueryKeyRueckgaben. That method runs the query, keeps only records that pass
 * MandantAndGroupCheck and adds each one as returned by CheckForEmpty. The data methods do not
 * throw driver failures to the caller. They catch them, raise ErrorFired with a matching
 * MongoErrorClasses value and the exception message, and then return null, long.MinValue or
 * nothing, so callers should subscribe to ErrorFired and treat those returns as failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Instances hold no data of their own beyond the ErrorFired subscribers. All state lives in
    /// the database and the static CollectionName, so several instances work on the same records.
    /// </summary>
    public class MongoKeyRueckgabe
    {
        /// <summary>
        /// Name of the collection that every method reaches through GetCollection and that
        /// RemoveAll drops. As a mutable static field, changing it redirects all instances at once.
        /// </summary>
        internal static string CollectionName = "keyRueckgaben";

        /// <summary>
        /// The event define for the Error events in this class.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="error">Event arguments</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// The error events that are to be fired, when anything wents wrong in this class
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Passes a received error event on as the ErrorFired event of this class.
        /// </summary>
        /// <param name="sender">the sender of the received event</param>
        /// <param name="e">The Event arguments</param>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Re-raises the event with this instance as sender, so subscribers see the repository
            // rather than the original source. ErrorFired is never null here because it is
            // initialised with an empty delegate.
            ErrorFired(this, e);
        }


        /// <summary>
        /// Gets all Rueckgaben from the Database
        /// </summary>
        /// <returns>List of KeyRueckgabe</returns>
        public KeyRueckgabeCollection AlleKeyRueckgaben()
        {
            // Created before the query, so the result is an empty collection rather than null when
            // the database holds no records or none pass the check.
            var keys = new KeyRueckgabeCollection();

            try { 
                // Loads every document into memory first; the mandant and group filtering happens
                // client-side in the loop below, not in the database query.
                var coll = GetCollection().Find(_ => true).ToList();

                // Records rejected by MandantAndGroupCheck are skipped without any event, and each
                // kept record is added in the form returned by CheckForEmpty.
                foreach (var key in coll)
                    if (MandantAndGroupCheck.Check(key))
                        keys.Add(key.CheckForEmpty());

                return keys;
            }
            catch (MongoWriteException me)
            {
                // Each catch maps one exception type to a MongoErrorClasses value, with the
                // driver-specific types ahead of the general Exception handler, which takes
                // whatever is left. After any of them, control falls through to the null return
                // below.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after an exception. Null here means failure, while an empty collection
            // means there were no visible records.
            return null;
        }

        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection through its database instead of deleting documents,
                // so records of every mandant and group are removed without any
                // MandantAndGroupCheck. MongoDB creates the collection again on the next insert.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }


        /// <summary>
        /// Gets all Rueckgaben ordered by Datum from the Database
        /// </summary>
        /// <returns>List of KeyRueckgaben</returns>
        public KeyRueckgabeCollection AlleSchluesselRueckgaben()
        {
            try
            {
                // Only builds a LINQ query, and nothing is sent to the database until
                // MasterQueryKeyRueckgaben enumerates it, so read errors are reported inside that
                // method. Keeps AusleihTyp 1 (the Zylinder methods use 2) and sorts ascending by
                // AusleihDatum.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == 1)
                    .OrderBy(e => e.AusleihDatum);

                // On failure MasterQueryKeyRueckgaben fires ErrorFired itself and returns null,
                // which is passed straight through. The catch blocks here cover errors from
                // GetCollection and from building the query.
                return MasterQueryKeyRueckgaben(query);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Gets all KeyRueckgaben from the Database for a given Person. They are ordered by date.
        /// </summary>
        /// <param name="person">The person</param>
        /// <returns>List of KeyRueckgabe</returns>
        public KeyRueckgabeCollection AlleSchluesselRueckgabenEinerPerson(KeyPerson person)
        {
            // A null person yields null without firing ErrorFired, so by return value alone
            // callers cannot tell it apart from a failed query.
            if (person == null)
                return null;

            try
            {
                // Combines AusleihTyp 1 with RueckgabeVon equal to the person's Id, both evaluated
                // by the database, and orders the matches by AusleihDatum.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == 1 && e.RueckgabeVon == person.Id)
                    .OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyRueckgaben(query);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Gets all Rueckgaben ordered by Datum from the Database
        /// </summary>
        /// <returns>List of KeyRueckgaben</returns>
        public KeyRueckgabeCollection AlleZylinderRueckgaben()
        {
            try
            {
                // Same shape as AlleSchluesselRueckgaben but selects AusleihTyp 2, again ordered
                // ascending by AusleihDatum.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == 2)
                    .OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyRueckgaben(query);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Gets all KeyRueckgaben from the Database for a given Person. They are ordered by date.
        /// </summary>
        /// <param name="person">The person</param>
        /// <returns>List of KeyRueckgabe</returns>
        public KeyRueckgabeCollection AlleZylinderRueckgabenEinerPerson(KeyPerson person)
        {
            // As in the Schluessel variant, a null person returns null without querying or firing
            // ErrorFired.
            if (person == null)
                return null;

            try
            {
                // Person-restricted counterpart of AlleZylinderRueckgaben: AusleihTyp 2 and
                // RueckgabeVon equal to person.Id.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == 2 && e.RueckgabeVon == person.Id)
                    .OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyRueckgaben(query);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Counts the number of Rueckgaben in the database
        /// </summary>
        /// <returns>Number of Rueckgaben</returns>
        public long CountAllKeyRueckgabe()
        {
            try
            {
                // Loads all documents and counts the list in memory. Unlike the read methods it
                // applies no MandantAndGroupCheck, so the count can be larger than the number of
                // records AlleKeyRueckgaben returns.
                var coll = GetCollection().Find(_ => true).ToList();
                return coll.Count();
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // long.MinValue marks failure, since a real count is never negative; callers must
            // check for it before using the number.
            return long.MinValue;
        }


        /// <summary>
        /// Gets a specific KeyRueckgabe from the Databse
        /// </summary>
        /// <param name="zeiger">The ID of the Rueckgabe</param>
        /// <returns>KeyRueckgabe</returns>
        public KeyRueckgabe LeseKeyRueckgabe(string zeiger)
        {
            // Null or empty ids return null at once, without touching the database or firing
            // ErrorFired.
            if (string.IsNullOrEmpty(zeiger))
                return null;

            try
            {

                // Exact-match filter on the Id property, built with the driver's typed filter
                // builder so the property maps to its stored field name.
                var filter = Builders<KeyRueckgabe>.Filter.Eq(s => s.Id, zeiger);

                var coll = GetCollection().Find(filter).ToList();

                if (coll != null)
                {
                    if (coll.Any())
                    {
                        // If several documents matched, only the first one is considered.
                        var rueckgabe = coll.FirstOrDefault();
                        if (rueckgabe != null)
                        {
                            // A record that exists but fails MandantAndGroupCheck comes back as
                            // null, the same as a missing one, so a caller cannot tell an unknown
                            // id from a rejected one. Unlike the collection reads, this result is
                            // not passed through CheckForEmpty.
                            if (MandantAndGroupCheck.Check(rueckgabe))
                                return rueckgabe;
                            return null;
                        }
                    }
                }
                return null;
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Deletes a KeyRueckgabe from the Database
        /// </summary>
        /// <param name="id">ID of the keyRueckgabe</param>
        public void LoescheKeyRueckgabe(string id)
        {
            try
            {
                GetCollection();
                var filter = Builders<KeyRueckgabe>.Filter.Eq(s => s.Id, id);
                // Deletes at most one document with that Id. An Id with no match deletes nothing
                // and raises no error, and no MandantAndGroupCheck is done before deleting.
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Update a KeyRueckgabe in the Database or creates a new one
        /// </summary>
        /// <param name="rueckgabe">A KeyRueckgabe</param>
        /// <param name="create">sets create to new in create mode</param>
        public void SchreibeKeyRueckgabe(KeyRueckgabe rueckgabe, Boolean create)
        {
            // Dates are converted to UTC on the passed object itself, so the caller's instance
            // changes. This happens before the try block, so a null rueckgabe throws
            // NullReferenceException to the caller instead of firing ErrorFired. For a DateTime of
            // Kind Local or Unspecified, 10:00 at UTC+1 becomes 09:00; a value already in UTC
            // stays unchanged.
            rueckgabe.AusleihDatum = rueckgabe.AusleihDatum.ToUniversalTime();
            rueckgabe.RueckgabeDatum = rueckgabe.RueckgabeDatum.ToUniversalTime();

            try
            {
                var coll = GetCollection();

                // With create false, the Id decides the action: an empty Id means a new record to
                // insert, otherwise the stored document with that Id is replaced.
                if (!create)
                {

                    if (string.IsNullOrEmpty(rueckgabe.Id)) // Unbekanntes Element
                        coll.InsertOne(MongoKeyHelper.UpdateRecord(rueckgabe));
                    else // Bekanntes Element
                    {
                        var filter = Builders<KeyRueckgabe>.Filter.Eq(s => s.Id, rueckgabe.Id);
                        // ReplaceOne is called without upsert, so if no document has this Id
                        // nothing is written and no exception is raised.
                        coll.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(rueckgabe));
                    }
                }
                else
                {
                    // With create true the record is always inserted, whatever Id it carries. The
                    // document written is whatever MongoKeyHelper.UpdateRecord returns.
                    coll.InsertOne(MongoKeyHelper.UpdateRecord(rueckgabe));
                }
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Master Query for KeyRueckgabe. Create Generic Query for Database first
        /// </summary>
        /// <param name="query">Generic Database Query</param>
        /// <returns>Result to Query</returns>
        public KeyRueckgabeCollection MasterQueryKeyRueckgaben(IQueryable<KeyRueckgabe> query)
        {
            // A null query returns null without firing ErrorFired.
            if (query == null)
                return null;
            try
            {
                var keyQuery = new KeyRueckgabeCollection();

                // Enumerating the IQueryable runs the query against the database here, so the
                // caller's OrderBy is kept. Records failing MandantAndGroupCheck are dropped and
                // the rest are added as returned by CheckForEmpty.
                foreach (var key in query)
                    if (MandantAndGroupCheck.Check(key))
                        keyQuery.Add(key.CheckForEmpty());

                // Empty, not null, when the query matched nothing or every record was filtered
                // out.
                return keyQuery;
            }
            catch (MongoWriteException me)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, me.Message));
            }
            catch (MongoWriteConcernException me2)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, me2.Message));
            }
            catch (TimeoutException me3)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, me3.Message));
            }
            catch (MongoConnectionException me4)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, me4.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }


        private static IMongoCollection<KeyRueckgabe> GetCollection()
        {
            // Resolves the database and collection on each call instead of caching them. Each
            // caller invokes this inside its try block, so an exception from
            // BaseSingle.GetDatabase is reported through ErrorFired.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyRueckgabe>(CollectionName);
        }

        /// <summary>
        /// Fires the ErrorFired event with the given arguments, if anyone listens to it.
        /// </summary>
        /// <param name="error">The Event arguments</param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Public way to raise ErrorFired with this instance as sender, for code outside the
            // class that reports an error through the same event.
            ErrorFired?.Invoke(this, error);
        }

    }


}
