/*
 * Builds detailed key-loan lists. Loan records read through MongoKeyEntleihe are mapped with
 * AutoMapper into KeySchluesselEntleihe objects, and each then gets its key and person filled in
 * by separate lookups through MongoKeySchluessel and MongoKeyPerson. Only records that pass
 * MandantAndGroupCheck.Check end up in the returned collection. Errors from the three helper
 * readers are re-raised through this class's ErrorFired event. Exceptions thrown while building
 * the list are caught, turned into a KeyErrorEventArg with a MongoErrorClasses category and raised
 * the same way, after which the method returns null instead of a partial list.
 */
using System;
using System.Collections.ObjectModel;
using AutoMapper;
using MongoDB.Driver;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	public class MongoKeySchluesselEntleihe
	{
		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error); //error handler delegate
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { }; //error event handler

		/// <summary>
		/// Forwards errors from the helper readers under this instance as sender; ErrorFired is
		/// invoked without a null check, as it starts with an empty handler.
		/// </summary>
		private void FehlerAbfangen(object sender, KeyErrorEventArg e)
			=> ErrorFired(this, e);

		/// <summary>
		/// Builds a fresh configuration with a single map from KeyEntleihe to
		/// KeySchluesselEntleihe; each list method calls it once per call, and only after the loan
		/// read returned a non-null result.
		/// </summary>
		private static IMapper CreateMapper()
		{
			//Definition
			MapperConfiguration config = new MapperConfiguration(cfg => {
				cfg.CreateMap<KeyEntleihe, KeySchluesselEntleihe>();
			});

			//Anwendung
			IMapper mapper = config.CreateMapper();
			return mapper;
		}

		public KeySchluesselEntleiheCollection AlleSchluesselEntleihen()
		{
			KeySchluesselEntleiheCollection alleSchluesselEntleihenMitDetails = new KeySchluesselEntleiheCollection();
			MongoKeyEntleihe mongoEntleihe = new MongoKeyEntleihe();
			// The helper readers are local to this call, so these subscriptions last only as long
			// as the call; their errors reach listeners with this instance as sender.
			mongoEntleihe.ErrorFired += this.FehlerAbfangen;

			MongoKeyPerson mongoPerson = new MongoKeyPerson();
			mongoPerson.ErrorFired += this.FehlerAbfangen;

			MongoKeySchluessel mongoSchluessel = new MongoKeySchluessel();
			mongoSchluessel.ErrorFired += this.FehlerAbfangen;

			try
			{
				// A null result from the loan reader ends the call with null, the same value the
				// catch path gives, so callers cannot tell the two apart by the return value
				// alone; an empty result gives an empty collection.
				ObservableCollection<KeyEntleihe> ausleihen = mongoEntleihe.AlleSchluesselEntleihen(); if (ausleihen == null) return null;
				IMapper entleiheMapper = CreateMapper();

				foreach (KeyEntleihe currentItem in ausleihen)
				{
					KeySchluesselEntleihe schluesselEntleihen = entleiheMapper.Map<KeyEntleihe, KeySchluesselEntleihe>(currentItem);

					// The mapped object's key and person are overwritten by direct lookups using
					// the ids stored on the loan record.
					schluesselEntleihen.BetroffenerSchluessel = mongoSchluessel.LeseKeySchluessel(currentItem.AusgeliehenerArtikel);
					schluesselEntleihen.BetroffenePerson = mongoPerson.LeseKeyPerson(currentItem.AusgeliehenAn);

					// The check runs on the source record after both lookups, so a record it
					// rejects has still cost two reads.
					if (MandantAndGroupCheck.Check(currentItem))
						alleSchluesselEntleihenMitDetails.Add(schluesselEntleihen);
				}

				return alleSchluesselEntleihenMitDetails;
			}
			//Server war nicht einfach zu erreichen, daher das Timeout
			catch (MongoWriteException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message)); }
			catch (MongoWriteConcernException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message)); }
			catch (TimeoutException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message)); }
			//Keine Connection zum Server vorhanden
			catch (MongoConnectionException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message)); }
			//Allgemeine Ausnahme wenn keine der oberen greift
			catch (Exception e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message)); }

			// Reached only after a catch block raised ErrorFired; no partially filled collection
			// is returned.
			return null;
		}

		/// <summary>
		/// Same pipeline as AlleSchluesselEntleihen, except that the loan reader is asked only for
		/// the loans of the given person; how that person is matched is left to the reader.
		/// </summary>
		public KeySchluesselEntleiheCollection AlleSchluesselEntleihenEinerPerson(KeyPerson person)
		{
			KeySchluesselEntleiheCollection alleSchluesselEntleihenMitDetails = new KeySchluesselEntleiheCollection();
			MongoKeyEntleihe mongoEntleihe = new MongoKeyEntleihe();
			mongoEntleihe.ErrorFired += this.FehlerAbfangen;

			MongoKeyPerson mongoPerson = new MongoKeyPerson();
			mongoPerson.ErrorFired += this.FehlerAbfangen;

			MongoKeySchluessel mongoSchluessel = new MongoKeySchluessel();
			mongoSchluessel.ErrorFired += this.FehlerAbfangen;

			try
			{
				ObservableCollection<KeyEntleihe> ausleihen = mongoEntleihe.AlleSchluesselEntleihenEinerPerson(person); if (ausleihen == null) return null;
				IMapper entleiheMapper = CreateMapper();

				foreach (KeyEntleihe currentItem in ausleihen)
				{
					KeySchluesselEntleihe schluesselEntleihen = entleiheMapper.Map<KeyEntleihe, KeySchluesselEntleihe>(currentItem);

					schluesselEntleihen.BetroffenerSchluessel = mongoSchluessel.LeseKeySchluessel(currentItem.AusgeliehenerArtikel);
					schluesselEntleihen.BetroffenePerson = mongoPerson.LeseKeyPerson(currentItem.AusgeliehenAn);

					if (MandantAndGroupCheck.Check(currentItem))
						alleSchluesselEntleihenMitDetails.Add(schluesselEntleihen);
				}

				return alleSchluesselEntleihenMitDetails;
			}
			//Server war nicht einfach zu erreichen, daher das Timeout
			catch (MongoWriteException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, e.Message)); }
			catch (MongoWriteConcernException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, e.Message)); }
			catch (TimeoutException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, e.Message)); }
			//Keine Connection zum Server vorhanden
			catch (MongoConnectionException e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, e.Message)); }
			//Allgemeine Ausnahme wenn keine der oberen greift
			catch (Exception e)
			{ ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, e.Message)); }

			return null;
		}

		/// <summary>
		/// Like the catch blocks, this raise tolerates having no subscribers.
		/// </summary>
		public void OnEventFired(KeyErrorEventArg error)
			=> ErrorFired?.Invoke(this, error);
	}
}
