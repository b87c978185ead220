/*
 * Maps CSV records to KeyObjekt objects, including their Typ, and stores them the same way as the
 * other entity imports. Each hook adds only records that pass IsValid to the collection made in
 * the constructor. SaveToDatenbank writes them in order and stops at the first failure.
 */
using System.Collections.ObjectModel;
using KBCsv;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace  Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyObjektCsv : ImportCsv
    {
        public ImportKeyObjektCsv ()
        {
            SetListe (new ObservableCollection <KeyObjekt> ());
        }

        /// <summary>
        /// No AddToDone here, so DoneSets stays at zero after Execute.
        /// </summary>
        public override void ImportFromCsv (DataRecord record)
        {
            var myelement = new KeyObjekt
            {
                Bezeichnung = GetRecord ("objektbezeichnung", record),
                Kurzbezeichnung = GetRecord ("objektkurzbezeichnung", record),
                Bemerkung = GetRecord ("objektbemerkung", record),
                SyncId = GetRecord ("objektsyncid", record),
                Typ = GetRecord ("objekttyp", record)
            };

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyObjekt>) Liste).Add (myelement);
            }
        }

        /// <summary>
        /// Same layout as the full Liegenschaft import, with Typ added in column 13.
        /// </summary>
        public override void ImportFromCsvAll (DataRecord record)
        {
            var myelement = new KeyObjekt
            {
                Adresse = new KeyAdresse {
                    Adresse1 = record[0],
                    Adresse2 = record[1],
                    Id = record[2],
                    Land = record[3],
                    Name1 = record[4],
                    Name2 = record[5],
                    Ort = record[6],
                    Postleitzahl = record[7]
                },
                SyncId = record[12],
                Bemerkung = record[8],
                Bezeichnung = record[9],
                Id = record[10],
                Kurzbezeichnung = record[11],
                Typ = record[13],
            };

            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyObjekt>) Liste).Add (myelement);
            }
        }

        /// <summary>
        /// Typ in column 2 moves Bezeichnung, Bemerkung and SyncId one column to the right of the
        /// old Anlage layout; column 5 is not read.
        /// </summary>
        public override void ImportFromCsvOldVersion (DataRecord record)
        {
            var myelement = new KeyObjekt
            {
                SyncId = record[6],
                Bemerkung = record[4],
                Bezeichnung = record[3],
                Id = record[0],
                Kurzbezeichnung = record[1],
                Typ = record[2],
            };

            // Counted before validation.
            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyObjekt>) Liste).Add (myelement);
            }
        }

        public override void SaveToDatenbank (bool append)
        {
            ResetAnzahl ();

            if (!append)
            {
                // Runs even when Liste is empty.
                DatenbankKeyObjekt.RemoveAll ();
            }

            if (Liste is ObservableCollection <KeyObjekt> myListe && myListe.Count > 0)
            {
                foreach (var item in myListe)
                {
                    // A failed write or history entry ends the loop, and earlier items stay
                    // stored. Anzahl then counts the items completed, so a failure on the fourth
                    // leaves it at 3.
                    if (!DatenbankKeyObjekt.SchreibeObjekt (item, true))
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
