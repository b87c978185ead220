/*
 * Imports doors (KeyTuer) from CSV into the typed list set in the constructor and then persists
 * them with a history entry for each door. Three layouts are supported: column names via
 * GetRecord, a full positional layout that starts with an address block, and an older positional
 * layout. Doors that fail IsValid are never added, so only valid ones can be written by
 * SaveToDatenbank, which has to run after an import.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyTuerCsv : ImportCsv
    {
        public ImportKeyTuerCsv()
        {
            SetListe(new ObservableCollection<KeyTuer>());
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            KeyTuer tuer = new KeyTuer()
            {
                Bezeichnung = GetRecord("tuerbezeichnung", record),
                Kurzbezeichnung = GetRecord("tuerkurzbezeichnung", record),
                Bemerkung = GetRecord("tuerbemerkung", record),
                SyncId = GetRecord("tuersyncid", record)
            };
            // Invalid doors are dropped silently.
            if (tuer.IsValid())
            {
                ((ObservableCollection<KeyTuer>)Liste).Add(tuer);
            }
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            // Columns 0–7 become a new KeyAdresse, with the address Id in column 2; columns 8–12
            // are remark, name, door Id, short name and SyncId.
            KeyTuer tuer = new KeyTuer()
            {
                Adresse = new KeyAdresse()
                {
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
                Kurzbezeichnung = record[11]
            };
            // Counted before validation, so the done count includes rejected rows.
            AddToDone();
            if (tuer.IsValid())
            {
                ((ObservableCollection<KeyTuer>)Liste).Add(tuer);
            }
        }

        /// <summary>
        /// Old layout: 0 is Id, 1 is the short name, 2 is the name, 3 is the remark and 4 is
        /// SyncId; no address is read.
        /// </summary>
        public override void ImportFromCsvOldVersion(KBCsv.DataRecord record)
        {
            KeyTuer tuer = new KeyTuer()
            {
                SyncId = record[4],
                Bemerkung = record[3],
                Bezeichnung = record[2],
                Id = record[0],
                Kurzbezeichnung = record[1]
            };
            AddToDone();
            if (tuer.IsValid())
            {
                ((ObservableCollection<KeyTuer>)Liste).Add(tuer);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyTuer.RemoveAll();
            }
            // An empty list, or a list of another type, writes nothing, even though a non-append
            // call has already removed all doors.
            if (Liste is ObservableCollection<KeyTuer> { Count: > 0 } liste)
            {
                foreach (KeyTuer tuer in liste)
                {
                    // Returns on the first failing write or history entry; doors before it stay
                    // saved, and only they are counted.
                    if (!DatenbankKeyTuer.SchreibeTuer(tuer, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, tuer, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
