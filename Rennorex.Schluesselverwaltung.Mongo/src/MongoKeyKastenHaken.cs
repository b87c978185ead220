/*
 * Reads, writes and deletes KeyKastenHaken documents in one MongoDB collection, matching them by
 * Id or by the pair IdSchluesselkasten and HakenId. The methods that return entities, and
 * AendereKeyKastenHaken, pass what they find through MandantAndGroupCheck.Check and act only on
 * documents that pass; the delete methods and MasterQueryKeyKastenHaken make no such check. Each
 * public method wraps its driver calls in the same catch chain, which turns an exception into a
 * KeyErrorEventArg with a MongoErrorClasses category, raises ErrorFired and then returns null,
 * false or nothing. A caller therefore has to subscribe to ErrorFired before calling to learn why
 * a result is null or false. The collection handle is looked up anew by GetCollection on every
 * call, so an instance holds no state beyond its event subscribers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyKastenHaken
    {
        /// <summary>
        /// Name of the collection used by GetCollection and dropped by RemoveAll; it is a static,
        /// writable field, so a change to it redirects every instance at once.
        /// </summary>
        internal static string CollectionName = "keykastenhaken";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Raised from every catch block with a category and the exception message; most raise
        /// sites use ?.Invoke, so with no subscriber the error vanishes and the caller sees only
        /// the null or false result.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;


        /// <summary>
        /// Re-raises an incoming error with this instance as sender, dropping the original sender.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }
		/// <summary>
		/// Loads the whole collection into memory with an always-true filter and keeps only
		/// documents that pass MandantAndGroupCheck.Check. No visible documents give an empty
		/// collection, while an exception gives null after ErrorFired, so callers can tell an empty
		/// result from a failure.
		/// </summary>
		public KeyKastenHakenCollection AlleKeyKastenHaken()
		{
		    var shs = new KeyKastenHakenCollection();
			try
			{
				foreach (var gel in GetCollection().Find(_ => true).ToList())
				{
				    if (MandantAndGroupCheck.Check(gel)) shs.Add(gel);
                }
			    return shs;
			}
			catch (MongoWriteException ex)
			{
			    // The catches run from specific driver errors to the general Exception, which must
			    // stay last so each known failure keeps its own MongoErrorClasses category; after
			    // raising, execution falls through to the null return.
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
		    }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		    // null lifern
		    return null;
		}

        /// <summary>
        /// Drops the entire collection through its parent database, removing all documents
        /// regardless of tenant or group; MongoDB creates a collection of that name again on the
        /// next insert.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Finds documents whose IdSchluesselkasten and HakenId both match; an empty box id returns
        /// null at once, but hakenid is not checked and goes into the filter as given.
        /// </summary>
        public KeyKastenHaken LeseKeyKastenHaken(string schluesselkasten, string hakenid)
		{
			if (string.IsNullOrEmpty(schluesselkasten)) return null;
			try
			{
				// The & operator joins both Where filters into a single AND filter sent to the
				// server.
				var filter = Builders<KeyKastenHaken>.Filter.Where(e => e.IdSchluesselkasten == schluesselkasten) &
				             Builders<KeyKastenHaken>.Filter.Where(e => e.HakenId == hakenid);

                var result = GetCollection().Find(filter).ToList();
				if (result != null && result.Any())
				{
					// Only the first match is considered: if it fails MandantAndGroupCheck.Check
					// the result is null even when more documents match. For example, two
					// documents for box "A" and hook "3" yield the first one or null, never the
					// second.
					var ekl = result.FirstOrDefault();
				    if (ekl != null)
				    {
				            if (MandantAndGroupCheck.Check(ekl)) return ekl;
				            return null;
				    }
                }
                
                return null;
            }
            catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
		    }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		    // null lifern
		    return null;
		}
		/// <summary>
		/// Looks up one document by Id; a null or empty id returns null without a query, and a
		/// document that fails the tenant and group check comes back as null just like a missing
		/// one.
		/// </summary>
		public KeyKastenHaken LeseKeyKastenHaken(string zeiger)
		{
			if (string.IsNullOrEmpty(zeiger)) return null;
			try
			{
				var filter = Builders<KeyKastenHaken>.Filter.Eq(s => s.Id, zeiger);
                var result = GetCollection().Find(filter).ToList();
				if (result != null && result.Any())
				{
					var ekl = result.FirstOrDefault();
				    if (ekl != null)
				    {
				            if (MandantAndGroupCheck.Check(ekl)) return ekl;
				            return null;
				    }
                }
                
                return null;
            }
            catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		    // null lifern
		    return null;
        }
        
		/// <summary>
		/// All three ids must be non-empty; the record is found by box and hook, its SchluesselId
		/// is set to the new value and the document is written back. Returns false when nothing
		/// matches, when the first match fails the check, or after any exception.
		/// </summary>
		public bool AendereKeyKastenHaken(string schluesselkastenid, string schluesselid, string hakenid)
		{
			if (string.IsNullOrEmpty(schluesselkastenid)) return false;
			if (string.IsNullOrEmpty(schluesselid)) return false;
			if (string.IsNullOrEmpty(hakenid)) return false;

			try
			{
				var col = GetCollection();

				var filter = Builders<KeyKastenHaken>.Filter.Where(e => e.IdSchluesselkasten == schluesselkastenid) &
				             Builders<KeyKastenHaken>.Filter.Where(e => e.HakenId == hakenid);

                var result = GetCollection().Find(filter).ToList();
				if (result != null && result.Any())
				{
					var ekl = result.FirstOrDefault();
				    if (ekl != null)
				    {
				        if (MandantAndGroupCheck.Check(ekl))
				        {
				            ekl.SchluesselId = schluesselid;
				            // ReplaceOne reuses the box-and-hook filter, so the server replaces
				            // the first document it finds for that filter; true is returned once
				            // the call returns, without looking at its ReplaceOneResult.
				            col.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(ekl));
				            return true;
				        }
				        return false;
				    }
				}

                return false;
            }
            catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after a caught exception, because every path through the try block
            // returns.
            return false;
		}
		/// <summary>
		/// Deletes at most one document by Id; the id is not checked for null or empty and no
		/// tenant or group check is made.
		/// </summary>
		public void LoescheKeyKastenHaken(string id)
		{
			try
			{
				var col = GetCollection();
				var filter = Builders<KeyKastenHaken>.Filter.Eq(s => s.Id, id);
                col.DeleteOne(filter);
			}
            catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		}
		/// <summary>
		/// With create true the entity is always inserted; with create false an empty Id means
		/// insert and a set Id means replace by Id. A null keyzuordnung with create false fails on
		/// the Id access and is reported as UnknownError.
		/// </summary>
		public void SchreibeKeyKastenHaken(KeyKastenHaken keyzuordnung, bool create)
		{
            try
            {
                // Entität schreiben
                var collection = GetCollection();

                if (!create)
                {
                    if (string.IsNullOrEmpty(keyzuordnung.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(keyzuordnung));
                    }
                    else
                    {
                        var filter = Builders<KeyKastenHaken>.Filter.Eq(s => s.Id, keyzuordnung.Id);
                        // ReplaceOne is called without upsert options, so when no document has
                        // this Id nothing is written and no error is raised.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(keyzuordnung));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(keyzuordnung));
                }
			}
            catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

		}
		/// <summary>
		/// Inserts every entry as a new document through SchreibeKeyKastenHaken with create true. A
		/// failing entry is caught and reported inside that call, so the loop goes on with the next
		/// entry and earlier inserts stay; the catches here see only failures of GetCollection or
		/// of enumerating the list, such as a null list.
		/// </summary>
		public void SchreibeListeKeyKastenHaken(KeyKastenHakenCollection liste)
		{
		    try
		    {
                // Entität schreiben
                GetCollection();

				foreach (var k in liste)
				{
					SchreibeKeyKastenHaken(k, true);
				}
			}
			catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                 ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		}

        /// <summary>
        /// Resolves the typed collection anew on each call from BaseSingle.GetDatabase().MongoStore
        /// by CollectionName; nothing is cached in this class.
        /// </summary>
        private static IMongoCollection<KeyKastenHaken> GetCollection()
		{
            var col = BaseSingle.GetDatabase().MongoStore.GetCollection<KeyKastenHaken>(CollectionName);
            return col;
        }

        /// <summary>
        /// Returns the entities of one key box that pass the tenant and group check; null means an
        /// error that was already reported through ErrorFired, either here or inside
        /// MasterQueryKeyKastenHaken.
        /// </summary>
        public KeyKastenHakenCollection AlleKeyKastenHakenEinesSchluesselkastens(string kasten)
		{
		    // GetCollection runs before the try block, so an exception there reaches the caller
		    // instead of ErrorFired.
		    var col = GetCollection();
			try
			{
				// This list is passed through the tenant and group check, like the single
				// reads and AlleKeyKastenHaken.
				var kq = col.AsQueryable().Where(e => e.IdSchluesselkasten == kasten);
				var alle = MasterQueryKeyKastenHaken(kq, false);
				if (alle == null) return null;
				var shs = new KeyKastenHakenCollection();
				foreach (var gel in alle)
				{
				    if (MandantAndGroupCheck.Check(gel)) shs.Add(gel);
				}
				return shs;
			}
			catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
			// null lifern
			return null;
		}

        /// <summary>
        /// Removes every document of the given key box with DeleteMany; neither the box id nor
        /// MandantAndGroupCheck is checked, so all matching documents go.
        /// </summary>
        public void LoescheKeyKastenHakenEinesSchluesselkastens(string kasten)
        {
            try
            {
                var filter = Builders<KeyKastenHaken>.Filter.Where(e => e.IdSchluesselkasten == kasten);
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Copies every result of the given query unfiltered into a new collection, applying no
        /// tenant or group check, so callers such as AlleKeyKastenHakenEinesSchluesselkastens
        /// filter afterwards. A null query returns null without raising ErrorFired.
        /// </summary>
        public KeyKastenHakenCollection MasterQueryKeyKastenHaken(IQueryable<KeyKastenHaken> query, bool change)
		{
			if (query == null) return null;
			try
			{
				var shc = new KeyKastenHakenCollection();
				// Enumerating executes the query, so driver errors such as timeouts surface in
				// this loop and are caught below.
				foreach (var s in query)
				{
					shc.Add(s);
				}

				return shc;
			}
			catch (MongoWriteException ex)
			{
			    ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
			}
		    catch (MongoWriteConcernException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
		    catch (TimeoutException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
		    catch (MongoConnectionException ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
		    catch (Exception ex)
		    {
		        ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
		    // null lifern
			return null;
		}

		/// <summary>
		/// Lets outside code raise ErrorFired through this instance with a prepared error; with no
		/// subscriber it does nothing.
		/// </summary>
		public void OnEventFired(KeyErrorEventArg error)
		{
            ErrorFired?.Invoke(this, error);
		}
    }
}
