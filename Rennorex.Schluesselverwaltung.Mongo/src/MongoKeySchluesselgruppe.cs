/*
 * Stores and reads key group records in a MongoDB collection, resolved anew on every call through
 * GetCollection from BaseSingle's database and CollectionName. Read paths load documents and then
 * filter them in memory with MandantAndGroupCheck.Check, so callers see only records that pass it.
 * Every data method catches driver, timeout and general exceptions, raises ErrorFired with a
 * MongoErrorClasses category and the message, and then returns a sentinel: null for records and
 * collections, long.MinValue for the count, nothing for void methods. Callers must listen to
 * ErrorFired to tell a failure from an empty or filtered result.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	public class MongoKeySchluesselgruppe
	{
		/// <summary>
		/// Starting with an empty delegate keeps the direct ErrorFired(...) calls in the catch
		/// blocks from throwing on a null event when no one has subscribed.
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
		private void FehlerAbfangen(object sender, KeyErrorEventArg e)
		{
			// Invoked without a null check, as the event starts with an empty handler;
			// OnEventFired below is the null-tolerant variant.
			ErrorFired(this, e);
		}

		/// <summary>
		/// Drops the whole collection rather than deleting its documents, so the collection's
		/// indexes go with it.
		/// </summary>
		public void RemoveAll()
		{
			// GetCollection runs before the try, so an exception while resolving the database
			// reaches the caller instead of ErrorFired.
			var db = GetCollection().Database;
			try
			{
				db.DropCollection(CollectionName);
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

		public KeySchluesselgruppeCollection AlleKeySchluesselgruppen()
		{
			var list = new KeySchluesselgruppeCollection();

			try
			{
				// Loads every document into memory before the tenant and group check, so the cost
				// grows with the whole collection, not with the visible result. Unlike
				// MasterQueryKeySchluesselgruppen, this path does not apply CheckForEmpty.
				foreach (var a in GetCollection().Find(_ => true).ToList())
				{
					if (MandantAndGroupCheck.Check(a))
					{
						list.Add(a);
					}
				}

				return list;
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
			// Reached only after a caught exception; an empty but reachable collection returns an
			// empty collection instead.
			return null;
		}

		public KeySchluesselgruppeCollection AlleSchluesselgruppenMit(string suche)
		{
			// A null or empty search term returns the same null as a failure, but raises no event.
			if (string.IsNullOrEmpty(suche))
			{
				return null;
			}
			try
			{
				// Contains is translated to a server-side match on Bezeichnung. Like
				// AlleKeySchluesselgruppen, this path applies MandantAndGroupCheck, in memory.
				var query = GetCollection().AsQueryable().Where(e => e.Bezeichnung.Contains(suche));
				return MasterQueryKeySchluesselgruppen(query);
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

		public long CountAllKeySchluesselgruppe()
		{
			try
			{
				// Counts all stored documents without MandantAndGroupCheck, so the result can
				// exceed what AlleKeySchluesselgruppen returns: with 5 documents of which 2 pass
				// the check, this gives 5 and the list holds 2.
				return GetCollection().Find(_ => true).ToList().Count();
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
			// long.MinValue marks a failure, which keeps it distinct from a real count of 0.
			return long.MinValue;
		}

		public KeySchluesselgruppe LeseKeySchluesselgruppe(string zeiger)
		{
			if (string.IsNullOrEmpty(zeiger))
			{
				return null;
			}

			try
			{
				// Matches the Id exactly; only the first hit is used if more than one comes back.
				var filter = Builders<KeySchluesselgruppe>.Filter.Eq(s => s.Id, zeiger);

				var anwenderList = GetCollection().Find(filter).ToList();
				if (anwenderList != null)
				{
					if (anwenderList.Any())
					{
						var anwender = anwenderList.FirstOrDefault();
						if (anwender != null)
						{
							// A record that exists but fails the check yields null, the same as a
							// missing Id, so callers cannot tell the two cases apart.
							if (MandantAndGroupCheck.Check(anwender))
							{
								return anwender;
							}
							return null;
						}
					}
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

		public KeySchluesselgruppeCollection LeseSchluesselgruppenAusZuordnungen(KeyZuordnungCollection zuordnungen)
		{
			var list = new KeySchluesselgruppeCollection();

			if (zuordnungen == null)
			{
				return null;
			}
			try
			{
				foreach (var recht in zuordnungen)
				{
					// Each entry's RechterWert is used as an Id. LeseKeySchluesselgruppe catches
					// its own exceptions, so a failed lookup raises ErrorFired, yields null and is
					// skipped while the loop goes on. The result can therefore be shorter than the
					// input without this method returning null.
					var rechtAnwender = LeseKeySchluesselgruppe(recht.RechterWert);

					if (rechtAnwender != null && rechtAnwender.IsValid())
					{
						list.Add(rechtAnwender);
					}
				}

				return list;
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

		public void LoescheKeySchluesselgruppe(string id)
		{
			try
			{
				var db = GetCollection();

				var filter = Builders<KeySchluesselgruppe>.Filter.Eq(s => s.Id, id);

				// Deletes at most one document; an Id with no match changes nothing and raises no
				// event.
				GetCollection().DeleteOne(filter);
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
		/// With create true the record is always inserted. With create false an empty Id also leads
		/// to an insert, while a set Id replaces the stored document with that Id.
		/// </summary>
		public void SchreibeKeySchluesselgruppe(KeySchluesselgruppe schluesselgruppe, bool create)
		{
			try
			{
				var kunde = GetCollection();

				if (!create)
				{
					if (string.IsNullOrEmpty(schluesselgruppe.Id))
					{
						kunde.InsertOne(MongoKeyHelper.UpdateRecord(schluesselgruppe));
					}
					else
					{
						var filter = Builders<KeySchluesselgruppe>.Filter.Eq(s => s.Id, schluesselgruppe.Id);

						// ReplaceOne is called without upsert, so if no document has this Id
						// nothing is written and no event is raised; for example, an Id whose
						// record was deleted in the meantime leaves the collection unchanged.
						kunde.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(schluesselgruppe));
					}
				}
				else
				{
					kunde.InsertOne(MongoKeyHelper.UpdateRecord(schluesselgruppe));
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
		/// Enumerating query is what runs it against the server, so execution errors surface inside
		/// this try and not in the caller that built the query. Each record that passes the check
		/// goes through CheckForEmpty before it is added.
		/// </summary>
		public KeySchluesselgruppeCollection MasterQueryKeySchluesselgruppen(IQueryable<KeySchluesselgruppe> query)
		{
			if (query == null)
			{
				return null;
			}
			try
			{
				var list = new KeySchluesselgruppeCollection();
				foreach (var a in query)
				{
					if (MandantAndGroupCheck.Check(a))
					{
						list.Add(a.CheckForEmpty());
					}
				}
				return list;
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
		/// No handle is cached, so a change to BaseSingle's database or to CollectionName takes
		/// effect on the next call.
		/// </summary>
		static IMongoCollection<KeySchluesselgruppe> GetCollection()
		{
			return BaseSingle.GetDatabase().MongoStore.GetCollection<KeySchluesselgruppe>(CollectionName);
		}

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		/// <summary>
		/// Static and writable, so reassigning it redirects every instance's reads, writes and
		/// RemoveAll to another collection.
		/// </summary>
		internal static string CollectionName = "keyschluesselgruppen";

		/// <summary>
		/// Raises the same ErrorFired event as the catch blocks, with this instance as sender, for
		/// errors reported from outside the class.
		/// </summary>
		public void OnEventFired(KeyErrorEventArg error)
		{
			ErrorFired?.Invoke(this, error);
		}
	}
}
