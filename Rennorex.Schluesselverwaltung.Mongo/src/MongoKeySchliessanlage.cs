/*
 * Reads, searches, counts, writes and deletes KeySchliessanlage documents in the MongoDB
 * collection named by CollectionName, which GetCollection resolves again on every call through
 * BaseSingle.GetDatabase(). Read paths pass each record through MandantAndGroupCheck.Check before
 * returning it, and most return the result of CheckForEmpty instead of the stored record. Each
 * method that touches the collection itself wraps the call in the same catch chain, which turns
 * driver exceptions into a MongoErrorClasses category and raises ErrorFired instead of throwing,
 * so callers see null, long.MinValue or simply nothing. ZuordnungenSchliessanlagenEinesObjekts
 * chains a MongoKeyZuordnung lookup into ListeZugeordneterSchliessanlagen, which flags each
 * visible installation as assigned or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

using MongoDB.Driver;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	public class MongoKeySchliessanlage
	{
		#region fields

		/// <summary>
		/// Static and writable, so changing it redirects every method at once, including RemoveAll,
		/// which drops whatever collection carries this name.
		/// </summary>
		internal static string CollectionName = "keyschliessanlagen";

		#endregion

		#region events

		/// <summary>
		/// Subscribers receive a KeyErrorEventArg that pairs a MongoErrorClasses category with the
		/// exception message; the exception object itself is not passed on.
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		private void FehlerAbfangen(object sender, KeyErrorEventArg e)
		{
			// Errors from the MongoKeyZuordnung instance are re-raised with this object as sender.
			// ErrorFired starts with an empty handler, so the direct call is safe without a subscriber.
			ErrorFired(this, e);
		}

		#endregion

		#region public methods

		/// <summary>
		/// Entfernt alle Schliessanlagen aus der Datenbank
		/// </summary>
		public void RemoveAll()
		{
			try
			{
				// DropCollection removes the whole collection, its indexes included, not just its
				// documents; GetCollection is only used here to reach the owning database.
				GetCollection().Database.DropCollection(CollectionName);
			}
			catch (MongoWriteException mdbex)
			{
				// Every catch block calls ErrorFired directly. It starts with an empty handler, so a
				// failure with no subscriber is swallowed.
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				// Catch clauses are tried in order, so a failure lands in the first matching
				// category and anything else falls through to UnknownError below.
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
		}

		/// <summary>
		/// Alle KeySchliessanlagen in der Datenbank
		/// </summary>
		/// <returns>Liste von KeySchliessanlage</returns>
		public KeySchliessanlageCollection AlleKeySchliessanlagen()
		{
			// Created before the try, but an exception still ends in return null, so callers can
			// tell a failure (null) from an empty or fully filtered result (empty collection).
			var ret = new KeySchliessanlageCollection();
			try
			{
				var coll = GetCollection();
				// Loads every document into memory; the Mandant and group filter runs on the
				// client afterwards, not in the database query.
				List<KeySchliessanlage> list = coll.Find(_ => true).ToList();

				foreach (KeySchliessanlage schliessanlage in list)
				{
					if (MandantAndGroupCheck.Check(schliessanlage))
					{
						// The value stored is whatever CheckForEmpty returns, not necessarily the
						// record read from the database.
						ret.Add(schliessanlage.CheckForEmpty());
					}
				}

				return ret;
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			// Reached only after one of the catch blocks has raised ErrorFired.
			return null;

		}

		/// <summary>
		/// Gibt eine Liste von Schliessanlagen zurück, die dem Suchbegriff entsprechen
		/// </summary>
		/// <param name="suche">der Begriff nach dem gesucht wird</param>
		/// <returns>Liste von KeySchliessanlage</returns>
		public KeySchliessanlageCollection AlleSchliessanlagenMit(string suche)
		{
			// An empty or null search term yields null rather than all records, and raises no
			// event.
			if (string.IsNullOrEmpty(suche))
			{
				return null;
			}
			try
			{
				// A record matches when any one of seventeen string fields contains suche, e.g.
				// "12" selects a record whose Postleitzahl is "12345" or whose AnlagenNummer is
				// "A-120". The query is lazy and only runs when MasterQueryKeySchliessanlagen
				// enumerates it.
				var query = GetCollection().AsQueryable().Where(e => e.Bezeichnung.Contains(suche)
					|| e.AnlagenNummer.Contains(suche)
					|| e.Kundennummer.Contains(suche)
					|| e.Standort.Adresse1.Contains(suche)
					|| e.Standort.Adresse2.Contains(suche)
					|| e.Standort.Name1.Contains(suche)
					|| e.Standort.Name2.Contains(suche)
					|| e.Standort.Ort.Contains(suche)
					|| e.Standort.Postleitzahl.Contains(suche)
					|| e.Standort.Land.Contains(suche)
					|| e.Hersteller.Adresse1.Contains(suche)
					|| e.Hersteller.Adresse2.Contains(suche)
					|| e.Hersteller.Name1.Contains(suche)
					|| e.Hersteller.Name2.Contains(suche)
					|| e.Hersteller.Ort.Contains(suche)
					|| e.Hersteller.Postleitzahl.Contains(suche)
					|| e.Hersteller.Land.Contains(suche));

				// Failures while the query executes are caught and reported inside
				// MasterQueryKeySchliessanlagen, which then returns null; the catches here only
				// see errors from building the query.
				return MasterQueryKeySchliessanlagen(query);
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			return null;
		}

		/// <summary>
		/// Returns a collection rather than a single record because the SyncId equality may match
		/// several documents; null or empty input returns null without a query.
		/// </summary>
		public KeySchliessanlageCollection SchliessanlageMitSyncid(string suche)
		{
			if (string.IsNullOrEmpty(suche))
			{
				return null;
			}
			try
			{
				var query = GetCollection().AsQueryable().Where(e => e.SyncId == suche);

				return MasterQueryKeySchliessanlagen(query);
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			return null;
		}

		/// <summary>
		/// Zählt alle KeySchliessanlagen in der Datenbank
		/// </summary>
		/// <returns>die Anzahl der Schliessanlage</returns>
		public long CountAllKeySchliessanlage()
		{
			try
			{
				var coll = GetCollection();
				// Counts by loading every document, and applies no MandantAndGroupCheck, so the
				// number can exceed what the read methods return.
				return coll.Find(_ => true).ToList().Count;
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			// An error sentinel; a real count is never negative, so callers can test for a value
			// below zero.
			return long.MinValue;
		}

		/// <summary>
		/// Eine Schliessanlage wird gelesen
		/// </summary>
		/// <param name="zeiger">die eindeutige Id der Schliessanlage</param>
		/// <returns>Schliessanlage oder null</returns>
		public KeySchliessanlage LeseKeySchliessanlage(string zeiger)
		{
			// Null or empty ids return null without touching the database and without raising an
			// event.
			if (string.IsNullOrEmpty(zeiger))
				return null;
			try
			{
				FilterDefinition<KeySchliessanlage> filter = Builders<KeySchliessanlage>.Filter.Eq(s => s.Id, zeiger);
				List<KeySchliessanlage> ret = GetCollection().Find(filter).ToList();
				if (ret != null && ret.Any())
				{
					KeySchliessanlage r = ret.FirstOrDefault();
					if (r != null)
					{
						// A record that fails the check comes back as null, the same result as an
						// unknown id. Unlike the list reads, the record is returned without
						// CheckForEmpty.
						if (MandantAndGroupCheck.Check(r))
						{
							return r;
						}
						return null;
					}
				}
				return null;
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			return null;
		}

		/// <summary>
		/// Liest alle Schliessanlagen die in der Liste der SchliessanlagenZuordnungen eingetragen sind
		/// </summary>
		/// <param name="zuordnungen">Liste von Zuordnungen</param>
		/// <returns></returns>
		public KeySchliessanlageCollection LeseSchliessanlagenAusZuordnungen(KeyZuordnungCollection zuordnungen)
		{
			var ret = new KeySchliessanlageCollection();
			// Null input returns null, while an empty assignment list returns an empty collection.
			if (zuordnungen == null)
				return null;

			foreach (var zuordnung in zuordnungen)
			{
				// One database query per assignment, using RechterWert as the id. A lookup error
				// raises ErrorFired and yields null, so that entry is skipped and the loop
				// continues; duplicate assignments produce duplicate entries.
				KeySchliessanlage set = LeseKeySchliessanlage(zuordnung.RechterWert);
				if (set != null)
				{
					// Records failing IsValid are dropped even though LeseKeySchliessanlage
					// already returned them.
					if (set.IsValid())
					{
						if (MandantAndGroupCheck.Check(set))
						{
							ret.Add(set.CheckForEmpty());
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Löscht eine Schliessanlage
		/// </summary>
		/// <param name="id">die eindeutige Id der Schliessanlage</param>
		public void LoescheKeySchliessanlage(string id)
		{
			try
			{
				IMongoCollection<KeySchliessanlage> coll = GetCollection();

				FilterDefinition<KeySchliessanlage> filter = Builders<KeySchliessanlage>.Filter.Eq(s => s.Id, id);
				// DeleteOne removes at most one matching document; if nothing matches, nothing
				// happens and no event is raised.
				coll.DeleteOne(filter);
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
		}

		/// <summary>
		/// Eine Schliessanlage wird in die MongoDB gespeichert. 
		/// Um einen neuen Record zu erstellen, create setzen!
		/// </summary>
		/// <param name="schliessanlage">die abzuspeichernde Schliessanlage</param>
		/// <param name="create">true = eine Schliessanlage wird erstellt und nicht aktuallisiert</param>
		public void SchreibeKeySchliessanlage(KeySchliessanlage schliessanlage, bool create)
		{
			try
			{
				var coll = GetCollection();

				// create true always inserts; create false inserts when Id is empty and otherwise
				// replaces the document with that Id. Every path passes the record through
				// MongoKeyHelper.UpdateRecord first.
				if (create == false)
				{
					// Neue Records bekommen von der Datenbank eine eindeutige ObjektId zugewiesen
					if (string.IsNullOrEmpty(schliessanlage.Id))
					{
						coll.InsertOne(MongoKeyHelper.UpdateRecord(schliessanlage));

					}
					else
					{
						// bestehende Records mit einem Filter updaten
						var filter = Builders<KeySchliessanlage>.Filter.Eq(s => s.Id, schliessanlage.Id);
						// ReplaceOne is called without upsert options, so if no document has this
						// Id, nothing is written and no error is raised.
						coll.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(schliessanlage));

					}
				}
				else
				{
					coll.InsertOne(MongoKeyHelper.UpdateRecord(schliessanlage));
				}
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
		}

		/// <summary>
		/// Alle zugeordneten Schliessanlagen mit IsChecked=true
		/// </summary>
		/// <param name="objekt">ein Objekt für welches die Zuordnungen</param>
		/// <returns>die Liste von KeySchliessanlageChecked</returns>
		public KeySchliessanlageCheckedCollection ZuordnungenSchliessanlagenEinesObjekts(KeyObjekt objekt)
		{
			// A fresh MongoKeyZuordnung per call; hooking FehlerAbfangen forwards its errors to
			// this object's ErrorFired subscribers.
			var mongokeyzuordnung = new MongoKeyZuordnung();
			mongokeyzuordnung.ErrorFired += this.FehlerAbfangen;
			KeyZuordnungCollection zuordnungen = mongokeyzuordnung.SchliessanlagenEinesObjekts(objekt);
			// Null from the lookup, whether from an error or no assignments, is passed straight
			// through as null.
			if (zuordnungen == null)
				return null;
			return this.ListeZugeordneterSchliessanlagen(zuordnungen);
		}

		/// <summary>
		/// Diese Methode mappt gleichnamige Felder der gegebenen Klassen aufeinander
		/// besonderst wichtig wird sein, denn JEDES Property muss einen "Partner" im 
		/// Auswahlfenster haben. Fehlt diese schlägt das Mapping fehl.
		/// </summary>
		/// <returns>die Mapper Instanz</returns>
		private static IMapper CreateMapper()
		{
			// The configuration is rebuilt on every call. AutoMapper copies properties with
			// matching names from KeySchliessanlage to KeySchliessanlageChecked.
			var m = new MapperConfiguration(cfg => {
				cfg.CreateMap<KeySchliessanlage, KeySchliessanlageChecked>();
			});
			return m.CreateMapper();
		}


		/// <summary>
		/// Alle SchliessanlageChecked die einem Objekt zugeordnet sind
		/// </summary>
		/// <param name="zuordnungen">Liste von Zuordnungen KeyZuordnungen</param>
		/// <returns>Liste von KeySchliessanlageChecked</returns>
		public KeySchliessanlageCheckedCollection ListeZugeordneterSchliessanlagen(KeyZuordnungCollection zuordnungen)
		{
			var liste = new KeySchliessanlageCheckedCollection();
			if (zuordnungen == null)
				return null;
			try
			{
				// IsChecked below is true exactly when this dictionary has the installation's Id
				// as a key.
				Dictionary<string, string> dict = zuordnungen.ConvertToDictionary();
				if (dict == null)
				{
					return null;
				}

				// If this read fails it raises its own event and returns null; the foreach then
				// throws a NullReferenceException, which the final catch reports as a second,
				// UnknownError event before this method returns null.
				KeySchliessanlageCollection alle = AlleKeySchliessanlagen();
				IMapper mapper = CreateMapper();
				// The result lists every valid, visible installation, not only the assigned ones:
				// with three installations and one assigned id, it holds three entries, one with
				// IsChecked true.
				foreach (KeySchliessanlage schl in alle)
				{
					if (schl.IsValid())
					{
						// Each record is mapped before the visibility check, so records that fail
						// the check are mapped and then discarded.
						var recordToAdd = mapper.Map<KeySchliessanlageChecked>(schl);
						recordToAdd.IsChecked = dict.ContainsKey(schl.Id);
						if (MandantAndGroupCheck.Check(schl))
						{
							liste.Add(recordToAdd);
						}
					}
				}
				return liste;
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			return null;
		}

		/// <summary>
		/// Eine Query auf die KeySchliessanlagen
		/// </summary>
		/// <param name="query">eine gegebene Query</param>
		/// <returns>Liste von KeySchliessanlage</returns>
		public KeySchliessanlageCollection MasterQueryKeySchliessanlagen(IQueryable<KeySchliessanlage> query)
		{
			// A null query returns null without raising an event.
			if (query == null)
				return null;
			try
			{
				var ret = new KeySchliessanlageCollection();
				// Enumerating the query is what sends it to the server, so timeouts and connection
				// errors surface inside this loop and are handled by the catches below.
				foreach (var schliessanl in query)
				{
					if (MandantAndGroupCheck.Check(schliessanl))
					{
						ret.Add(schliessanl.CheckForEmpty());
					}
				}
				return ret;
			}
			catch (MongoWriteException mdbex)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mdbex.Message));
			}
			catch (MongoWriteConcernException mwc)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mwc.Message));
			}
			catch (TimeoutException ti)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ti.Message));
			}
			catch (MongoConnectionException mce)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mce.Message));
			}
			catch (Exception e)
			{
				ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message));
			}
			return null;
		}

		#endregion

		#region public delegates

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		#endregion

		/// <summary>
		/// Mit dieser Funktion wird der Collection in der MongoDatenbank bestimmt
		/// </summary>
		private static IMongoCollection<KeySchliessanlage> GetCollection()
		{
			// GetCollection on the database only returns a handle; the collection does not have to
			// exist yet, and MongoDB creates it on the first insert.
			var collection = BaseSingle.GetDatabase().MongoStore.GetCollection<KeySchliessanlage>(CollectionName);
			return collection;
		}

		#region public methods

		/// <summary>
		/// Lets outside code raise ErrorFired with this object as the sender.
		/// </summary>
		public void OnEventFired(KeyErrorEventArg error)
		{
			// Like the catch blocks, this does nothing when there are no subscribers.
			ErrorFired?.Invoke(this, error);
		}

		#endregion

	}
}
