/*
 * Wraps one journal booking for report display by mapping its generic fields to meaningful values.
 * IntFeld1 is the count, IntFeld2 the new stock and DateFeld5 the booking time. IntFeld5 is the
 * action code, TxtFeld5 the user and TxtFeld4 the Mandant, while Storage1 and Storage2 provide the
 * two object names. Nothing is computed in the constructor: each property reads the journal on
 * access. ToDictionary formats everything as strings under "tmplJournal" template keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Wird für die Anzeige im Report benötigt.
    /// </summary>
    public class KeyJournalReportEntry
    {
        #region Felder 

        /// <summary>
        /// Single source for every property. No value is cached, so each access reflects the
        /// journal's current field contents.
        /// </summary>
        private readonly KeyJournal myJournal;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Anzahl der Schlüssel
        /// </summary>
        public int Anzahl => myJournal.IntFeld1;

        /// <summary>
        /// Das Datum aus der Journal
        /// </summary>
        public string Date
        {
            get
            {
                var date = myJournal.DateFeld5;
                // The booking time is converted to local time before formatting. A Utc or
                // Unspecified DateTime is treated as UTC.
                date = date.ToLocalTime();
                return date.ToShortDateString();
            }
        }

        /// <summary>
        /// Der neue Bestand aus der Journalbuchung
        /// </summary>
        public int NeuBestand => myJournal.IntFeld2;

        /// <summary>
        /// Objekt aus der Journalbuchung
        /// </summary>
        public string Objekt1 => ElementHelper("Name1", myJournal.Storage1);

        /// <summary>
        /// Objekt aus der Journalbuchung
        /// </summary>
        public string Objekt2 => ElementHelper("Bezeichnung", myJournal.Storage2);

        /// <summary>
        /// Die durchgeführte Buchungsaktion
        /// </summary>
        public string Taetigkeit
        {
            get
            {
                // The stored int is matched against KeyJournalTyp values cast to int. For example,
                // a code equal to (int)KeyJournalTyp.Rueckgabe gives "Rückgabe", and any code not
                // listed gives "--".
                switch (myJournal.IntFeld5)
                {
                    case (int)KeyJournalTyp.Entleihe:
                        return "Entleihe";

                    case (int)KeyJournalTyp.DatumRueckgabe:
                        return "Neues Rückgabedatum";

                    case (int)KeyJournalTyp.Rueckgabe:
                        return "Rückgabe";

                    case (int)KeyJournalTyp.AnzahlVeraendert:
                        return "Anzahl verändert";

                    case (int)KeyJournalTyp.Umbuchung:
                        return "Umbuchung";

                    case (int)KeyJournalTyp.Zugang:
                        return "Zugang";

                    case (int)KeyJournalTyp.Abgang:
                        return "Abgang";

                    case (int)KeyJournalTyp.Verloren:
                        return "Verloren";

                    case (int)KeyJournalTyp.Gestohlen:
                        return "Gestohlen";

                    case (int)KeyJournalTyp.Defekt:
                        return "Defekt";

                    case (int)KeyJournalTyp.AusBigkey:
                        return "Aus Bigkey";

                    default:
                        return "--";
                }
            }
        }

        /// <summary>
        /// Zeit der Buchung
        /// </summary>
        public string Time
        {
            get
            {
                var date = myJournal.DateFeld5;
                date = date.ToLocalTime();

                return date.ToLongTimeString();
            }
        }

        /// <summary>
        /// Der buchende Benutzer
        /// </summary>
        public string User
        {
            get
            {
                // Only null becomes "---", and an empty user name passes through. Mandant below
                // follows the same rule for TxtFeld4.
                if (myJournal.TxtFeld5 != null)
                {
                    return myJournal.TxtFeld5;
                }
                return "---";
            }
        }

        /// <summary>
        /// Der durchführende Mandant
        /// </summary>
        public string Mandant
        {
            get
            {
                if (myJournal.TxtFeld4 != null)
                {
                    return myJournal.TxtFeld4;
                }
                return "---";
            }
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Objekt1 reads "Name1" from Storage1 and Objekt2 reads "Bezeichnung" from Storage2
        /// through this helper. If the lookup throws, including for a null document, the result is
        /// "-".
        /// </summary>
        private string ElementHelper(string title, BsonDocument doc)
        {
            string result = "-";
            var help = new BsonElement();
            try
            {
                help = doc.GetElement(title);
                result = help.Value.ToString();
            }
            catch (Exception)
            { }
            return result;
        }

        /// <summary>
        /// Konvertiert das Objekt in Dictionary<string, string>
        /// </summary>
        /// <returns>
        /// Dictionary
        /// </returns>
        public Dictionary<string, string> ToDictionary()
        {
            // Anzahl and NeuBestand are formatted with the current culture. All other entries are
            // already strings produced by the getters at call time.
            var result = new Dictionary<string, string>
                        {
                            { "tmplJournalDatum", Date },
                            { "tmplJournalZeit", Time },
                            { "tmplJournalObjekt1", Objekt1 },
                            { "tmplJournalObjekt2", Objekt2 },
                            { "tmplJournalTaetigkeit", Taetigkeit },
                            { "tmplJournalAnzahl", Anzahl.ToString(CultureInfo.CurrentCulture) },
                            { "tmplJournalNeubestand", NeuBestand.ToString(CultureInfo.CurrentCulture) },
                            { "tmplJournalUser", User },
                            { "tmplJournalMandant", Mandant }
                        };
            return result;
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyJournalReportEntry"/> Klasse.
        /// </summary>
        /// <param name="journal">
        /// Das KeyJournal Objekt
        /// </param>
        public KeyJournalReportEntry(KeyJournal journal)
        {
            // The journal is stored without a null check. Since every property dereferences it,
            // reading any property on an entry built from null throws NullReferenceException.
            myJournal = journal;
        }

        #endregion
    }
}
