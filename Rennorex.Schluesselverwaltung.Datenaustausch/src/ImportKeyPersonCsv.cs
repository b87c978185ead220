/*
 * Maps CSV records to KeyPerson objects, including address, contact data and leaving status, and
 * stores them through the base import flow. Each hook fills the collection made in the constructor
 * and keeps only records that pass IsValid. The old and full positional layouts both derive
 * Ausgetreten and Austritt from a flag column and a date column. SaveToDatenbank writes the people
 * in order and stops at the first failure.
 */
using System;
using System.Collections.ObjectModel;
using KBCsv;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace  Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Import der KeyPersons
    /// </summary>
    public class ImportKeyPersonCsv : ImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportKeyPersonCsv ()
        {
            SetListe (new ObservableCollection <KeyPerson> ());
            // Needed because the DefaultValue attribute on CanOverwrite does not set it.
            CanOverwrite = true;
        }

        /// <summary>
        /// Unlike the header hooks of the other entity imports, this one counts the record in
        /// DoneSets.
        /// </summary>
        public override void ImportFromCsv (DataRecord record)
        {
            var myElement = new KeyPerson
            {
                Abteilung = GetRecord ("personabteilung", record),
                Anrede = GetRecord ("personanrede", record),
                Email = GetRecord ("personemail", record),
                Handy = GetRecord ("personhandy", record),
                Personalnummer = GetRecord ("personpersonalnummer", record),
                Telefon = GetRecord ("persontelefon", record),
                SyncId = GetRecord ("personsyncid", record)
            };

            myElement.Adresse.Name1 = GetRecord ("personname1", record);
            myElement.Adresse.Name2 = GetRecord ("personname2", record);
            myElement.Adresse.Adresse1 = GetRecord ("personadresse1", record);
            myElement.Adresse.Adresse2 = GetRecord ("personadresse2", record);
            myElement.Adresse.Postleitzahl = GetRecord ("personplz", record);
            myElement.Adresse.Ort = GetRecord ("personort", record);
            myElement.Adresse.Land = GetRecord ("personland", record);

            AddToDone ();

            if (myElement.IsValid())
            {
                ((ObservableCollection <KeyPerson>) Liste).Add (myElement);
            }
        }

        /// <summary>
        /// Does not call AddToDone, so DoneSets stays at zero after ExecuteString.
        /// </summary>
        public override void ImportFromCsvOldVersion (DataRecord record)
        {
            var myElement = new KeyPerson {
                Id = record[0],
                Abteilung = record[3],
                Anrede = record[1],
                Email = record[4],
                Handy = record[10],
                Personalnummer = record[6],
                Telefon = record[5],
            };

            // If reading column 20 throws, for example on a shorter row, SyncId becomes empty
            // instead of the whole record failing.
            try
            {
                myElement.SyncId = record[20];
            }
            catch (Exception)
            {
                myElement.SyncId = string.Empty;
            }

            // Land gets the same fallback for column 18; no other column read here has one.
            try
            {
                myElement.Adresse.Land = record[18];
            }
            catch (Exception)
            {
                myElement.Adresse.Land = string.Empty;
            }

            myElement.Adresse.Name1 = record[2];
            myElement.Adresse.Name2 = record[13];
            myElement.Adresse.Adresse1 = record[14];
            myElement.Adresse.Adresse2 = record[15];
            myElement.Adresse.Postleitzahl = record[16];
            myElement.Adresse.Ort = record[17];

            // Every person starts as not left, with Austritt at DateTime.MinValue, until the flag
            // below says otherwise.
            myElement.Ausgetreten = false;
            myElement.Austritt = DateTime.MinValue;
            myElement.Bemerkung = record[7];

            // The flag must be exactly "Y". A date that TryParse cannot read under the current
            // culture leaves Ausgetreten true with Austritt still at MinValue.
            if (record[12] == "Y")
            {
                myElement.Ausgetreten = true;

                if (DateTime.TryParse (record[11], out var myDate))
                {
                    myElement.Austritt = myDate;
                }
            }

            if (myElement.IsValid ())
            {
                ((ObservableCollection <KeyPerson>) Liste).Add (myElement);
            }
        }

        /// <summary>
        /// Columns 2 and 14 are not read; Authentisierung is set only in this layout.
        /// </summary>
        public override void ImportFromCsvAll (DataRecord record)
        {
            var myElement = new KeyPerson
            {
                Id = record[17],
                Abteilung = record[9],
                Anrede = record[10],
                Email = record[15],
                Handy = record[16],
                Personalnummer = record[18],
                Authentisierung = record[13],
                Telefon = record[20],
                SyncId = record[19]
            };

            myElement.Adresse.Name1 = record[4];
            myElement.Adresse.Name2 = record[5];
            myElement.Adresse.Adresse1 = record[0];
            myElement.Adresse.Adresse2 = record[1];
            myElement.Adresse.Postleitzahl = record[7];
            myElement.Adresse.Ort = record[6];
            myElement.Adresse.Land = record[3];

            myElement.Ausgetreten = false;
            myElement.Austritt = DateTime.MinValue;
            myElement.Bemerkung = record[8];

            // This layout stores the flag as "True", not "Y". A value such as "true" or "Y" leaves
            // the person marked as not left.
            if (record[11] == "True")
            {
                myElement.Ausgetreten = true;

                if (DateTime.TryParse (record[12], out var myDate))
                {
                    myElement.Austritt = myDate;
                }
            }

            // Counted before validation, so rejected rows still raise DoneSets.
            AddToDone ();

            if (myElement.IsValid())
            {
                ((ObservableCollection <KeyPerson>) Liste).Add (myElement);
            }
        }

        public override void SaveToDatenbank (bool append)
        {
            ResetAnzahl ();

            if (!append)
            {
                // Clears stored people even when no valid row was read.
                DatenbankKeyPerson.RemoveAll ();
            }

            if (Liste is ObservableCollection <KeyPerson> myListe && myListe.Count > 0)
            {
                foreach (var item in myListe)
                {
                    // A failed write or history entry ends the save, and earlier people stay
                    // stored. Anzahl then reports how many were completed, so a failure on the
                    // second person leaves it at 1.
                    if (!DatenbankKeyPerson.SchreibePerson (item, true))
                    {
                        return;
                    }

                    if (!DatenbankHistorieHelper.ErstelleHistorie (null, item, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }

                    AddToAnzahl ();
                }
            }
        }
    }
}
