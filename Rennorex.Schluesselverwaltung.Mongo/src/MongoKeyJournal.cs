/*
 * Reads, searches, counts, writes and drops journal entries in one MongoDB collection, and reports
 * every driver failure through the ErrorFired event instead of throwing it. Each public method
 * gets the collection through GetCollection, runs its operation in a try block, and in the catch
 * blocks turns the exception type into a MongoErrorClasses value plus the exception message.
 * Readers then get a sentinel: null for collections and single entries, long.MinValue for the
 * count. The search methods build a deferred LINQ query and hand it to MasterQueryKeyJournal,
 * which runs it and drops entries that MandantAndGroupCheck.Check rejects.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	public class MongoKeyJournal
	{
		/// <summary>
		/// Every method reads this name, RemoveAll included, so changing it moves reads, writes and
		/// the drop to another collection together.
		/// </summary>
		internal static string CollectionName = "keyjournal";

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		/// <summary>
		/// Starting with an empty delegate means ErrorFired always has at least one target, so the
		/// catch blocks can call it without a null check.
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		/// <summary>
		/// Re-raises a received error with this instance as sender, so the original sender is lost.
		/// </summary>
		private void FehlerAbfangen(object sender, KeyErrorEventArg e)
		{
			ErrorFired(this, e);
		}

		#region public suchen/finden

		public KeyJournalCollection AlleKeyJournal()
		{
			KeyJournalCollection liste = new KeyJournalCollection();

			try
			{
				IMongoCollection<KeyJournal> coll = GetCollection();
				// Loads the whole collection into memory before filtering, so cost grows with the
				// total number of documents, not with the number returned.
				foreach (KeyJournal journal in coll.Find(_ => true).ToList())
				{
					// Entries rejected by the check are left out silently, so an empty result can
					// mean no documents or no permitted ones.
					if (!MandantAndGroupCheck.Check(journal))
					{
						continue;
					}

					liste.Add(journal);
				}

				return liste;
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				// This general catch must stay after the specific ones; the compiler rejects a
				// more specific catch placed after it.
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			// Reached only after an error was reported, so null means failure while an empty
			// collection means nothing matched.
			return null;
		}

		public void RemoveAll()
		{
			try
			{
				IMongoCollection<KeyJournal> coll = GetCollection();
				// Drops the entire collection on the server with no MandantAndGroupCheck filter,
				// so entries of every mandant are removed.
				coll.Database.DropCollection(CollectionName);
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}
		}

		public KeyJournalCollection AlleKeyJournalMit(string suche)
		{
			// Null or empty input gives null, the same value callers get on failure, but no event
			// is raised.
			if (string.IsNullOrEmpty(suche))
			{
				return null;
			}

			try
			{
				// The query is deferred: nothing reaches the server until MasterQueryKeyJournal
				// enumerates it. Server errors are therefore caught and reported there, and that
				// null is returned here. An entry matches if any of the five text fields contains
				// the search string.
				IQueryable<KeyJournal> col = GetCollection().AsQueryable()
					.Where(e => e.TxtFeld1.Contains(suche) || e.TxtFeld2.Contains(suche) || e.TxtFeld3.Contains(suche) || e.TxtFeld4.Contains(suche) || e.TxtFeld5.Contains(suche));

				return MasterQueryKeyJournal(col);
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			return null;
		}

		public KeyJournalCollection AlleKeyJournalEinerEntity(string suche)
		{
			if (string.IsNullOrEmpty(suche))
			{
				return null;
			}

			try
			{
				// Same as AlleKeyJournalMit but only TxtFeld1 and TxtFeld2 are searched; for
				// example a term found only in TxtFeld3 matches there but not here.
				IQueryable<KeyJournal> col = GetCollection().AsQueryable()
					.Where(e => e.TxtFeld1.Contains(suche) || e.TxtFeld2.Contains(suche));

				return MasterQueryKeyJournal(col);
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			return null;
		}

		public long CountAllKeyKeyJournal()
		{
			try
			{
				IMongoCollection<KeyJournal> coll = GetCollection();
				// Fetches every document and counts on the client. MandantAndGroupCheck is not
				// applied, so the count can exceed the number AlleKeyJournal returns.
				int count = coll.Find(_ => true).ToList().Count();
				return count;
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			// long.MinValue marks failure so that it cannot be confused with a real count of 0.
			return long.MinValue;
		}

		#endregion

		#region public lesen

		public KeyJournal LeseKeyJournal(string zeiger)
		{
			if (string.IsNullOrEmpty(zeiger))
			{
				return null;
			}

			try
			{
				FilterDefinition<KeyJournal> filter =
					Builders<KeyJournal>.Filter.Eq(s => s.Id, zeiger);

				IMongoCollection<KeyJournal> coll = GetCollection();
				var liste = coll.Find(filter).ToList();
				// Not found, rejected by the check, empty id and failure all end in null; only the
				// ErrorFired event tells failure apart.
				if (liste != null && liste.Any())
				{
					KeyJournal schuel = liste.FirstOrDefault();
					if (schuel != null)
					{
						if (MandantAndGroupCheck.Check(schuel))
						{
							return schuel;
						}

						return null;
					}
				}
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			return null;
		}

		#endregion

		#region public Schreiben

		public void SchreibeKeyJournal(KeyJournal journal, bool create)
		{
			try
			{
				IMongoCollection<KeyJournal> coll = GetCollection();
				// With create false, an entry without Id is inserted and one with Id replaces the
				// stored document with the same Id. If no document has that Id, ReplaceOne without
				// upsert writes nothing and raises no error.
				if (!create)
				{
					// A null journal throws here; the general catch reports it as UnknownError.
					if (string.IsNullOrEmpty(journal.Id))
					{
						coll.InsertOne(MongoKeyHelper.UpdateRecord(journal));
					}
					else
					{
						FilterDefinition<KeyJournal> filter =
							Builders<KeyJournal>.Filter.Eq(s => s.Id, journal.Id);
						coll.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(journal));
					}
				}
				else
				{
					// With create true the entry is always inserted, whatever its Id holds.
					coll.InsertOne(MongoKeyHelper.UpdateRecord(journal));
				}
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}
		}

		#endregion

		#region private

		/// <summary>
		/// Enumerating the query is what runs it against the server, so this try block catches the
		/// server errors of both search methods. A null query returns null without an event.
		/// </summary>
		public KeyJournalCollection MasterQueryKeyJournal(IQueryable<KeyJournal> query)
		{
			if (query == null)
			{
				return null;
			}

			try
			{
				KeyJournalCollection liste = new KeyJournalCollection();
				foreach (KeyJournal journal in query)
				{
					if (!MandantAndGroupCheck.Check(journal))
					{
						continue;
					}

					liste.Add(journal);
				}

				return liste;
			}
			catch (MongoWriteException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, dre.Message));
			}
			catch (MongoWriteConcernException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, dre.Message));
			}
			catch (TimeoutException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, dre.Message));
			}
			catch (MongoConnectionException dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, dre.Message));
			}
			catch (Exception dre)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, dre.Message));
			}

			return null;
		}

		private static IMongoCollection<KeyJournal> GetCollection()
		{
			// The collection is looked up again on every call, so no collection reference is held
			// between calls.
			return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyJournal>(CollectionName);
		}

		#endregion

		#region Events

		/// <summary>
		/// Lets outside code raise ErrorFired with this instance as sender.
		/// </summary>
		public void OnEventFired(KeyErrorEventArg error)
		{
			// Like the catch blocks, this is safe when the event has no subscribers.
			ErrorFired?.Invoke(this, error);
		}

		#endregion
	}
}
