/*
 * Maps CSV records to KeyLiegenschaft objects and stores them the same way as the other entity
 * imports. Each hook casts Liste to the collection made in the constructor and adds only records
 * that pass IsValid. SaveToDatenbank writes them in order, with a history entry for each one.
 */
using System.Collections.ObjectModel;
using KBCsv;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace  Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyLiegenschaftCsv : ImportCsv
    {
        public ImportKeyLiegenschaftCsv ()
        {
            SetListe (new ObservableCollection <KeyLiegenschaft> ());
        }

        /// <summary>
        /// Does not call AddToDone, so a header-based Execute leaves DoneSets at zero.
        /// </summary>
        public override void ImportFromCsv (DataRecord record)
        {
            var myelement = new KeyLiegenschaft
            {
                Bezeichnung = GetRecord ("liegenschaftbezeichnung", record),
                Kurzbezeichnung = GetRecord ("liegenschaftkurzbezeichnung", record),
                Bemerkung = GetRecord ("liegenschaftbemerkung", record),
                SyncId = GetRecord ("liegenschaftsyncid", record)
            };

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyLiegenschaft>) Liste).Add (myelement);
            }
        }

        /// <summary>
        /// The address comes first here, in columns 0 to 7, followed by Bemerkung, Bezeichnung, Id,
        /// Kurzbezeichnung and SyncId in columns 8 to 12. The Anlage layout puts the address last
        /// instead.
        /// </summary>
        public override void ImportFromCsvAll (DataRecord record)
        {
            var myelement = new KeyLiegenschaft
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
            };

            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyLiegenschaft>) Liste).Add (myelement);
            }
        }

        /// <summary>
        /// Same column order as the old Anlage layout; column 4 is not read.
        /// </summary>
        public override void ImportFromCsvOldVersion (DataRecord record)
        {
            var myelement = new KeyLiegenschaft
            {
                SyncId = record[5],
                Bemerkung = record[3],
                Bezeichnung = record[2],
                Id = record[0],
                Kurzbezeichnung = record[1],
            };
            
            // Counted even if IsValid rejects the record below.
            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyLiegenschaft>) Liste).Add (myelement);
            }
        }

        public override void SaveToDatenbank (bool append)
        {
            ResetAnzahl ();

            if (!append)
            {
                // Clears stored entries even when nothing valid was read.
                DatenbankKeyLiegenschaft.RemoveAll ();
            }

            if (Liste is ObservableCollection <KeyLiegenschaft> myListe && myListe.Count > 0)
            {
                foreach (var item in myListe)
                {
                    // Stops at the first failed write or history entry, and earlier items remain
                    // stored. Anzahl then equals the number completed; for example, a failure on
                    // item 3 leaves it at 2.
                    if (!DatenbankKeyLiegenschaft.SchreibeLiegenschaft (item, true))
                    {
                        return;
                    }

                    // Uses the same entry type as the other entity imports.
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
