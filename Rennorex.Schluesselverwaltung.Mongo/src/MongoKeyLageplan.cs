/*
 * Reads, searches, counts, writes and deletes KeyLageplan documents in one MongoDB collection,
 * reached anew through GetCollection on every call. Read results go through
 * MandantAndGroupCheck.Check, and list results are also passed through CheckForEmpty before
 * callers see them. No method lets a driver or runtime exception escape: each one raises
 * ErrorFired with an ErrorCode chosen by exception type, then returns a sentinel (null, or
 * long.MinValue for the count). Callers who need to tell failure from an empty result must
 * subscribe to ErrorFired.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo {

	public class MongoKeyLageplan {

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		/// <summary>
		/// Shared by GetCollection and RemoveAll. It is static and not readonly, so changing it
		/// moves every instance to another collection.
		/// </summary>
		internal static string CollectionName = "keylageplaene";

		/// <summary>
		/// Its signature matches ErrorFired's handler type, so it can be attached to another
		/// object's error event to forward that error as if it were raised here.
		/// </summary>
		private void FehlerAbfangen(object sender, KeyErrorEventArg e) {
			// Unlike OnEventFired, this invokes without a null check; ErrorFired starts with an
			// empty handler, so this and every catch block of this class are safe when no
			// listener is attached.
			this.ErrorFired(this, e);
		}

		public KeyLageplanCollection AlleKeyLageplaene() {
			KeyLageplanCollection list = new KeyLageplanCollection();

			try {
				// Loads every document into memory before filtering. The Check is applied on the
				// client, so documents that fail it are still fetched.
				var query = GetCollection().Find<KeyLageplan>(_ => true).ToList();
				foreach (KeyLageplan lod in query) {
					if (MandantAndGroupCheck.Check(lod))
						list.Add(lod.CheckForEmpty());
				}
				// With no documents, or none passing Check, this returns an empty collection. Only
				// a caught exception yields null.
				return list;
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			return null;
		}

		public void RemoveAll() {
			try {
				// Drops the whole collection without any MandantAndGroupCheck, so it also removes
				// documents that the read methods would hide from this caller.
				GetCollection().Database.DropCollection(CollectionName);
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
		}

		public KeyLageplanCollection AlleLageplaeneMit(string suche) {

			// A null or empty search returns null without querying, not the full list.
			if (string.IsNullOrEmpty(suche))
				return null;

			try {
				// This only builds a deferred query. It runs during the foreach in
				// MasterQueryKeyLageplaene, whose own catch blocks handle any failure there, so
				// the catches below cover only query construction.
				IQueryable<KeyLageplan> filter = GetCollection().AsQueryable()
					.Where(e => e.Bezeichnung.Contains(suche) || e.Dateiname.Contains(suche));

				return MasterQueryKeyLageplaene(filter);
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			return null;
		}

		public long CountAllKeyLageplan() {
			try {
				// Counts on the client after fetching all documents, with no MandantAndGroupCheck.
				// The count can therefore be higher than AlleKeyLageplaene().Count for the same
				// data.
				return GetCollection().Find(_ => true).ToList().Count();
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			// A negative value marks failure. A successful count is never below zero.
			return long.MinValue;
		}

		public KeyLageplan LeseKeyLageplan(string zeiger) {

			if (string.IsNullOrEmpty(zeiger))
				return null;

			try {
				// Matches on Id only, so at most one document is expected. FirstOrDefault picks
				// the first if several share an Id.
				FilterDefinition<KeyLageplan> filter = Builders<KeyLageplan>.Filter.Eq(s => s.Id, zeiger);

				var query = GetCollection().Find(filter).ToList();

				if (query != null && query.Any()) {
					var consequence = query.FirstOrDefault();
					if (consequence != null) {

						// A document that exists but fails Check gives the same null as a missing
						// one. Unlike the list methods, the result is returned without
						// CheckForEmpty.
						if (MandantAndGroupCheck.Check(consequence))
							return consequence;

						return null;
					}
				}
				return null;
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			return null;
		}

		public KeyLageplanCollection LeseLageplanAusZuordnungen(KeyZuordnungCollection zuordnungen) {
			try {
				KeyLageplanCollection listLagePl = new KeyLageplanCollection();

				if (zuordnungen == null)
					return null;

				foreach (KeyZuordnung zu in zuordnungen) {
					// RechterWert of each assignment is taken as a Lageplan Id. A lookup error is
					// caught and reported inside LeseKeyLageplan and returns null, so that entry
					// is skipped and the loop goes on.
					var lagePl = LeseKeyLageplan(zu.RechterWert);
					// Also requires IsValid, so a document readable through LeseKeyLageplan may
					// still be left out here.
					if (lagePl != null && lagePl.IsValid() && MandantAndGroupCheck.Check(lagePl)) {
						listLagePl.Add(lagePl.CheckForEmpty());
					}
				}
				return listLagePl;
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			return null;
		}

		public void LoescheKeyLageplan(string id) {
			try {
				var collection = GetCollection();
				FilterDefinition<KeyLageplan> filter = Builders<KeyLageplan>.Filter.Eq(s => s.Id, id);
				// A nonexistent or null id deletes nothing and raises no event, since the
				// DeleteResult is ignored. No MandantAndGroupCheck is applied before deleting.
				collection.DeleteOne(filter);
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
		}

		public void SchreibeKeyLageplan(KeyLageplan lageplan, bool create) {
			try {
				var collection = GetCollection();
				// With create false, an empty Id still inserts. Otherwise the document with that
				// Id is replaced. ReplaceOne is called without upsert, so an Id with no stored
				// document writes nothing.
				if (!create) {
					// A null lageplan throws here; the exception is caught below and reported as
					// E1279.
					if (string.IsNullOrEmpty(lageplan.Id)) {
						collection.InsertOne(MongoKeyHelper.UpdateRecord(lageplan));
					} else {
						FilterDefinition<KeyLageplan> filter = Builders<KeyLageplan>.Filter.Eq(s => s.Id, lageplan.Id);
						collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(lageplan));
					}
				} else {
					// Stores whatever MongoKeyHelper.UpdateRecord returns for the passed object,
					// in both insert paths and in the replace path.
					collection.InsertOne(MongoKeyHelper.UpdateRecord(lageplan));
				}
			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
		}

		/// <summary>
		/// Enumerating the query runs it against the server. Each document is filtered by Check and
		/// normalised by CheckForEmpty, as in AlleKeyLageplaene.
		/// </summary>
		public KeyLageplanCollection MasterQueryKeyLageplaene(IQueryable<KeyLageplan> query) {
			if (query == null)
				return null;

			try {
				KeyLageplanCollection list = new KeyLageplanCollection();
				foreach (KeyLageplan lod in query) {
					if (MandantAndGroupCheck.Check(lod))
						list.Add(lod.CheckForEmpty());
				}

				return list;

			} catch (MongoWriteException mwe) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
			} catch (MongoWriteConcernException mwce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
			} catch (TimeoutException te) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
			} catch (MongoConnectionException mce) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
			} catch (Exception e) {
				ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
			}
			return null;
		}

		internal IMongoCollection<KeyLageplan> GetCollection() {
			return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyLageplan>(CollectionName);
		}

		public void OnEventFired(KeyErrorEventArg error) {
			// Lets outside code raise ErrorFired with this instance as sender. It passes the error
			// unchanged to the same handlers the catch blocks reach.
			ErrorFired?.Invoke(this, error);
		}
	}
}
