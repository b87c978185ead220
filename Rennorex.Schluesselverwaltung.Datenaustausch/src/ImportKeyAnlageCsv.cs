/*
 * Turns CSV records into KeyAnlage objects and stores them through the base import flow. The
 * constructor supplies the ObservableCollection that every hook casts Liste to. The header-based,
 * old positional and full positional hooks each build one KeyAnlage per record and keep it only if
 * IsValid accepts it. SaveToDatenbank then writes the collection, after first clearing all stored
 * entries when append is false.
 */
using System.Collections.ObjectModel;
using KBCsv;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyAnlageCsv : ImportCsv
    {
        public ImportKeyAnlageCsv ()
        {
            SetListe (new ObservableCollection <KeyAnlage> ());
        }

        /// <summary>
        /// Unlike the positional hooks, this one does not call AddToDone, so DoneSets stays at zero
        /// after Execute.
        /// </summary>
        public override void ImportFromCsv (DataRecord record)
        {
            var myelement = new KeyAnlage
            {
                Bezeichnung = GetRecord ("anlagebezeichnung", record),
                Kurzbezeichnung = GetRecord ("anlagekurzbezeichnung", record),
                Bemerkung = GetRecord ("anlagebemerkung", record),
                SyncId = GetRecord ("anlagesyncid", record)
            };

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyAnlage>) Liste).Add (myelement);
            }
        }

        public override void ImportFromCsvOldVersion (DataRecord record)
        {
            // Column 4 is not read.
            var myelement = new KeyAnlage
            {
                SyncId = record[5],
                Bemerkung = record[3],
                Bezeichnung = record[2],
                Id = record[0],
                Kurzbezeichnung = record[1],
            };

            // Counted before validation, so DoneSets includes rows that IsValid then drops.
            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyAnlage>) Liste).Add (myelement);
            }
        }

        /// <summary>
        /// Positional layout as ExportKeyCsv.WriteAllElements writes it: Kurzbezeichnung in column 3,
        /// SyncId in 4 and the address in columns 5 to 12.
        /// </summary>
        public override void ImportFromCsvAll (DataRecord record)
        {
            var myelement = new KeyAnlage
            {
                Adresse = new KeyAdresse {
                    Adresse1 = record[5],
                    Adresse2 = record[6],
                    Id = record[7],
                    Land = record[8],
                    Name1 = record[9],
                    Name2 = record[10],
                    Ort = record[11],
                    Postleitzahl = record[12]

                },
                SyncId = record[4],
                Bemerkung = record[0],
                Bezeichnung = record[1],
                Id = record[2],
                Kurzbezeichnung = record[3],
            };

            AddToDone ();

            if (myelement.IsValid ())
            {
                ((ObservableCollection <KeyAnlage>) Liste).Add (myelement);
            }
        }

        public override void SaveToDatenbank (bool append)
        {
            // Anzahl covers only this save, so afterwards it shows how many items were fully
            // written.
            ResetAnzahl ();

            if (!append)
            {
                // Runs even when Liste is empty, so a replacing import with no valid rows leaves
                // the table empty.
                DatenbankKeyAnlage.RemoveAll ();
            }

            if (Liste is ObservableCollection <KeyAnlage> myListe && myListe.Count > 0)
            {
                foreach (var item in myListe)
                {
                    // The first failed write or history entry ends the save, and items already
                    // written stay stored. With five items and a failure on the third, Anzahl ends
                    // at 2.
                    if (!DatenbankKeyAnlage.SchreibeAnlage (item, true))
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
