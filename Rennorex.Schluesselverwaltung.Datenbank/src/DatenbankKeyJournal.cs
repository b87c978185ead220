/*
 * Wraps the MongoDB journal store in static methods and turns loans, keys and cylinders into
 * journal entries. Each journal-store method follows one pattern: reset the shared LastError,
 * create a fresh MongoKeyJournal, hook its ErrorFired event to Daten_ErrorFired, then delegate.
 * Callers read LastError afterwards to learn whether the call failed. The ConvertToJournal
 * overloads build unsaved KeyJournal objects with a new id and barcode, the mode, a timestamp, the
 * current user and client, and BSON snapshots of the person and the item made by the BsonFrom
 * helpers. SchreibeKeyJournal validates and stores such entries, and CreateJournalData and
 * CreateJournalDataEntity load, sort and wrap entries for reports.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	public static class DatenbankKeyJournal
	{
		/// <summary>
		/// Error state shared by every method of this class; FehlerCode 0 with empty text means no
		/// error, which is what SchreibeKeyJournal tests for. Reset at the start of each
		/// journal-store call and replaced by the store's event argument when ErrorFired is raised.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		/// <summary>
		/// Returns the number of journal entries as counted by the store; on a store error the
		/// result comes from the store and the error is in LastError.
		/// </summary>
		public static long CountAllKeyJournal()
		{
			// Cleared first so that LastError after the call reflects only this call.
			RemoveLastError();

			var daten = new MongoKeyJournal();
			// Subscribed before the store is used so that any error raised during the following
			// call lands in LastError.
			daten.ErrorFired += Daten_ErrorFired;

			return daten.CountAllKeyKeyJournal();
		}

		/// <summary>
		/// Handler for ErrorFired on every store object created here (journal, person, key and
		/// cylinder stores); it keeps only the most recent error.
		/// </summary>
		private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			LastError = e;
		}

		/// <summary>
		/// Writes code 0 and empty text into the current LastError object rather than assigning a
		/// new one.
		/// </summary>
		private static void RemoveLastError()
		{
			LastError.FehlerCode = 0;
			LastError.FehlerText = String.Empty;
		}

		/// <summary>
		/// A null search term is logged and gives null without touching LastError; an empty string
		/// is passed on to the store.
		/// </summary>
		public static KeyJournalCollection AlleKeyJournalMit(string suche)
		{
			if (suche == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
					"Der Suchbegriff ist leer.");
				return null;
			}

			RemoveLastError();

			var daten = new MongoKeyJournal();
			daten.ErrorFired += Daten_ErrorFired;

			return daten.AlleKeyJournalMit(suche);
		}

        /// <summary>
        /// Same null guard and store call as ListeAllerKeyJournalEntity, which passes null through
        /// to the store instead of rejecting it.
        /// </summary>
        public static KeyJournalCollection AlleKeyJournalEinerEntity(string entity)
        {
            if (entity == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            var daten = new MongoKeyJournal();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleKeyJournalEinerEntity(entity);
        }

        /// <summary>
        /// Deletes the journal entries through the store's RemoveAll; the outcome is visible only
        /// through LastError.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();

            var daten = new MongoKeyJournal();
            daten.ErrorFired += Daten_ErrorFired;

            daten.RemoveAll();
        }



        /// <summary>
        /// Stamps the entry with the current local time; use the overload with datum to set the
        /// time explicitly.
        /// </summary>
        public static KeyJournal ConvertToJournal(KeyEntleihe entleihe, KeyJournalTyp mode)
        {
            return ConvertToJournal(entleihe, mode, DateTime.Now);
        }

        /// <summary>
        /// Builds an unsaved journal entry from a loan. Returns null when the loan is null, the
        /// mode is None, or the person or the loaned item cannot be read. If AusleihTyp is
        /// neither key nor cylinder, only the header fields (id, barcode, mode, date, user, client)
        /// are filled.
        /// </summary>
        public static KeyJournal ConvertToJournal(KeyEntleihe entleihe, KeyJournalTyp mode, DateTime datum)
        {
            // The field mapping used throughout: IntFeld5 holds the mode as int, DateFeld5 the
            // timestamp, TxtFeld5 the user name, TxtFeld4 the client name, Storage1 the person
            // snapshot and Storage2 the item snapshot.
            KeyJournal journal = null;

            if (entleihe == null)
            {
                return null;
            }

            if (mode == KeyJournalTyp.None)
            {
                return null;
            }


            // Id and barcode are generated here, so every call yields a distinct entry even for
            // the same loan.
            journal = new KeyJournal()
            {
                Id = Guid.NewGuid().ToString(),
                Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.NewCode),
                IntFeld5 = (int) mode,
                DateFeld5 = datum,
                TxtFeld5 = BaseSingle.GetCurrentUser.CurrentUser.UserName,
                TxtFeld4 = BaseSingle.GetCurrentUser.CurrentMandant.Bezeichnung
            };

            // All three stores are created and hooked before the loan type is known, so errors
            // from the person lookup and from either item lookup reach LastError; LastError is not
            // reset here.
            var daten1 = new MongoKeyPerson();
            daten1.ErrorFired += Daten_ErrorFired;
            var daten2 = new MongoKeySchluessel();
            daten2.ErrorFired += Daten_ErrorFired;
            var daten3 = new MongoKeyZylinder();
            daten3.ErrorFired += Daten_ErrorFired;

            // The person is read before the loan type is checked, so a missing person gives null
            // even for loan types that would fill only the header.
            var person = daten1.LeseKeyPerson(entleihe.AusgeliehenAn);
            if (person == null)
            {
                return null;
            }

            if (entleihe.AusleihTyp == (int)AusleihTyp.Schluessel)
            {
                var hauptelement = daten2.LeseKeySchluessel(entleihe.AusgeliehenerArtikel);
                if (hauptelement == null)
                {
                    return null;
                }

                // For keys, TxtFeld1 holds the borrower id and TxtFeld2 the key id, the reverse of
                // the key overload below.
                journal.BoolFeld1 = entleihe.Dauerleihe;
                journal.DateFeld1 = entleihe.AusleihDatum;
                journal.DateFeld2 = entleihe.RueckgabeDatum;

                journal.TxtFeld1 = entleihe.AusgeliehenAn;
                journal.TxtFeld2 = entleihe.AusgeliehenerArtikel;

                journal.Storage1 = BsonFromPerson(person);
                journal.Storage2 = BsonFromSchluessel(hauptelement);

                // IntFeld1 and IntFeld2 stay unset for modes without a case. IntFeld1 is the loan
                // amount and IntFeld2 a stock figure derived from the key's Bestand.
                switch ((KeyJournalTyp) mode)
                {
                    case KeyJournalTyp.None:
                        break;
                    case KeyJournalTyp.Ausgeliehen:
                        break;
                    case KeyJournalTyp.Einstellung:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = hauptelement.Bestand;
                        break;
                    case KeyJournalTyp.Entleihe:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = hauptelement.Bestand;
                        break;
                    case KeyJournalTyp.Verloren:
                        journal.IntFeld1 = entleihe.Anzahl;
                        // Lost items are added back to stock: Bestand 3 and Anzahl 2 give IntFeld2
                        // 5.
                        journal.IntFeld2 = hauptelement.Bestand + entleihe.Anzahl;
                        break;
                    case KeyJournalTyp.Defekt:
                        break;
                    case KeyJournalTyp.Rueckgabe:
                        break;
                    case KeyJournalTyp.WaechterKontrolle:
                        break;
                    case KeyJournalTyp.Zugang:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = hauptelement.Bestand;
                        break;
                    case KeyJournalTyp.Gelaendern:
                        break;
                    case KeyJournalTyp.GelaendernAuftrag:
                        break;
                    case KeyJournalTyp.GelaendernErledigt:
                        break;
                    case KeyJournalTyp.CheckNeuAnlegen:
                        journal.IntFeld1 = entleihe.Anzahl;
                        // The three Check modes subtract the amount: Bestand 10 and Anzahl 4 give
                        // IntFeld2 6.
                        journal.IntFeld2 = hauptelement.Bestand - entleihe.Anzahl;
                        break;
                    case KeyJournalTyp.CheckKorrigieren:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = hauptelement.Bestand - entleihe.Anzahl;
                        break;
                    case KeyJournalTyp.CheckLoeschen:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = hauptelement.Bestand - entleihe.Anzahl;
                        break;
                    case KeyJournalTyp.Gefunden:
                        break;
                    default:
                        break;
                }
            }

            if (entleihe.AusleihTyp == (int)AusleihTyp.Zylinder)
            {
                var untergeordnetes = daten3.LeseKeyZylinder(entleihe.AusgeliehenerArtikel);
                if (untergeordnetes == null)
                {
                    return null;
                }

                journal.BoolFeld1 = entleihe.Dauerleihe;
                journal.DateFeld1 = entleihe.AusleihDatum;
                journal.DateFeld2 = entleihe.RueckgabeDatum;

                // For cylinders IntFeld1 and IntFeld2 are set before the switch, so every mode
                // carries the amount and the current Bestand unless a case overrides them.
                journal.IntFeld1 = entleihe.Anzahl;

                journal.TxtFeld1 = entleihe.AusgeliehenAn;
                journal.TxtFeld2 = entleihe.AusgeliehenerArtikel;

                journal.Storage1 = BsonFromPerson(person);
                journal.Storage2 = BsonFromZylinder(untergeordnetes);

                journal.IntFeld2 = untergeordnetes.Bestand;

                // Only Verloren changes the preset values here (Bestand 3, Anzahl 2 give 5). The
                // other cases repeat them, and the Check modes have no case, so they keep the
                // unchanged Bestand.
                switch ((KeyJournalTyp) mode)
                {
                    case KeyJournalTyp.None:
                        break;
                    case KeyJournalTyp.Ausgeliehen:
                        break;
                    case KeyJournalTyp.Einstellung:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = untergeordnetes.Bestand;
                        break;
                    case KeyJournalTyp.Entleihe:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = untergeordnetes.Bestand;
                        break;
                    case KeyJournalTyp.Verloren:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = untergeordnetes.Bestand + entleihe.Anzahl;
                        break;
                    case KeyJournalTyp.Defekt:
                        break;
                    case KeyJournalTyp.Rueckgabe:
                        break;
                    case KeyJournalTyp.WaechterKontrolle:
                        break;
                    case KeyJournalTyp.Zugang:
                        journal.IntFeld1 = entleihe.Anzahl;
                        journal.IntFeld2 = untergeordnetes.Bestand;
                        break;
                    case KeyJournalTyp.Gelaendern:
                        break;
                    case KeyJournalTyp.GelaendernAuftrag:
                        break;
                    case KeyJournalTyp.GelaendernErledigt:
                        break;
                    default:
                        break;
                }
            }
            return journal;
        }

        /// <summary>
        /// Stamps the entry with the current local time; use the overload with current to set the
        /// time explicitly.
        /// </summary>
        public static KeyJournal ConvertToJournal(KeySchluessel schluessel, int anzahl, KeyPerson person, KeyJournalTyp mode)
        {
            return ConvertToJournal(schluessel, anzahl, person, mode, DateTime.Now);
        }

        /// <summary>
        /// Builds an entry for a key movement without a loan. A null key gives null, while a null
        /// person is allowed and leaves Storage1 unset.
        /// </summary>
        public static KeyJournal ConvertToJournal(KeySchluessel schluessel, int anzahl, KeyPerson person, KeyJournalTyp mode, DateTime current)
        {
            KeyJournal journal = null;

            if (schluessel == null)
            {
                return null;
            }

            // Here TxtFeld1 is the key id and TxtFeld2 the person id, or "-" when there is no
            // person.
            journal = new KeyJournal()
            {
                Id = Guid.NewGuid().ToString(),
                Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.NewCode),
                IntFeld5 = (int)mode,


                TxtFeld1 = schluessel.Id,
                TxtFeld2 = person == null ? "-" : person.Id,

                DateFeld5 = current,
                TxtFeld5 = BaseSingle.GetCurrentUser.CurrentUser.UserName,
                TxtFeld4 = BaseSingle.GetCurrentUser.CurrentMandant.Bezeichnung
            };

            // Modes without a case leave IntFeld1 and IntFeld2 unset. Every mode that sets them
            // adds the amount to Bestand: Bestand 7 and anzahl 2 give IntFeld2 9, for Rueckgabe as
            // well.
            switch ((KeyJournalTyp)mode)
            {
                case KeyJournalTyp.None:
                    break;
                case KeyJournalTyp.Ausgeliehen:
                    break;
                case KeyJournalTyp.Einstellung:
                    break;
                case KeyJournalTyp.Entleihe:
                    break;
                case KeyJournalTyp.Verloren:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl; // im schluessel ist der neue bestand schon geschrieben
                    break;
                case KeyJournalTyp.Defekt:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl; // im schluessel ist der neue bestand schon geschrieben
                    break;
                case KeyJournalTyp.Rueckgabe:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl;
                    break;
                case KeyJournalTyp.WaechterKontrolle:
                    break;
                case KeyJournalTyp.Zugang:
                    break;

                case KeyJournalTyp.Gelaendern:
                    break;
                case KeyJournalTyp.GelaendernAuftrag:
                    break;
                case KeyJournalTyp.GelaendernErledigt:
                    break;
                case KeyJournalTyp.CheckNeuAnlegen:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl; // im schluessel ist der neue bestand schon geschrieben
                    break;
                case KeyJournalTyp.CheckKorrigieren:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl; ; // im schluessel ist der neue bestand schon geschrieben
                    break;
                case KeyJournalTyp.CheckLoeschen:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = schluessel.Bestand + anzahl; ; // im schluessel ist der neue bestand schon geschrieben
                    break;
                case KeyJournalTyp.Gefunden:
                    break;
                default:
                    break;
            }

            // The key snapshot is always written; the person snapshot only when a person is given.
            journal.Storage2 = BsonFromSchluessel(schluessel);
            if (person != null)
            {
                journal.Storage1 = BsonFromPerson(person);
            }
            return journal;
        }

        /// <summary>
        /// Cylinder counterpart of the key overload, with the same field layout and person
        /// handling; it has no time parameter and always uses the current local time.
        /// </summary>
        public static KeyJournal ConvertToJournal(KeyZylinder zylinder, int anzahl, KeyPerson person, KeyJournalTyp mode)
        {
            KeyJournal journal = null;

            if (zylinder == null)
            {
                return null;
            }

            journal = new KeyJournal()
            {
                Id = Guid.NewGuid().ToString(),
                Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.NewCode),
                IntFeld5 = (int)mode,


                TxtFeld1 = zylinder.Id,
                TxtFeld2 = person == null ? "-" : person.Id,

                DateFeld5 = DateTime.Now,
                TxtFeld5 = BaseSingle.GetCurrentUser.CurrentUser.UserName,
                TxtFeld4 = BaseSingle.GetCurrentUser.CurrentMandant.Bezeichnung
            };

            // Only Verloren, Defekt and Rueckgabe fill the counts, each as Bestand plus anzahl.
            // The Check modes have no case here and leave both fields unset.
            switch ((KeyJournalTyp)mode)
            {
                case KeyJournalTyp.None:
                    break;
                case KeyJournalTyp.Ausgeliehen:
                    break;
                case KeyJournalTyp.Einstellung:
                    break;
                case KeyJournalTyp.Entleihe:
                    break;
                case KeyJournalTyp.Verloren:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = zylinder.Bestand + anzahl;
                    break;
                case KeyJournalTyp.Defekt:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = zylinder.Bestand + anzahl;
                    break;
                case KeyJournalTyp.Rueckgabe:
                    journal.IntFeld1 = anzahl;
                    journal.IntFeld2 = zylinder.Bestand + anzahl;
                    break;
                case KeyJournalTyp.WaechterKontrolle:
                    break;
                case KeyJournalTyp.Zugang:
                    break;

                case KeyJournalTyp.Gelaendern:
                    break;
                case KeyJournalTyp.GelaendernAuftrag:
                    break;
                case KeyJournalTyp.GelaendernErledigt:
                    break;
                default:
                    break;
            }

            journal.Storage2 = BsonFromZylinder(zylinder);
            if (person != null)
            {
                journal.Storage1 = BsonFromPerson(person);
            }
            return journal;
        }

        /// <summary>
        /// Copies Abteilung, Anrede, Personalnummer and the two name lines into a BSON document
        /// stored on the journal entry; a null person gives an empty document.
        /// </summary>
        private static MongoDB.Bson.BsonDocument BsonFromPerson(KeyPerson person)
        {
            var doc = new MongoDB.Bson.BsonDocument();
            if (person == null)
            {
                return doc;
            }

            doc.Add("Abteilung", person.Abteilung);
            // Only Anrede is replaced by an empty string when null; the other values are added as
            // they are, and Adresse is read without a null check.
            doc.Add("Anrede", person.Anrede ?? string.Empty);
            doc.Add("Personalnummer", person.Personalnummer);
            doc.Add("Name1", person.Adresse.Name1);
            doc.Add("Name2", person.Adresse.Name2);

            return doc;
        }

        /// <summary>
        /// Stores Bezeichnung, Praegung and Nummer of the key; a null key gives an empty document.
        /// </summary>
        private static MongoDB.Bson.BsonDocument BsonFromSchluessel(KeySchluessel schluessel)
        {
            var doc = new MongoDB.Bson.BsonDocument();
            if (schluessel == null)
            {
                return doc;
            }

            doc.Add("Bezeichnung", schluessel.Bezeichnung);
            doc.Add("Praegung", schluessel.Praegung);
            doc.Add("Nummer", schluessel.Nummer);

            return doc;
        }

        /// <summary>
        /// Stores Bezeichnung and Faerbung of the cylinder; a null cylinder gives an empty
        /// document.
        /// </summary>
        private static MongoDB.Bson.BsonDocument BsonFromZylinder(KeyZylinder zylinder)
        {
            var doc = new MongoDB.Bson.BsonDocument();
            if (zylinder == null)
            {
                return doc;
            }

            doc.Add("Bezeichnung", zylinder.Bezeichnung);
            doc.Add("Faerbung", zylinder.Faerbung);
            return doc;
        }

        /// <summary>
        /// Reads one entry by id. Null or empty ids, entries that are not found and entries that
        /// fail Validiere all give null after logging; LastError is reset only once the id check
        /// has passed.
        /// </summary>
        public static KeyJournal LeseJournal(string anlage)
		{
			if (String.IsNullOrEmpty(anlage))
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), 
					"Das übergebene Journal ist null.");
				return null;
			}

			RemoveLastError();

			var daten = new MongoKeyJournal();
			daten.ErrorFired += Daten_ErrorFired;

			var element = daten.LeseKeyJournal(anlage);
			if (element == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), 
					"Das Journal konnte nicht gefunden werden.");
				// The id is logged as a second entry so that the missing entry can be traced.
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), 
					anlage);
				return null;
			}

			// An entry loaded from the store is validated before it is handed out, so callers
			// never receive an invalid entry from this method.
			var vg = element.Validiere();
			if (vg.IsValid == false)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
					"Die übergebene Anlage ist ungültig.");
				return null;
			}

			return element;
		}

		/// <summary>
		/// Loads every journal entry through the store; on failure the return value comes from the
		/// store and the error is in LastError.
		/// </summary>
		public static KeyJournalCollection ListeAllerKeyJournal()
		{
			RemoveLastError();

			var daten = new MongoKeyJournal();
			daten.ErrorFired += Daten_ErrorFired;

			return daten.AlleKeyJournal();
		}


		/// <summary>
		/// Unlike AlleKeyJournalEinerEntity this has no null guard and passes entity straight to
		/// the store.
		/// </summary>
		public static KeyJournalCollection ListeAllerKeyJournalEntity(string entity)
		{
			RemoveLastError();

			var daten = new MongoKeyJournal();
			daten.ErrorFired += Daten_ErrorFired;

			return daten.AlleKeyJournalEinerEntity(entity);
		}

		/// <summary>
		/// Returns false for a null or invalid journal without resetting LastError, so LastError
		/// then still holds the previous call's state. The create flag is passed to the store
		/// unchanged.
		/// </summary>
		public static bool SchreibeKeyJournal(KeyJournal journal, bool create)
		{
			if (journal == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), 
					"Das übergebene Journal ist null.");
				return false;
			}

			var vg = journal.Validiere();
			if (vg.IsValid == false)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
					"Das übergebene Journal ist ungültig.");
				return false;
			}

			RemoveLastError();

			var daten = new MongoKeyJournal();
			daten.ErrorFired += Daten_ErrorFired;

			// Errors from the store arrive through ErrorFired and LastError, and give false.
			daten.SchreibeKeyJournal(journal, create);

			// Relies on the reset done above: any error code the store reports during the write,
			// for example 5, makes this false, and code 0 makes it true.
			return LastError.FehlerCode == 0;
		}



		/// <summary>
		/// Returns an empty collection when the store gives null, so report code never has to
		/// handle null.
		/// </summary>
		public static ObservableCollection<KeyJournalReportEntry> CreateJournalData()
		{
			var collection = new ObservableCollection<KeyJournalReportEntry>();

			var journalCollection = ListeAllerKeyJournal();

			if (journalCollection != null)
			{
				// Sorts the loaded collection with its own Sort before wrapping, so the report
				// rows follow that order.
				journalCollection.Sort();
				foreach (var journal in journalCollection)
				{
					collection.Add(new KeyJournalReportEntry(journal));
				}
			}

			return collection;
		}

		/// <summary>
		/// Same as CreateJournalData but limited to one entity, through ListeAllerKeyJournalEntity,
		/// so a null entity reaches the store.
		/// </summary>
		public static ObservableCollection<KeyJournalReportEntry> CreateJournalDataEntity(string entity)
		{
			var collection = new ObservableCollection<KeyJournalReportEntry>();

			var journalCollection = ListeAllerKeyJournalEntity(entity);

			if (journalCollection != null)
			{
				journalCollection.Sort();
				foreach (var journal in journalCollection)
				{
					collection.Add(new KeyJournalReportEntry(journal));
				}
			}

			return collection;
		}
	}
}
